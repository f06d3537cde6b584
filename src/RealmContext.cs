/*
 * Context for the single realm already stored in RealmManager.CurrentRealm. Entry reports the
 * realm screen and the hub's time per session when an EventsManager exists, switches music, hides
 * pop-ups, awards the realm's story page and loads the realm scene, and exit unloads the scene
 * resolved the same way. GetSceneName reads CurrentRealm on every call, so changing the realm
 * between entry and exit changes which scene exit unloads.
 */
using UnityEngine;

public class RealmContext : IGameContext
{
    public GameContextId GetContextId()
    {
        return GameContextId.Realm;
    }

    public void OnEnterContext()
    {
        RealmID realmID = CalletorSingleton<RealmManager>.Get.CurrentRealm;

        if (CalletorSingleton<EventsManager>.Get != null)
        {
            string screenName = CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString() + "_Realm";
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen(screenName, ScreensManager.ScreenClass.Realm);
            // Every realm entry reports the Hub context's time per session.
            CalletorSingleton<EventsManager>.Get.HubEventsManager.AnalyticsTimePerSesion(HubEventsManager.Context.Hub);
        }
        
        ChangeMusic(realmID);
        CalletorSingleton<CalletorPopUpHandler>.Get.HideAllPopups();
        ActivityManager.Get.AwardStoryPage(realmID);
        CalletorSingleton<CalletorSceneManager>.Get.LoadScene(GetSceneName(), true, true);
    }

    public void OnExitContext()
    {
        CalletorSingleton<CalletorSceneManager>.Get.UnloadAdditiveScene(GetSceneName());
    }

    string GetSceneName()
    {
        // Two realms use scene names that differ from their enum names, for example Belle loads
        // "BeautyAndTheBeast"; every other realm loads the scene named by its RealmID.
        switch (CalletorSingleton<RealmManager>.Get.CurrentRealm)
        {
            case RealmID.Cinderella:
                return "Cinderella";

            case RealmID.Belle:
                return "BeautyAndTheBeast";

            default:
                return CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString();
        }
    }

    public void OnUpdateContext()
    {
    }

    private void ChangeMusic(RealmID realmID)
    {
        // Music changes only when an AudioController exists and the top of PreviousContexts is not
        // another Realm, so moving from realm to realm keeps the current track. Belle and Frozen
        // each start a track and a realm timer, with the timer call skipped when there is no
        // EventsManager; Hub, Cinderella and any other realm leave the music alone.
        if (CalletorSingleton<AudioController>.Get && CalletorSingleton<GameContextManager>.Get.PreviousContexts.Peek().GetContextId() != GameContextId.Realm)
        {
            switch (realmID)
            {
                case RealmID.Hub:
                    break;

                case RealmID.Belle:
                    CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayMusic(GameAudio.Music.BeautyAndTheBeast);
                    CalletorSingleton<EventsManager>.Get?.HubEventsManager.SetStartTime(HubEventsManager.Context.Belle);
                    break;

                case RealmID.Cinderella:
                    break;

                case RealmID.Frozen:
                    CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayMusic(GameAudio.Music.SummerDay);
                    CalletorSingleton<EventsManager>.Get?.HubEventsManager.SetStartTime(HubEventsManager.Context.Frozen);
                    break;

                default:
                    break;
            }
        }
    }
}
