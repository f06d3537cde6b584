/*
 * Drives realm purchases through the unlock pop-up, the parents' gate and a test store, and checks
 * every pop-up property. The constructor starts a new process, lets three frames settle and builds
 * the player character before any test runs. A purchase counts, raises the completion event and is
 * written to the save file only after TestStore has approved the store product that the
 * marketplace manager maps the realm to.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests : GameTest
{
    public PurchaseTests()
    {
        Ui.NewProcess();
        Player.RunFrames(3);
        Ui.BuildPlayerCharacter();
    }

    /// <summary>
    /// Opens the unlock pop-up, taps Yes, answers the gate and runs a frame. The pop-up closes
    /// whether or not the store approves.
    /// </summary>
    void BuyFromTheUnlockPopUp()
    {
        RealmUnlockPopup popUp = Ui.PopUps.UnlockRealmPopup;
        popUp.Show();
        SceneParts.Tap(Ui.Find(popUp, "Yes"));
        Ui.AnswerGate();
        Player.RunFrame();
        Assert.False(popUp.IsOpen);
    }

    [Fact]
    public void RealmBoughtThroughTheGateIsUnlockedOnlyWhenTheStoreApprovedIt()
    {
        RealmManager.Get.CurrentRealm = RealmID.Belle;
        int completed = 0;
        IapManager.Get.PurchaseCompleted += (sender, e) => completed++;

        BuyFromTheUnlockPopUp();
        // Without approval nothing is recorded and PurchaseCompleted never fires.
        Assert.False(UserSaveDataManager.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Belle]);
        Assert.Equal(0, completed);

        // Approval is keyed by the store product ID from MarketPlaceManager, not by the RealmID
        // itself.
        TestStore.Approve(MarketPlaceManager.Get.GetRealmId(RealmID.Belle));
        BuyFromTheUnlockPopUp();
        Assert.Equal(1, completed);
        // Reads the file back so the check covers what reached disk. Frozen staying false shows
        // that only the bought realm was marked.
        var saved = Serialization.ReadFileFromXML<UserSaveData>("UserSaveData/UserSaveData.xml");
        Assert.True(saved.PurchaseHistory.RealmPurchased[RealmID.Belle]);
        Assert.False(saved.PurchaseHistory.RealmPurchased[RealmID.Frozen]);
    }

    [Fact]
    public void EveryPopUpLoadsThroughTheHandlerAndShowsAndHides()
    {
        // Picks every public property of CyteraSpecificPopups whose type derives from
        // GenericCalletorPopup; reading each getter loads that pop-up through the handler.
        foreach (PropertyInfo property in typeof(CyteraSpecificPopups).GetProperties().Where(p => typeof(GenericCalletorPopup).IsAssignableFrom(p.PropertyType)))
        {
            var popUp = (GenericCalletorPopup)property.GetValue(Ui.PopUps);
            popUp.Show();
            Player.RunFrames(70); // the announcement opens after a second
            // The property name is the failure message, so a failure names the pop-up.
            Assert.True(popUp.IsOpen && popUp.gameObject.activeInHierarchy, property.Name);
            Assert.Same(CalletorPopUpHandler.Get.transform, popUp.transform.parent);

            popUp.Hide();
            Assert.False(popUp.IsOpen || popUp.gameObject.activeSelf, property.Name);
            // One frame after each hide lets deferred teardown finish before the next pop-up
            // loads.
            Player.RunFrame();
        }
    }
}
