/*
 * Turns realm gameplay moments into named analytics events and sends them through the singleton
 * analytics manager. Session, activity, costume and Belle character-interaction counts live only
 * in this component's fields. Each starts at zero and rises by one per call, so each event carries
 * a running total for the life of this instance. Event names come from the RealmID enum name or
 * from fixed strings, and each is paired with one named parameter. Purchase and first-interaction
 * events read the user's save data, so they fire once per realm rather than on every call. The
 * popup, trial and winter-event methods log fixed values.
 */
using UnityEngine;

public class RealmsEventsManager : MonoBehaviour
{
    /// <summary>
    /// The first seven members (Beast through ChefBouche) map to Belle counters and event names
    /// starting with BatB. The remaining eight map to event names starting with Frozen_Realm.
    /// </summary>
    public enum InteractionPoints
    {
        Beast, Lumiere, Gaston, Cogsworth, MrsPotts, Chip, ChefBouche, Olaf, Sven, Kristoff, Oaken, Hans, GrandPaddy, Cliff, Bulda
    }

    /// <summary>
    /// These totals are not saved anywhere in this code, so they restart at zero whenever this
    /// component is created again.
    /// </summary>
    private int mHubSessions = 0;


    private int mBelleSessions = 0;
    private int mBelleActivitiesCompleted = 0;
    private int mBelleCostumeChanged = 0;
    private int mBelleGastonInteractions = 0;
    private int mBelleBeastInteractions = 0;
    private int mBelleLumiereInteractions = 0;
    private int mBelleCogsworthInteractions = 0;
    private int mBelleMrsPottsInteractions = 0;
    private int mBelleChipInteractions = 0;
    private int mBelleChefInteractions = 0;

    private int mFrozenSessions = 0;
    private int mFrozenActivitiesCompleted = 0;
    private int mFrozenCharacterChanged = 0;

    /// <summary>
    /// Bumps the session counter for Hub, Belle or Frozen and logs "&lt;Realm&gt;_Realm_started"
    /// with the new total. For example, the third Hub call raises mHubSessions from 2 to 3 and logs
    /// Hub_Realm_started with Sessions = 3.
    /// </summary>
    public void AnalyticsRealmSessions(RealmID realm)
    {
        int ParameterValue = 0;

        switch (realm)
        {
            case RealmID.Hub:
                mHubSessions++;
                ParameterValue = mHubSessions;
                break;

            case RealmID.Belle:
                mBelleSessions++;
                ParameterValue = mBelleSessions;
                break;

            case RealmID.Frozen:
                mFrozenSessions++;
                ParameterValue = mFrozenSessions;
                break;

            // Any other realm logs nothing and leaves every counter unchanged.
            default:
                return;

        }

        string ParameterName = "Sessions";

        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(realm.ToString() + "_Realm_started", ParameterName, ParameterValue);
    }

    /// <summary>
    /// Call this before the purchase is recorded in PurchaseHistory. Once RealmPurchased is true
    /// for the realm, nothing is logged, which limits the event to the first purchase. The count
    /// sent is always 1.
    /// </summary>
    public void AnalyticsRealmSuccessfullyPurchased(RealmID realm)
    {
        //Only occurs the first time the user purchases the DLC.
        if (!CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.PurchaseHistory.RealmPurchased[realm])
        {
            int count = 1;
            string cName = "Realm_purchaseSuccess_" + realm.ToString();
            string cParameter = "Purchased";
            CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(cName, cParameter, count);
        }
    }

    /// <summary>
    /// Logs the name of the user's first interaction in the Belle or Frozen realm. The save-data
    /// flag for that realm makes later calls return early, and other realms return without logging.
    /// </summary>
    public void AnalyticsRealmFirstInteraction(string name, RealmID realm)
    {
        string parameter = "Name";

        switch (realm)
        {
            case RealmID.Belle:
                if (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsUserFirstInteractOnBelleRealm) return;
                break;

            case RealmID.Frozen:
                if (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsUserFirstInteractOnFrozenRealm) return;
                break;

            default:
                return;
        }

        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(realm.ToString() + "_Realm_firstActivity", parameter, name);
        // This is reached only after the event has been logged, and only on the path where the
        // realm's flag was still false.
        CalletorSingleton<UserSaveDataManager>.Get.UserRealmFirstInteraction(realm);
    }

    /// <summary>
    /// Uses the same counting pattern as sessions, but only for Belle and Frozen. For example, a
    /// second Frozen call logs Frozen_Realm_activities_session with Completed_Activities = 2.
    /// </summary>
    public void AnalyticsRealmCompletedActivities(RealmID realmID)
    {
        int ParameterValue = 0;

        switch (realmID)
        {
            case RealmID.Belle:
                mBelleActivitiesCompleted++;
                ParameterValue = mBelleActivitiesCompleted;
                break;

            case RealmID.Frozen:
                mFrozenActivitiesCompleted++;
                ParameterValue = mFrozenActivitiesCompleted;
                break;

            default:
                return;
        }

        string ParameterName = "Completed_Activities";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(realmID.ToString() + "_Realm_activities_session", ParameterName, ParameterValue);
    }

