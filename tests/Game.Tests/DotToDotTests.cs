/*
 * Plays the dot-to-dot minigame by moving the mouse over dots with the button held, one frame per
 * move. The joined line is read from the LineRenderer of DotToDotImageController. A picture opens
 * from the gallery and is finished once every dot is joined in order. It then fades in, opens the
 * completion popup and logs analytics. The popup starts another round, and the back buttons return
 * to the gallery and then to the hub. Times collects the time event of each round.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DotToDotTests : GameTest
{
    public DotToDotTests()
    {
        FirebaseAnalytics.Events.Clear();
        DotToDotGameScene.Enter();
    }

    static void Tap(Component target) =>
        ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

    /// <summary>
    /// The frame lets the controller read the new mouse position.
    /// </summary>
    static void MoveTo(DotHandler dot)
    {
        Input.mousePosition = DotToDotGameScene.ScreenPoint(dot);
        Player.RunFrame();
    }

    static DotHandler[] OpenPicture(int index)
    {
        Tap(DotToDotUIManager.Get.GetComponentInChildren<DotToDotGallery>().transform.GetChild(index).GetComponent<Button>());
        Player.RunFrame();
        return DotToDotImageController.Get.GetComponentsInChildren<DotHandler>();
    }

    static Vector3[] Line()
    {
        LineRenderer line = DotToDotImageController.Get.Line;
        var points = new Vector3[line.positionCount];
        line.GetPositions(points);
        return points;
    }

    static long[] Times() => FirebaseAnalytics.Events.Where(e => e.Name == "Hub_dotToDot_avg_time").Select(e => (long)e.Value).ToArray();

    [Fact]
    public void DotsJoinedInOrderShowThePictureAndPlayAgainTimesTheNewRound()
    {
        DotHandler[] dots = OpenPicture(0);
        Assert.False(DotToDotUIManager.Get.GetComponentInChildren<DotToDotGallery>());
        Assert.Equal(5, DotToDotImageController.Get.DotsLeft);
        // Nine seconds pass before the first dot; this is the 9 read later as the first round's
        // time.
        Player.RunFrame(9f);

        Input.SetMouseButton(0, true);
        MoveTo(dots[0]);
        MoveTo(dots[2]);
        // The dot out of order is not joined: the line's second point only follows the finger.
        Assert.Equal(2, Line().Length);
        Assert.Equal(dots[0].transform.position, Line()[0]);
        Assert.Equal(3, DotToDotImageController.Get.DotsLeft);
        foreach (DotHandler dot in dots.Skip(1)) MoveTo(dot);
        Input.SetMouseButton(0, false);

        // Every dot is on the line in order, and the picture is finished.
        Assert.Equal(dots.Select(d => d.transform.position), Line());
        Assert.Equal(0, DotToDotImageController.Get.DotsLeft);
        Assert.True(DotToDotImageController.Get.GameFinish);
        // After 130 frames the picture has fully faded in, every star has faded out and the popup
        // is open.
        Player.RunFrames(130);
        Image picture = DotToDotImageController.Get.transform.GetChild(0).GetComponent<Image>();
        Assert.Equal(1f, picture.color.a);
        Assert.All(dots, d => Assert.True(d.GetComponentInChildren<DotToDotStar>().StarImage.color.a <= 0f));
        GameCompletePopup popup = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup;
        Assert.True(popup.IsOpen);
        Assert.Contains(new LoggedEvent("Hub_dotToDot_completed", "Total", 1L), FirebaseAnalytics.Events);

        // The popup's button starts a fresh round of five dots.
        Tap(popup.GetComponentInChildren<Button>());
        Player.RunFrame();
        dots = DotToDotImageController.Get.GetComponentsInChildren<DotHandler>();
        Assert.Equal(5, DotToDotImageController.Get.DotsLeft);
        Input.SetMouseButton(0, true);
        foreach (DotHandler dot in dots) MoveTo(dot);
        Input.SetMouseButton(0, false);
        Player.RunFrame();
        // No time passed in the second round, so its time is 0: each round is timed from its own
        // start.
        Assert.Equal(new long[] { 9, 0 }, Times());

        // The manager's first child is the back button, which closes the picture and shows the
        // gallery again.
        Tap(DotToDotUIManager.Get.transform.GetChild(0).GetComponent<Button>());
        Player.RunFrame();
        Assert.False(DotToDotImageController.Get);
        Assert.True(DotToDotUIManager.Get.GetComponentInChildren<DotToDotGallery>());
        Tap(DotToDotUIManager.Get.GetComponentInChildren<MinigameUiHandler>());
        Player.RunFrame();
        Assert.Equal(GameContextId.Hub, GameContextManager.Get.CurrentContextId);
    }

    [Fact]
    public void APictureFinishedWithNoRealmManagerCountsForTheHub()
    {
        DotHandler[] dots = OpenPicture(0);
        // With the realm manager destroyed mid-picture, the completion is still logged under the
        // Hub_ name and counted.
        Object.DestroyImmediate(RealmManager.Get.gameObject);
        Input.SetMouseButton(0, true);
        foreach (DotHandler dot in dots) MoveTo(dot);
        Input.SetMouseButton(0, false);
        Player.RunFrame();
        Assert.Contains(new LoggedEvent("Hub_dotToDot_completed", "Total", 1L), FirebaseAnalytics.Events);
        Assert.Equal(1, DotToDotUIManager.Get.CompletedGames);
    }

    [Fact]
    public void ReleasingLeavesTheJoinedDotsAndTheNextDotInOrderPicksTheLineUp()
    {
        DotHandler[] dots = OpenPicture(1);
        Input.SetMouseButton(0, true);
        MoveTo(dots[0]);
        MoveTo(dots[1]);
        // Letting go keeps the two joined dots, so the line holds just their positions.
        Input.SetMouseButton(0, false);
        Player.RunFrame();
        Assert.Equal(new[] { dots[0].transform.position, dots[1].transform.position }, Line());
        Assert.Equal(3, DotToDotImageController.Get.DotsLeft);

        Input.SetMouseButton(0, true);
        // Pressing on a dot out of order does not pick the line up.
        MoveTo(dots[3]);
        Assert.Equal(2, Line().Length);
        // The next dot in order picks the line up again: three joined points plus one that follows
        // the finger.
        MoveTo(dots[2]);
        Assert.Equal(new[] { dots[0].transform.position, dots[1].transform.position, dots[2].transform.position }, Line().Take(3));
        Assert.Equal(4, Line().Length);
        Assert.Equal(1, DotToDotImageController.Get.DotsLeft);
        Assert.False(DotToDotImageController.Get.GameFinish);

        // Leaving through both back buttons takes the game out of the minigame.
        Tap(DotToDotUIManager.Get.transform.GetChild(0).GetComponent<Button>());
        Player.RunFrame();
        Tap(DotToDotUIManager.Get.GetComponentInChildren<MinigameUiHandler>());
        Player.RunFrame();
    }
}
