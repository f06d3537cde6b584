/*
 * Uses the dev scene's dropdowns and buttons, reached through DevSceneScene, to jump straight into
 * any minigame in any listed realm. The same scene unlocks Belle and Frozen in the user save.
 * EnterDevScene switches the context and runs the frame that loads the scene.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class DevSceneTests : GameTest
{
    readonly DevSceneScene mDev;

    public DevSceneTests()
    {
        mDev = new DevSceneScene();
    }

    void EnterDevScene()
    {
        GameContextManager.Get.ChangeContext(GameContextId.DevScene);
        Player.RunFrame();
    }

    [Fact]
    public void SubmitEntersTheChosenMinigameInEachListedRealm()
    {
        Player.RunFrames(3);
        EnterDevScene();
        Assert.Equal(Enum.GetNames(typeof(ActivityID)), mDev.Activities.options.Select(o => o.text));
        // The realm list leaves out Cinderella, so dropdown index i picks realms[i], not the enum
        // value i.
        string[] realms = Enum.GetNames(typeof(RealmID)).Where(n => n != "Cinderella").ToArray();
        Assert.Equal(realms, mDev.Realms.options.Select(o => o.text));

        for (int i = 0; i < realms.Length; i++)
        {
            // Submitting leaves the dev scene, so every later realm has to enter it again.
            if (i > 0) EnterDevScene();
            mDev.Activities.value = (int)ActivityID.MusicGame;
            mDev.Realms.value = i;
            SceneParts.Tap(mDev.Submit);
            Player.RunFrame();

            Assert.Equal(realms[i], RealmManager.Get.CurrentRealm.ToString());
            Assert.Equal(GameContextId.Minigame, GameContextManager.Get.CurrentContextId);
            Assert.Equal("MusicGame", SceneManager.GetActiveScene().name);
        }
    }

    [Fact]
    public void UnlockButtonsUnlockBelleAndFrozenInTheSave()
    {
        Player.RunFrames(3);
        EnterDevScene();

        SceneParts.Tap(mDev.UnlockBelle);
        var purchased = UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased;
        Assert.True(purchased[RealmID.Belle]);
        Assert.False(purchased[RealmID.Frozen]);
        SceneParts.Tap(mDev.UnlockFrozen);

        // Reading the file back shows that the unlocks were written to disk, not only held in
        // memory.
        UserSaveData saved = Serialization.ReadFileFromXML<UserSaveData>("UserSaveData/UserSaveData.xml");
        Assert.True(saved.PurchaseHistory.RealmPurchased[RealmID.Belle] && saved.PurchaseHistory.RealmPurchased[RealmID.Frozen]);
    }
}
