/// <summary>
/// An onboarding sequence run by OnBoardingManager for the context it names.
/// </summary>
public interface IRealmOnBoarding
{
    void OnStartOnBoarding();
    void OnFinishOnBoarding();
    GameContextId GetOnBoardingId();
}
