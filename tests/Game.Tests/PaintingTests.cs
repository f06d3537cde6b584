/*
 * Tests the painting minigame. A level select scene opens a picture scene, where mouse or touch
 * input draws strokes and tools colour, erase, undo and clear. Two fingers pan and zoom, and
 * strokes are saved per picture. The constructor enters the game, so every test begins at the
 * level select. Controls are found by object name under the current manager and tapped with direct
 * pointer clicks, and most tests back out and exit at the end so that their scenes are unloaded.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class PaintingTests : GameTest
{
    public PaintingTests()
    {
        PaintingGameScene.Enter();
    }

    static bool Loaded(string scene) => SceneManager.GetSceneByName(scene).isLoaded;

    static void Tap(GameObject target) =>
        ExecuteEvents.Execute(target, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);

    /// <summary>
    /// The first transform anywhere below the owner with that name; First throws if there is none.
    /// </summary>
    static GameObject Control(Component owner, string name) =>
        owner.GetComponentsInChildren<Transform>().First(t => t.name == name).gameObject;

    static void OpenPicture(int index)
    {
        // Two frames let the picture scene load and the level select unload.
        Tap(Control(PaintingGameLevelSelectManager.Get, "Picture" + index));
        Player.RunFrames(2);
    }

    static void Tap(string control)
    {
        // Looks the control up on the picture's manager and runs a frame so the tap takes effect.
        Tap(Control(PaintingGameManager.Get, control));
        Player.RunFrame();
    }

    // Presses at the first point, drags through the others and lifts.
    static void Stroke(params Vector2[] points)
    {
        // Each point gets its own frame, which gives the line one position per point.
        Input.mousePosition = points[0];
        Input.SetMouseButton(0, true);
        Player.RunFrame();
        foreach (Vector2 point in points.Skip(1))
        {
            Input.mousePosition = point;
            Player.RunFrame();
        }
        Input.SetMouseButton(0, false);
        Player.RunFrame();
    }

    static LineRenderer[] Lines() => PaintingGameManager.Get.LineHandler.LinesRoot.GetComponentsInChildren<LineRenderer>();

    static Vector3[] Points(LineRenderer line)
    {
        // Copies the renderer's positions into a new array sized by positionCount.
        var points = new Vector3[line.positionCount];
        line.GetPositions(points);
        return points;
    }

    [Fact]
    public void ChosenPictureOpensWithItsOutlineAndItsStrokesComeBackOnEveryVisit()
    {
        Assert.True(Loaded("PaintingGameLevelSelect"));
        OpenPicture(0);
        Assert.False(Loaded("PaintingGameLevelSelect"));
        Assert.False(PaintingGameLevelSelectManager.Get);
        Assert.Equal("colouring_01", PaintingGameManager.Get.OverlayImage.sprite.name);

        Tap("Colour2");
        // Three points give one line whose positions equal the screen points with z at 0.
        Stroke(new Vector2(500f, 400f), new Vector2(700f, 450f), new Vector2(900f, 600f));
        LineRenderer line = Assert.Single(Lines());
        Assert.Equal(new Vector3[] { new Vector2(500f, 400f), new Vector2(700f, 450f), new Vector2(900f, 600f) }, Points(line));
        // Colours are compared as Color32 strings so that float rounding in the material colour
        // cannot cause a mismatch; Colour2 gives that colour and a width of 24.
        Assert.Equal(new Color32(220, 40, 40, 255).ToString(), ((Color32)line.material.color).ToString());
        Assert.Equal(24f, line.widthMultiplier);

        // Back saves the picture's strokes to an XML file named after it in the save folder and
        // returns to the level select.
        Tap("Back");
        Player.RunFrame();
        Assert.True(File.Exists(Path.Combine(DataPath, "UserSaveData/PaintingGameSaveData/colouring_01.xml")));
        Assert.True(Loaded("PaintingGameLevelSelect"));
        Assert.False(PaintingGameManager.Get);
        // Another picture opens with no lines, and the first one gets its line back.
        OpenPicture(1);
        Assert.Empty(Lines());
        Tap("Back");
        Player.RunFrame();
        OpenPicture(0);
        Assert.Equal(Points(line), Points(Assert.Single(Lines())));

        // After a restart too.
        Tap("Back");
        Player.RunFrame();
        Tap(Control(PaintingGameLevelSelectManager.Get, "Exit"));
        Player.RunFrame();
        // Rebuilding the boot scene and entering again reads the stroke back from the saved file
        // with the same colour.
        BootScene.Build();
        PaintingGameScene.Enter();
        OpenPicture(0);
        LineRenderer redrawn = Assert.Single(Lines());
        Assert.Equal(Points(line), Points(redrawn));
        Assert.Equal(line.material.color, redrawn.material.color);
        Tap("Back");
        Player.RunFrame();
        Tap(Control(PaintingGameLevelSelectManager.Get, "Exit"));
        Player.RunFrame();
        Assert.Equal(GameContextId.Hub, GameContextManager.Get.CurrentContextId);
    }

    [Fact]
    public void EraserUndoAndClearChangeOnlyWhatTheyShould()
    {
        OpenPicture(0);
        // Outside the frame nothing is drawn.
        Stroke(new Vector2(100f, 100f), new Vector2(150f, 120f));
        Assert.Empty(Lines());

        // The brush with Colour3 gives alpha 160, the eraser line is white, and the pencil with
        // Colour4 is opaque, in the order drawn.
        Tap("Colour3");
        Tap("Brush");
        Stroke(new Vector2(400f, 300f), new Vector2(450f, 320f));
        Tap("Eraser");
        Stroke(new Vector2(400f, 300f), new Vector2(450f, 320f));
        Tap("Colour4");
        Tap("Pencil");
        Stroke(new Vector2(600f, 300f), new Vector2(650f, 320f));
        Assert.Equal(new[] { new Color32(250, 150, 30, 160), new Color32(255, 255, 255, 255), new Color32(250, 220, 40, 255) }.Select(c => c.ToString()),
                     Lines().Select(l => ((Color32)l.material.color).ToString()));

        // Undo removes only the last line.
        Tap("Undo");
        Assert.Equal(2, Lines().Length);
        // The pointer then leaving the picture ends no stroke again.
        Input.mousePosition = new Vector2(100f, 100f);
        Player.RunFrame();
        // The eraser stroke is the second line left.
        Assert.Equal(PaintingGameSizeHandler.LineType.Eraser, Lines()[1].GetComponent<PaintingGameSavedLine>().LineType);

        DeleteConfirmationPopUp confirm = CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().DeleteConfirmation;
        // Clear asks first: Cancel keeps both lines, and Ok removes them all.
        Tap("Clear");
        Assert.True(confirm.IsOpen);
        Tap(Control(confirm, "Cancel"));
        Player.RunFrame();
        Assert.Equal(2, Lines().Length);
        Tap("Clear");
        Tap(Control(CalletorPopUpHandler.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().DeleteConfirmation, "Ok"));
        Player.RunFrame();
        Assert.Empty(Lines());

        // The cleared picture is still empty when opened again, so the clear was saved.
        Tap("Back");
        Player.RunFrame();
        OpenPicture(0);
        Assert.Empty(Lines());
        Tap("Back");
        Player.RunFrame();
        Tap(Control(PaintingGameLevelSelectManager.Get, "Exit"));
        Player.RunFrame();
    }

    [Fact]
    public void TwoFingersMoveAndZoomThePictureWithoutPainting()
    {
        // The Christmas room's colouring: its palette fills every colour button.
        RealmManager.Get.CurrentRealm = RealmID.ChristmasEvent;
        OpenPicture(0);
        Tap("Colour7");
        // The tapped button's colour becomes the active colour.
        Assert.Equal(Control(PaintingGameManager.Get, "Colour7").GetComponent<Image>().color, PaintingGameManager.Get.ColorHandler.ActiveColor);
        Transform picture = PaintingGameManager.Get.OverlayImage.transform.parent;
        // The fingers start 300 apart at x 800 and 1100 and move by -100 and +200, which ends 600
        // apart; the scale stops at 3.
        Input.touches = new[] { Finger(800f, TouchPhase.Began, 0f), Finger(1100f, TouchPhase.Began, 0f) };
        Player.RunFrame();
        Input.touches = new[] { Finger(700f, TouchPhase.Moved, -100f), Finger(1300f, TouchPhase.Moved, 200f) };
        Player.RunFrame();
        // Lifting both fingers ends the gesture with no line drawn.
        Input.touches = new Touch[0];
        Player.RunFrame();

        // 600 pixels apart is the widest zoom; the picture followed the fingers' middle.
        Assert.Equal(new Vector3(3f, 3f, 1f), picture.localScale);
        Assert.Equal(new Vector3(1010f, 540f, 0f), picture.localPosition);
        Assert.Empty(Lines());

        Stroke(new Vector2(500f, 400f), new Vector2(700f, 450f));
        // A stroke drawn after the zoom records the zoom it was drawn at, 3.
        Assert.Equal(3f, Lines()[0].GetComponent<PaintingGameSavedLine>().ZoomWhenDrawn);
        Tap("Back");
        Player.RunFrame();
        Tap(Control(PaintingGameLevelSelectManager.Get, "Exit"));
        Player.RunFrame();
    }

    [Fact]
    public void LeavingTheGameFromAPictureUnloadsItAndTheNextVisitStartsAtTheLevelSelect()
    {
        OpenPicture(1);
        // Leaving the minigame context from inside a picture unloads the picture scene and its
        // manager, and entering again starts at the level select.
        GameContextManager.Get.GoToPreviousContext();
        Player.RunFrame();
        Assert.False(Loaded("PaintingGame"));
        Assert.False(PaintingGameManager.Get);

        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(2);
        Assert.True(Loaded("PaintingGameLevelSelect"));
        Tap(Control(PaintingGameLevelSelectManager.Get, "Exit"));
        Player.RunFrame();
        Assert.False(Loaded("PaintingGameLevelSelect"));
    }

    /// <summary>
    /// A touch at height 540 with a horizontal delta only.
    /// </summary>
    static Touch Finger(float x, TouchPhase phase, float dx) =>
        new Touch { position = new Vector2(x, 540f), phase = phase, deltaPosition = new Vector2(dx, 0f) };
}
