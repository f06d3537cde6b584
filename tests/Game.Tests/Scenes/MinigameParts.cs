using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

// What the scene helpers of matching pairs, hidden object, music and swipe share: objects placed as
// a scene holds them, and the player's way into and out of the game.
public static class MinigameParts
{
    public static GameObject Child(GameObject parent, string name, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    public static T Child<T>(GameObject parent, string name, bool active = true) where T : Component =>
        Child(parent, name, active).AddComponent<T>();

    // The player walks into the game's activity point in Belle's realm (not bought; the remote
    // config makes this game its free one) and presses Play on the pop-up that opens.
    public static void Play(ActivityID game, string dataPath)
    {
        string config = Path.Combine(dataPath, "remote-config.json");
        Directory.CreateDirectory(dataPath);
        File.WriteAllText(config, "{ \"" + CalletorAnalyticsRemoteConfigValues.FreeMinigame + "\": \"" + game + "\" }");
        Environment.SetEnvironmentVariable("FIREBASE_REMOTE_CONFIG_FILE", config);
        Firebase.Analytics.FirebaseAnalytics.Events.Clear();

        Player.RunFrames(3);
        RealmManager.Get.CurrentRealm = RealmID.Belle;
        GameContextManager.Get.ChangeContext(GameContextId.Realm);
        Player.RunFrame();
        // The realm scene's player and the game's point, as the scene holds them.
        GameObject player = Child(null, "Player");
        player.tag = "Player";
        player.AddComponent<PlayerGlobals>();
        ActivityTriggerPoint point = Child<ActivityTriggerPoint>(null, game + "Point");
        BootScene.SetField(point, "_ActivityType", game);
        point.gameObject.SendMessage("OnTriggerEnter", player.AddComponent<BoxCollider>());

        PlayMinigamePopUp popUp = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PlayMinigamePopUp;
        SceneParts.Tap(popUp.GetComponentInChildren<Button>());
        Player.RunFrame();
    }

    public static void Leave(Button exit)
    {
        SceneParts.Tap(exit);
        Player.RunFrame();
    }
}
