/*
 * Starts the onboarding that belongs to each game context. Start subscribes to the scene manager's
 * context changes and builds a map from each direct child's IRealmOnBoarding, keyed by its
 * GetOnBoardingId; OnDisable unsubscribes. A change to any context but Hub starts that context's
 * onboarding if one is registered, while the hub onboarding starts only through
 * StartHubOnBoarding.
 */
using System.Collections.Generic;
using UnityEngine;

public class OnBoardingManager : CalletorSingleton<OnBoardingManager>
{
    Dictionary<GameContextId, IRealmOnBoarding> mActiveOnBoardings;
    IRealmOnBoarding mCurrentOnBoarding;

    private void Start()
    {
        if (CalletorSingleton<CalletorSceneManager>.Get == null)
        {
            return;
        }

        CalletorSingleton<CalletorSceneManager>.Get.OnChangeGameContext += OnContextChanged;
        InitOnBoardings();
    }

    private void OnDisable()
    {
        if (CalletorSingleton<CalletorSceneManager>.Get != null)
        {
            CalletorSingleton<CalletorSceneManager>.Get.OnChangeGameContext -= OnContextChanged;
        }
    }

    public void StartHubOnBoarding()
    {
        mCurrentOnBoarding = GetOnBoarding(GameContextId.Hub);
        mCurrentOnBoarding.OnStartOnBoarding();
    }

    public IRealmOnBoarding GetOnBoarding(GameContextId contextId)
    {
        IRealmOnBoarding realmOnBoarding;
        // TryGetValue leaves the result null when the context has no onboarding.
        mActiveOnBoardings.TryGetValue(contextId, out realmOnBoarding);

        return realmOnBoarding;
    }

    private void InitOnBoardings()
    {
        mActiveOnBoardings = new Dictionary<GameContextId, IRealmOnBoarding>();

        foreach (Transform child in transform)
        {
            // Every direct child needs an IRealmOnBoarding, and two children with the same id make
            // Add throw ArgumentException.
            mActiveOnBoardings.Add(child.GetComponent<IRealmOnBoarding>().GetOnBoardingId(), child.GetComponent<IRealmOnBoarding>());
        }
    }

    private void OnContextChanged(object o, ChangeGameContextArgs e)
    {
        if(e.GameContextId == GameContextId.Hub)
        {
            return;
        }

        mCurrentOnBoarding = GetOnBoarding(e.GameContextId);

        if (mCurrentOnBoarding != null)
            mCurrentOnBoarding.OnStartOnBoarding();
    }
}
