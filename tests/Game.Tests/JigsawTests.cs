/*
 * Tests the jigsaw minigame: its gallery of pictures, the slider that sets the piece count,
 * dragging pieces into place, the completion pop-up and Play Again, and the Christmas gallery of
 * claimed and coming pictures. Taps and drags are pointer events sent straight to the target
 * object through the UI event system, so no raycast or screen layout is involved. ToPlace gives
 * the distance a piece must move to reach its slot.
 */
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class JigsawTests : GameTest
{
    /// <summary>
    /// Sends a click straight to the component's object.
    /// </summary>
    static void Tap(Component target) =>
        ExecuteEvents.Execute(target.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

    // Drags a piece by the given screen distance and drops it.
    static void Drag(JigsawPuzzlePiece piece, Vector2 delta)
    {
        // Drag and end-drag carry the same event, so the drop sees the position after the move.
        var data = new PointerEventData(EventSystem.current) { delta = delta };
        ExecuteEvents.Execute(piece.gameObject, data, ExecuteEvents.dragHandler);
        ExecuteEvents.Execute(piece.gameObject, data, ExecuteEvents.endDragHandler);
    }

    /// <summary>
    /// The vector from the piece to its slot, where the slot is Place offset from the parent: with
    /// the parent at the origin, the piece at (100,0) and Place at (300,40), the result is
    /// (200,40). The z part is lost in the conversion to Vector2.
    /// </summary>
    static Vector2 ToPlace(JigsawPuzzlePiece piece) => piece.transform.parent.position + piece.Place - piece.transform.position;

    static JigsawPuzzlePiece[] Pieces() => JigsawPuzzleController.Get.GetComponentsInChildren<JigsawPuzzlePiece>();

    [Fact]
    public void ChosenPictureBecomesAPuzzleOfTheSliderSizeThatCompletesPieceByPiece()
    {
        JigsawGameScene.Enter();
        JigsawGameGalleryButton[] buttons = JigsawGameGalleryHandler.Get.GetComponentsInChildren<JigsawGameGalleryButton>();
        // The gallery lists two pictures by their realm folder paths.
        Assert.Equal(new[] { "Hub/jigsaw_01", "Hub/jigsaw_02" }, buttons.Select(b => b.Path));

        // The slider at 1 before a picture is chosen gives six pieces, and the gallery goes away.
        JigsawGameGalleryHandler.Get.GetComponentInChildren<Slider>().value = 1f;
        Tap(buttons[1]);
        Player.RunFrame();

        JigsawPuzzlePiece[] pieces = Pieces();
        Assert.Equal(6, pieces.Length);
        Assert.False(JigsawGameGalleryHandler.Get);
        RawImage corner = pieces[0].GetComponent<RawImage>();
        Assert.Equal("jigsaw_02", corner.texture.name);
        // The first piece shows a third of the picture's width and half its height from its
        // corner, which fits a 3 by 2 grid; the values are rounded to three places, and adding 0f
        // turns a negative zero into zero.
        Assert.Equal(new[] { 0f, 0f, 0.333f, 0.5f }, new[] { corner.uvRect.x, corner.uvRect.y, corner.uvRect.width, corner.uvRect.height }.Select(v => System.MathF.Round(v, 3) + 0f));

        // Dropped short of its place, a piece stays where it was left.
        Vector3 loose = pieces[0].transform.position;
        Drag(pieces[0], ToPlace(pieces[0]) * 0.5f);
        Assert.False(pieces[0].IsPlaced);
        Assert.NotEqual(loose, pieces[0].transform.position);

        GameCompletePopup popup = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().GameCompletePopup;
        foreach (JigsawPuzzlePiece piece in pieces)
        {
            Assert.False(popup.IsOpen);
            // A drop 12 right and 9 down from the slot still snaps the piece exactly onto Place.
            Drag(piece, ToPlace(piece) + new Vector2(12f, -9f));
            Assert.True(piece.IsPlaced);
            Assert.Equal(piece.Place, piece.transform.localPosition);
        }
        Assert.True(popup.IsOpen);
        // The completion event carries the piece count in its name and a Total of 1.
        Assert.Contains(new LoggedEvent("Hub_Jigsaw_sixPiece_completed", "Total", 1L), FirebaseAnalytics.Events);

        // Play Again lays the same picture out loose again.
        Player.RunFrames(130);
        // The pop-up's first button is Play Again, tapped once 130 frames have passed.
        Tap(popup.GetComponentInChildren<Button>());
        Player.RunFrame();
        Assert.Equal(6, Pieces().Length);
        Assert.All(Pieces(), p => Assert.False(p.IsPlaced));

        // The puzzle's first button goes back to the gallery, which lists both pictures again.
        Tap(JigsawPuzzleController.Get.GetComponentInChildren<Button>());
        Player.RunFrame();
        Assert.False(JigsawPuzzleController.Get);
        Assert.Equal(2, JigsawGameGalleryHandler.Get.GetComponentsInChildren<JigsawGameGalleryButton>().Length);

        // The gallery's exit returns to the hub, and the jigsaw UI is gone.
        Tap(JigsawGameGalleryHandler.Get.GetComponentInChildren<MinigameUiHandler>());
        Player.RunFrame();
        Assert.Equal(GameContextId.Hub, GameContextManager.Get.CurrentContextId);
        Assert.False(JigsawUIManager.Get);
    }

    [Fact]
    public void ChristmasGalleryShowsTheClaimedPicturesAndTheComingOnesWhichOpenNothing()
    {
        Player.RunFrame();
        // With one reward collected in the Christmas realm, the gallery holds only a ComingSoon
        // button labelled 20, and tapping it opens no puzzle.
        DailyRewardManager.Get.CollectReward();
        RealmManager.Get.CurrentRealm = RealmID.ChristmasEvent;
        JigsawGameScene.Enter();
        JigsawGameGalleryButton coming = Assert.Single(JigsawGameGalleryHandler.Get.GetComponentsInChildren<JigsawGameGalleryButton>());
        Assert.Equal("ComingSoon", coming.Picture.texture.name);
        Assert.Equal("20", coming.GetComponentInChildren<Text>().text);
        Tap(coming);
        Player.RunFrame();
        Assert.False(JigsawPuzzleController.Get);

        Tap(JigsawGameGalleryHandler.Get.GetComponentInChildren<MinigameUiHandler>());
        Player.RunFrame();
        // After a second collected reward and a fresh entry into the minigame context, the gallery
        // holds a single button, the claimed jigsaw_01 picture.
        DailyRewardManager.Get.CollectReward();
        RealmManager.Get.CurrentRealm = RealmID.ChristmasEvent;
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(2);
        JigsawGameGalleryButton claimed = Assert.Single(JigsawGameGalleryHandler.Get.GetComponentsInChildren<JigsawGameGalleryButton>());
        Assert.Equal("ChristmasEvent/jigsaw_01", claimed.Path);
        Assert.Equal("jigsaw_01", claimed.Picture.texture.name);
        Tap(JigsawGameGalleryHandler.Get.GetComponentInChildren<MinigameUiHandler>());
        Player.RunFrame();
    }
}
