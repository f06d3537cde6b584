/*
 * Starts the Belle realm's onboarding by showing the activity path, only while the save data says
 * it is unfinished and the current realm is Belle. ChangeState sends each State to its step.
 * OnFinishOnBoarding records completion in the save data, and GetOnBoardingId registers this
 * onboarding under the Realm context.
 */
using UnityEngine;

public class BelleOnBoarding : MonoBehaviour, IRealmOnBoarding
{
    private enum State
    {
        ShowPath,
        FinishOnboarding
    }

	private void ChangeState(State state)
    {
        switch (state)
        {
            case State.ShowPath:
                ShowPath();
                break;
            case State.FinishOnboarding:
                OnFinishOnBoarding();
                break;
            default:
                break;
        }
    }
    private void ShowPath()
    {
        // The path is skipped when no ActivityHandler exists.
        if (CalletorSingleton<ActivityHandler>.Get != null)
        {
            CalletorSingleton<ActivityHandler>.Get.ShowPath();
        }
    }
    public void OnStartOnBoarding()
    {
        if (!CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsUserFinishBelleOnBoarding && CalletorSingleton<RealmManager>.Get.CurrentRealm == RealmID.Belle)
        {
            ChangeState(State.ShowPath);
        }
    }

    public void OnFinishOnBoarding()
    {
        CalletorSingleton<UserSaveDataManager>.Get.BelleOnBoardingFinished();
    }

    public GameContextId GetOnBoardingId()
    {
        return GameContextId.Realm;
    }
}
