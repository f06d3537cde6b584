/*
 * Tests the parents' corner: the age gate and its lock, game-length time-outs, email sign-up
 * against a local server, the photo permission and restoring purchases. Ui holds helpers shared
 * with other tests, among them answering the gate from its localized challenge and clearing
 * IapManager's static fields as a new process would. Each ParentsCornerTests instance starts a
 * local server and routes the mail host and the connection check to it through UNITY_WWW_HOSTS,
 * then builds the scene handles and resets the store state. Dispose clears the environment
 * settings tests may set and stops the server.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Threading;
using LocalServer;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static ParentsCornerSettings;

// What the parents' corner tests and the purchase tests share: taps, lookups, the parents' gate
// answered as a grown-up would, and the player character the pop-ups stop and start.
static class Ui
{
    public static CyteraSpecificPopups PopUps => CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>();

    /// <summary>
    /// Walks the slash-separated path one direct child at a time, so "PinPad/Digit3" is the child
    /// PinPad and then its child Digit3; First throws if any step is missing.
    /// </summary>
    public static Transform Find(Component root, string path)
    {
        Transform t = root.transform;
        foreach (string name in path.Split('/'))
        {
            t = Enumerable.Range(0, t.childCount).Select(t.GetChild).First(c => c.name == name);
        }
        return t;
    }

    public static string Text(Component root, string path) => Find(root, path).GetComponent<Text>().text;

    // Taps the digits the gate's challenge writes out, or each one off by one.
    public static void AnswerGate(bool right = true)
    {
        AgeVerification gate = AgeVerification.Get;
        // The challenge is the localized digit words joined by a comma and a space. Each word is
        // mapped back by comparing it with the localized words for 0 to 9, and Single fails if no
        // digit matches or two share a word. A wrong answer taps the next digit instead, so 9
        // wraps to 0.
        foreach (string word in Text(gate, "Challenge").Split(", "))
        {
            int digit = Enumerable.Range(0, 10).Single(d => LocalizationManager.Get.RequestText("PC_Pinpad_Digit_" + d) == word);
            SceneParts.Tap(Find(gate, "PinPad/Digit" + (right ? digit : (digit + 1) % 10)));
        }
    }

    // Frames with real time passing, for web requests answered on other threads.
    public static bool RunUntil(Func<bool> condition)
    {
        // At most 1000 frames with a 5 ms sleep after each, so at least five seconds of real time;
        // the result is the condition checked once more after the last try.
        for (int i = 0; i < 1000 && !condition(); i++)
        {
            Player.RunFrame();
            Thread.Sleep(5);
        }
        return condition();
    }

    // A new process: the purchasing the store manager keeps in static fields starts uninitialised.
    public static void NewProcess()
    {
        // Every non-public static field of IapManager is set to null.
        foreach (FieldInfo field in typeof(IapManager).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            field.SetValue(null, null);
        }
    }

    public static CharacterMoveHandler BuildPlayerCharacter()
    {
        // The player stays inactive while its parts are added and its fields set, and is activated
        // only once everything is in place.
        var player = new GameObject("Player");
        player.SetActive(false);
        player.AddComponent<PlayerGlobals>();
        var character = new GameObject("Character");
        character.transform.SetParent(player.transform, false);
        CharacterMoveHandler move = character.AddComponent<CharacterMoveHandler>();
        // An existing NavMeshAgent is reused, otherwise one is added; the agent and a trail object
        // go into the named fields through BootScene.SetField.
        BootScene.SetField(move, "_NavMeshAgent", character.GetComponent<NavMeshAgent>() ?? character.AddComponent<NavMeshAgent>());
        BootScene.SetField(move, "_ParticlesTrail", new GameObject("Trail"));
        player.SetActive(true);
        return move;
    }
}

public class ParentsCornerTests : GameTest, IDisposable
{
    FrontEndScene mTitle;
    ParentsCornerScene mCorner;
    /// <summary>
    /// Started for each test and stopped in Dispose.
    /// </summary>
    readonly Server mServer = Server.Start();

    // The scenes' builders subscribe after the boot scene's reset.
    public ParentsCornerTests()
    {
        mTitle = new FrontEndScene();
        mCorner = new ParentsCornerScene();
        // The mail host and the corner's connection check go to the local server.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "parent-email.example=" + mServer.BaseUrl + ";google.com=" + mServer.BaseUrl);
        // Store state reset as in a new process, then three frames for the title.
        Ui.NewProcess();
        Player.RunFrames(3);
    }

    void IDisposable.Dispose()
    {
        // Clears the environment settings tests may set so they do not carry over, stops the
        // server, and then calls Dispose.
        foreach (string setting in new[] { "UNITY_WWW_HOSTS", "UNITY_PLATFORM", "ANDROID_PERMISSION_ANSWER" })
        {
            Environment.SetEnvironmentVariable(setting, null);
        }
        mServer.Dispose();
        Dispose();
    }

    static GameContextId Current => GameContextManager.Get.CurrentContextId;

    void EnterCornerFromTitle()
    {
        SceneParts.Tap(mTitle.ParentsCornerButton);
        Ui.AnswerGate();
        // Two frames after the right answer, the context is the corner.
        Player.RunFrames(2);
        Assert.Equal(GameContextId.ParentCorner, Current);
    }

    /// <summary>
    /// Counts the pop-up handler's active direct children that have a TimeOutPopUp.
    /// </summary>
    static int TimeOutPopUpsShown() => Enumerable.Range(0, CalletorPopUpHandler.Get.transform.childCount)
        .Select(CalletorPopUpHandler.Get.transform.GetChild)
        .Count(c => c.gameObject.activeSelf && c.GetComponent<TimeOutPopUp>() != null);

    [Fact]
    public void TitleButtonOpensTheGateAndOnlyTheRightAnswerEntersTheCorner()
    {
        SceneParts.Tap(mTitle.ParentsCornerButton);
        Assert.True(AgeVerification.Get.IsOpen);

        // A wrong answer keeps the title context and leaves the gate open.
        Ui.AnswerGate(right: false);
        Player.RunFrames(2);
        Assert.Equal(GameContextId.FrontEnd, Current);
        Assert.True(AgeVerification.Get.IsOpen);

        Ui.AnswerGate();
        Assert.False(AgeVerification.Get.IsOpen);
        Player.RunFrames(2);
        Assert.Equal(GameContextId.ParentCorner, Current);
        Assert.True(SceneManager.GetSceneByName("ParentsCorner").isLoaded);
        Assert.True(mCorner.Back.gameObject.activeInHierarchy);
    }

    [Fact]
    public void RepeatedWrongAnswersLockTheGateAcrossARestartUntilTheTimerPasses()
    {
        SceneParts.Tap(mTitle.ParentsCornerButton);
        // Three wrong answers hide the pad and show the Locked panel.
        for (int i = 0; i < 3; i++) Ui.AnswerGate(right: false);
        Assert.False(Ui.Find(AgeVerification.Get, "PinPad").gameObject.activeSelf);
        Assert.True(Ui.Find(AgeVerification.Get, "Locked").gameObject.activeSelf);

        // A restart: the boot scene again over the same saved data.
        Player.Reset();
        BootScene.Build();
        mTitle = new FrontEndScene();
        mCorner = new ParentsCornerScene();
        Player.RunFrames(3);
        SceneParts.Tap(mTitle.ParentsCornerButton);
        Assert.False(Ui.Find(AgeVerification.Get, "PinPad").gameObject.activeSelf);
        // The lock is saved: after the restart the pad stays hidden and no challenge is written.
        Assert.Equal("", Ui.Text(AgeVerification.Get, "Challenge"));
        SceneParts.Tap(Ui.Find(AgeVerification.Get, "Close"));
        Player.RunFrame();

        // The lock timer has passed since the lock: the pad is back, and still asks its challenge.
        ParentsSettingHandler.Get.Settings.LastSessionAt = DateTime.Now.AddDays(-DAYS_TO_RESET_AGE_VERIFICATION_LOCK_TIMER);
        // With the last session moved back by the reset period, the gate takes a right answer
        // again and PinLocked is cleared.
        EnterCornerFromTitle();
        Assert.False(ParentsSettingHandler.Get.Settings.PinLocked);
    }

    [Fact]
    public void ChosenLengthTimesOutOutsideTheCornerAndTheTimeOutLeadsThroughTheGateToUnlimited()
    {
        EnterCornerFromTitle();
        // The first length button is Short; choosing it records a start time within the last
        // minute and turns off the fourth button, the unlimited one.
        SceneParts.Tap(mCorner.GameLengths[0]);
        UserSaveData save = UserSaveDataManager.Get.UserSaveData;
        Assert.Equal(GameLengthPreset.Short, save.ParentGameLength);
        Assert.InRange(DateTime.Now - save.ParentGameStartTime, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        Assert.False(mCorner.GameLengths[3].isOn);

        // Eleven minutes later: not in the corner, nor while the realm loads; then once.
        save.ParentGameStartTime = DateTime.Now.AddMinutes(-11);
        // Inside the corner the expired length opens no time-out, and none shows while the realm
        // loads after Back; three frames later the realm has exactly one.
        Player.RunFrame();
        Assert.Equal(0, TimeOutPopUpsShown());
        SceneParts.Tap(mCorner.Back);
        Player.RunFrame();
        Assert.Equal(0, TimeOutPopUpsShown());
        Player.RunFrames(3);
        Assert.Equal(GameContextId.Realm, Current);
        Assert.Equal(1, TimeOutPopUpsShown());

        // The time-out's ParentsCorner button leads through the gate, and the length becomes
        // unlimited, which the fourth toggle shows.
        SceneParts.Tap(Ui.Find(Ui.PopUps.TimeOutPopUp, "ParentsCorner"));
        Ui.AnswerGate();
        Player.RunFrames(2);
        Assert.Equal(GameContextId.ParentCorner, Current);
        Assert.Equal(GameLengthPreset.UnlimitedTime, save.ParentGameLength);
        Assert.True(mCorner.GameLengths[3].isOn);

        // Back in the realm with unlimited time, no time-out opens.
        SceneParts.Tap(mCorner.Back);
        Player.RunFrames(3);
        Assert.Equal(GameContextId.Realm, Current);
        Assert.Equal(0, TimeOutPopUpsShown());
    }

    [Fact]
    public void OpeningTheCornerAgainKeepsTheChosenLengthsStartTime()
    {
        EnterCornerFromTitle();
        SceneParts.Tap(mCorner.GameLengths[0]);
        UserSaveData save = UserSaveDataManager.Get.UserSaveData;
        // The start time is moved five minutes back; opening the corner again keeps both it and
        // the Short toggle instead of restarting the clock.
        DateTime chosen = save.ParentGameStartTime = DateTime.Now.AddMinutes(-5);
        SceneParts.Tap(mCorner.Back);
        Player.RunFrames(3);

        GameContextManager.Get.ChangeContext(GameContextId.ParentCorner);
        Player.RunFrames(2);
        Assert.True(mCorner.GameLengths[0].isOn);
        Assert.False(mCorner.GameLengths[3].isOn);
        Assert.Equal(chosen, save.ParentGameStartTime);
    }

    [Fact]
    public void EmailSignUpChecksTheAddressAndRegistersItWithTheMailService()
    {
        EnterCornerFromTitle();
        // An invalid address shows the error, not the registered text, and leaves notifications
        // off.
        mCorner.TypeEmail("not an address");
        Assert.True(mCorner.InvalidEmail.gameObject.activeInHierarchy);
        Assert.False(mCorner.EmailRegistered.gameObject.activeInHierarchy);
        Assert.False(ParentsSettingHandler.Get.Settings.AllowNotifications);

        // A valid address shows as registered and is saved to ParentsCornerSettings.xml; RunUntil
        // waits for the local mail service to record one subscriber with the sign-up template,
        // since the request is answered on another thread.
        mCorner.TypeEmail("parent@example.com");
        Assert.False(mCorner.InvalidEmail.gameObject.activeInHierarchy);
        Assert.True(mCorner.EmailRegistered.gameObject.activeInHierarchy);
        Assert.Equal("parent@example.com", Serialization.ReadFileFromXML<ParentsCornerSettings>("ParentsCornerSettings.xml").EmailAddress);
        Assert.True(Ui.RunUntil(() => mServer.Mail.Subscribers.Count == 1));
        Assert.Equal(("parent@example.com", "ParentsCornerSignUp"), mServer.Mail.Subscribers[0]);

        // Info, rating yes, rating no and credits each open their own pop-up or scene.
        SceneParts.Tap(mCorner.Info);
        Assert.True(Ui.PopUps.ParentsCornerInformationPopup.IsOpen);
        SceneParts.Tap(mCorner.RateYes);
        Assert.True(Ui.PopUps.ParentsCornerRateGamePopup.IsOpen);
        SceneParts.Tap(mCorner.RateNo);
        Assert.True(Ui.PopUps.ParentsCornerEmailUsPopup.IsOpen);
        SceneParts.Tap(mCorner.Credits);
        Player.RunFrame();
        Assert.True(SceneManager.GetSceneByName("Credits").isLoaded);
    }

    [Fact]
    public void MailServiceRefusalReachesTheWebMethodsFailedHandler()
    {
        // The web method is used on its own with a null address; the local service refuses it with
        // HTTP 400, Failed reports it as an Http error, and no mail is sent.
        var send = new WebMethodSendEmail();
        EventArgsWebError error = null;
        send.Failed += (sender, e) => error = e;

        send.Send(new EmailProperties { ParentAddress = null, TemplateName = "ParentsCornerSignUp" });

        Assert.True(Ui.RunUntil(() => error != null));
        Assert.Equal(WebError.Http, error.Error);
        Assert.StartsWith("400", error.Message);
        Assert.Empty(mServer.Mail.Sent);

        // A reply that succeeds over HTTP but carries the service's error is read as one.
        WebResponse reply = JsonUtility.FromJson<SendEmailResponse>("{\"ErrorId\":3,\"ErrorMessage\":\"Refused\"}");
        Assert.Equal((3, "Refused"), (reply.ErrorId, reply.ErrorMessage));
    }

    [Fact]
    public void PhotoToggleAsksForThePermissionAndOnlyAGrantIsKept()
    {
        // The permission answer comes from ANDROID_PERMISSION_ANSWER; when it is denied, the
        // toggle stays off and no permission is granted.
        Environment.SetEnvironmentVariable("ANDROID_PERMISSION_ANSWER", "Deny");
        EnterCornerFromTitle();
        Assert.False(mCorner.Photo.isOn);
        SceneParts.Tap(mCorner.Photo);
        Player.RunFrames(2);
        Assert.False(mCorner.Photo.isOn);
        Assert.False(ParentsCornerManager.Get.GetPhotoPermissions());

        Environment.SetEnvironmentVariable("ANDROID_PERMISSION_ANSWER", "Allow");
        // When it is allowed, the first tap only asks and the toggle stays off; a later tap, once
        // the grant is kept, turns it on.
        SceneParts.Tap(mCorner.Photo);
        Assert.False(mCorner.Photo.isOn);
        Player.RunFrames(2);
        Assert.True(ParentsCornerManager.Get.GetPhotoPermissions());
        SceneParts.Tap(mCorner.Photo);
        Assert.True(mCorner.Photo.isOn);
        Assert.True(ParentsCornerManager.Get.HasPhotoPermissions());
    }

    [Fact]
    public void RestoreFailsOfflineGivesBackApprovedRealmsOnlineAndThenHasNothingToRestore()
    {
        // On the iPhone platform, with the connection check pointed at a server already stopped,
        // restore reports failure and grants nothing, even though RealmID.Frozen is approved in
        // the test store.
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", "IPhonePlayer");
        Server gone = Server.Start();
        gone.Dispose();
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "google.com=" + gone.BaseUrl);
        EnterCornerFromTitle();
        var purchased = UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased;
        UnityEngine.Purchasing.TestStore.Approve(MarketPlaceManager.Get.GetRealmId(RealmID.Frozen));

        Assert.Equal(LocalizationManager.Get.RequestText("PC_RestorePurchases_Fail"), Restore());
        Assert.False(purchased[RealmID.Frozen]);

        // Back online: the next connection check, five seconds on, reaches the server.
        Environment.SetEnvironmentVariable("UNITY_WWW_HOSTS", "google.com=" + mServer.BaseUrl);
        Player.RunFrame(5f);
        // Back online, restore grants the approved realm and nothing else.
        Assert.Equal(LocalizationManager.Get.RequestText("PC_RestorePurchases_Success"), Restore());
        Assert.True(purchased[RealmID.Frozen]);
        Assert.False(purchased[RealmID.Belle]);

        // Once RealmID.Belle is approved, a restore grants it and a further restore finds nothing
        // left.
        UnityEngine.Purchasing.TestStore.Approve(MarketPlaceManager.Get.GetRealmId(RealmID.Belle));
        Restore();
        Assert.True(purchased[RealmID.Belle]);
        Assert.Equal(LocalizationManager.Get.RequestText("PC_RestorePurchases_NothingToRestore"), Restore());
    }

    // Taps restore once the connection check has had time to answer; gives the pop-up's text.
    string Restore()
    {
        // 150 frames with a 10 ms sleep after each, at least 1.5 seconds of real time.
        for (int i = 0; i < 150; i++)
        {
            Player.RunFrame();
            Thread.Sleep(10);
        }
        SceneParts.Tap(mCorner.Restore);
        RestorePurchasesPopup popUp = Ui.PopUps.RestorePurchasesPopup;
        Assert.True(popUp.IsOpen);
        string text = Ui.Text(popUp, "Text");
        SceneParts.Tap(Ui.Find(popUp, "Close"));
        return text;
    }
}