    /// <summary>
    /// Maps each character to a fixed event name. Belle characters also bump their own counter and
    /// send its new total. Frozen characters set only the event name, so ParameterValue stays at
    /// its starting 0.
    /// </summary>
    public void AnalyticsRealmInteract(InteractionPoints interactionPoint)
    {
        int ParameterValue = 0;
        string eventID = string.Empty;

        switch (interactionPoint)
        {
            case InteractionPoints.Beast:
                mBelleBeastInteractions++;
                ParameterValue = mBelleBeastInteractions;
                eventID = "BatB_Realm_Beast_interactions";
                break;

            case InteractionPoints.Lumiere:
                mBelleLumiereInteractions++;
                ParameterValue = mBelleLumiereInteractions;
                eventID = "BatB_Realm_Lumiere_interactions";
                break;

            case InteractionPoints.Gaston:
                mBelleGastonInteractions++;
                ParameterValue = mBelleGastonInteractions;
                eventID = "BatB_Realm_Gaston_interactions";
                break;

            case InteractionPoints.Cogsworth:
                mBelleCogsworthInteractions++;
                ParameterValue = mBelleCogsworthInteractions;
                eventID = "BatB_Realm_Cogsworth_interaction";
                break;

            case InteractionPoints.MrsPotts:
                mBelleMrsPottsInteractions++;
                ParameterValue = mBelleMrsPottsInteractions;
                eventID = "BatB_Realm_MrsPotts_interactions";
                break;

            case InteractionPoints.Chip:
                mBelleChipInteractions++;
                ParameterValue = mBelleChipInteractions;
                eventID = "BatB_Realm_Chip_interactions";
                break;

            case InteractionPoints.ChefBouche:
                mBelleChefInteractions++;
                ParameterValue = mBelleChefInteractions;
                eventID = "BatB_Realm_CBouche_interactions";
                break;

            case InteractionPoints.Olaf:
                eventID = "Frozen_Realm_Olaf_interactions";
                break;

            case InteractionPoints.Sven:
                eventID = "Frozen_Realm_Sven_interactions";
                break;

            case InteractionPoints.Kristoff:
                eventID = "Frozen_Realm_Kristoff_interact";
                break;

            case InteractionPoints.Oaken:
                eventID = "Frozen_Realm_Oaken_interactions";
                break;

            case InteractionPoints.Hans:
                eventID = "Frozen_Realm_Hans_interactions";
                break;

            case InteractionPoints.GrandPaddy:
                eventID = "Frozen_Realm_GrandPabby_interact";
                break;

            case InteractionPoints.Cliff:
                eventID = "Frozen_Realm_Cliff_interactions";
                break;

            case InteractionPoints.Bulda:
                eventID = "Frozen_Realm_Bulda_interactions";
                break;

            // A value not listed above leaves eventID as an empty string, and that still reaches
            // the log call below.
            default:
                break;
        }

        string ParameterName = "Interactions";

        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(eventID, ParameterName, ParameterValue);
    }

    /// <summary>
    /// Counts costume changes over the whole life of this component, since AnalyticsRealmSessions
    /// never resets it, and sends the new total.
    /// </summary>
    public void AnalyticsBelleChangeCostume()
    {
        mBelleCostumeChanged++;

        string ParameterName = "Costume_Changed";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("BatB_Realm_costumeChange_total", ParameterName, mBelleCostumeChanged);
    }

    /// <summary>
    /// The event prefix is whatever realm RealmManager reports as current at call time, and the
    /// value sent is always 0.
    /// </summary>
    public void AnalyticsFrozenChangeCharacter()
    {
        string ParameterName = "Character_Changed";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent(CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString() + "_Realm_CharChange_total", ParameterName, 0);
    }

    /// <summary>
    /// The trial and popup events below use fixed names. The trial ones send 0, and the popup ones
    /// send the string UnlockRealm as the parameter value.
    /// </summary>
    public void AnalyticsBelleTrialStarted()
    {
        string ParameterName = "Times";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("BatB_RealmTrials_started", ParameterName, 0);
    }

    public void AnalyticsBelleBuyFromPopUp()
    {
        string ParameterName = "PopUp";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("BatB_TrialPopup_unlock", ParameterName, "UnlockRealm");
    }

    public void AnalyticsBelleMaybeLaterPopUp()
    {
        string ParameterName = "PopUp";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("BatB_TrialPopup_later", ParameterName, "UnlockRealm");
    }

    public void AnalyticsFrozenTrialStarted()
    {
        string ParameterName = "Times";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("Frozen_RealmTrials_started", ParameterName, 0);
    }

    public void AnalyticsFrozenBuyFromPopUp()
    {
        string ParameterName = "PopUp";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("Frozen_TrialPopup_unlock", ParameterName, "UnlockRealm");
    }

    public void AnalyticsFrozenMaybeLaterPopUp()
    {
        string ParameterName = "PopUp";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("Frozen_TrialPopup_later", ParameterName, "UnlockRealm");
    }

    /// <summary>
    /// Winter event popups share the WinterEv prefix, and this one sends 0 as its value.
    /// </summary>
    public void AnalyticsWelcomePopUps()
    {
        string ParameterName = "Welcome_PopUps";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("WinterEv_WelcomePopups", ParameterName, 0);
    }

    /// <summary>
    /// dayNumber is passed through unchanged as the Date parameter, so its format is whatever the
    /// caller supplies.
    /// </summary>
    public void AnalyticsGiftsClaimed(string dayNumber)
    {
        string ParameterName = "Date";
        CalletorSingleton<CalletorAnalaticsManager>.Get.LogAnalaticEvent("WinterEv_ClaimedGift", ParameterName, dayNumber);
    }
}
