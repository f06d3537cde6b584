/*
 * Plays the gesture minigame and tests its pattern generator. GestureGameManager runs each round
 * through states. It shows a pattern, then waits while the player traces its pieces in order with
 * the mouse held. When the trace is complete it arms the firework button, and after the firework
 * show it draws a new pattern. The scene tests drive it frame by frame through GestureGameScene,
 * and each wait is bounded so that a stuck state fails instead of hanging. The generator tests
 * build lines directly from corner points and a radius, then check spacing, ends, corner rounding
 * and hit tests.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

public class GestureGameTests : GameTest
{
    [Fact]
    public void TracingThePatternInOrderLaunchesTheFireworkAndTheNextRoundBringsAnotherPattern()
    {
        GestureGameScene scene = GestureGameScene.Register();
        Player.RunFrames(3);
        // Events logged while booting are cleared so that only the minigame's events remain.
        FirebaseAnalytics.Events.Clear();
        ActivityManager.Get.SetHubMinigame(ActivityID.GestureGame);
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(3);
        GestureGameManager game = scene.Manager;

        // The round shows the pattern piece by piece, then waits for the player to trace it.
        Assert.Equal(GestureGameState.WatchingPattern, game.CurrentState);
        List<GestureGamePatternGenerator.PatternPiece> pieces = game.CurrentPattern.PatternPieces;
        for (int i = 0; i < 1000 && game.CurrentState == GestureGameState.WatchingPattern; i++) Player.RunFrame();
        Assert.Equal(GestureGameState.AttemptingPattern, game.CurrentState);
        // A looping pattern draws one extra point to close the line.
        Assert.Equal(pieces.Count + (game.CurrentPattern.IsLooping ? 1 : 0), scene.Line.positionCount);

        // Pieces hit in order are coloured; leaving the line or skipping ahead does not advance.
        Input.mousePosition = GestureGameScene.ScreenPoint(pieces[0].Position);
        Input.SetMouseButton(0, true);
        Player.RunFrame();
        for (int i = 0; i < 3; i++) Trace(pieces[i].Position);
        float traced = TracedDistance(scene.Line);
        // After three pieces, the traced colour ends exactly at the third piece's relative
        // distance.
        Assert.Equal(pieces[2].RelativeDistanceAlongLine, traced);
        // Moving 300 units off the line and then jumping ahead to piece 8 leaves the traced
        // distance unchanged.
        Trace(new Vector3(pieces[2].Position.x, pieces[2].Position.y + 300, 0));
        Trace(pieces[8].Position);
        Assert.Equal(traced, TracedDistance(scene.Line));
        Assert.False(scene.FireworkButton.interactable);

        for (int i = 3; i < pieces.Count; i++) Trace(pieces[i].Position);
        Input.SetMouseButton(0, false);
        // The firework is armed once the last piece is traced.
        Assert.True(scene.FireworkButton.interactable);
        Assert.True(scene.FireworkParticle.activeSelf);
        Player.RunFrames(10);
        // Ten frames later the button has grown past its normal scale.
        Assert.True(scene.FireworkButton.transform.localScale.x > 1f);

        // The firework launches; when its show ends the next round draws another pattern.
        Vector3 firstStart = pieces[0].Position;
        ExecuteEvents.Execute(scene.FireworkButton.gameObject, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
        // Launching logs a completion event, clears the line and resets the button's scale.
        Assert.Equal(GestureGameState.PatternSuccess, game.CurrentState);
        Assert.Contains(FirebaseAnalytics.Events, e => e.Name.EndsWith("_Gesture_completed"));
        Assert.Equal(0, scene.Line.positionCount);
        Assert.Equal(Vector3.one, scene.FireworkButton.transform.localScale);
        for (int i = 0; i < 2000 && game.CurrentState == GestureGameState.PatternSuccess; i++) Player.RunFrame();
        Assert.Equal(GestureGameState.WatchingPattern, game.CurrentState);
        // The new pattern starts from a different place.
        Assert.NotEqual(firstStart, game.CurrentPattern.PatternPieces[0].Position);

        // Leaving the context takes the game back out of the minigame so that later tests start
        // from there.
        GameContextManager.Get.GoToPreviousContext();
        Player.RunFrame();
    }

    [Fact]
    public void OnboardingHandClosesALoopOnItsFirstPieceAndAPatternLeftDuringTheFireworksGivesWayToANewOne()
    {
        GestureGameScene scene = GestureGameScene.Register();
        // When the GestureGame scene loads, the handler sets the manager's _UseDebugPattern and
        // _DebugPattern fields, so the rounds use the pattern named Star.
        SceneManager.sceneLoaded += (loaded, mode) =>
        {
            if (loaded.name != ActivityID.GestureGame.ToString()) return;
            BootScene.SetField(scene.Manager, "_UseDebugPattern", true);
            BootScene.SetField(scene.Manager, "_DebugPattern", "Star");
        };
        Player.RunFrames(3);
        ActivityManager.Get.SetHubMinigame(ActivityID.GestureGame);
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(3);
        GestureGameManager game = scene.Manager;
        for (int i = 0; i < 1000 && game.CurrentState != GestureGameState.AttemptingPattern; i++) Player.RunFrame();

        // The hand fades out where the loop closes: on the first piece, just below the line.
        for (int i = 0; i < 1000 && scene.Hand.color.a < 1f; i++) Player.RunFrame();
        Vector3 first = game.CurrentPattern.PatternPieces[0].Position;
        Assert.Equal(new Vector2(first.x, first.y - 50f), (Vector2)scene.Hand.transform.position);

        // Left during its fireworks, the pattern gives way to a new one that is traced as usual
        // (the camera stays where the fireworks took it).
        for (int pass = 0; pass < 2; pass++)
        {
            for (int i = 0; i < 1000 && game.CurrentState != GestureGameState.AttemptingPattern; i++) Player.RunFrame();
            Player.RunFrames(60);
            Vector3 camera = scene.View.transform.position;
            List<GestureGamePatternGenerator.PatternPiece> pieces = game.CurrentPattern.PatternPieces;
            // The fireworks move the camera, so each piece position is shifted by the camera's
            // position before it becomes a screen point.
            Input.mousePosition = GestureGameScene.ScreenPoint(pieces[0].Position - camera);
            Input.SetMouseButton(0, true);
            Player.RunFrame();
            foreach (var piece in pieces) Trace(piece.Position - camera);
            Input.SetMouseButton(0, false);
            Assert.True(scene.FireworkButton.interactable);
            // Calling Exit during the fireworks disarms the button and hides the particle. The
            // next pass then waits for the new pattern.
            game.Exit();
            Assert.False(scene.FireworkButton.interactable || scene.FireworkParticle.activeSelf);
        }
        GameContextManager.Get.GoToPreviousContext();
        Player.RunFrame();
    }

    static void Trace(Vector3 canvasPoint)
    {
        Input.mousePosition = GestureGameScene.ScreenPoint(canvasPoint);
        Player.RunFrame();
    }

    // How far along the line the traced colour reaches (0 when nothing is traced).
    static float TracedDistance(LineRenderer line)
    {
        GradientColorKey[] keys = line.colorGradient.colorKeys;
        return keys.Length > 2 ? keys[1].time : 0f;
    }

    [Fact]
    public void OpenLineRunsEndToEndInPiecesARadiusApartAroundARoundedCorner()
    {
        var generator = new GameObject("Generator").AddComponent<GestureGamePatternGenerator>();
        var corner = new Vector3(100, 0, 5);
        // Three corner points with a radius of 10, not looping.
        var line = generator.GenerateCurvedLine(new List<Vector3> { new Vector3(0, 0, 5), corner, new Vector3(100, 100, 5) }, 10f, false);

        List<GestureGamePatternGenerator.PatternPiece> pieces = line.PatternPieces;
        Assert.False(line.IsLooping);
        Assert.Equal(new Vector3(0, 0, 5), pieces[0].Position);
        Assert.Equal(new Vector3(100, 100, 5), pieces[pieces.Count - 1].Position);
        Assert.Equal(0f, pieces[0].RelativeDistanceAlongLine);
        Assert.Equal(1f, pieces[pieces.Count - 1].RelativeDistanceAlongLine, 4);
        for (int i = 1; i < pieces.Count; i++)
        {
            Assert.True(pieces[i].RelativeDistanceAlongLine > pieces[i - 1].RelativeDistanceAlongLine);
            // Relative distances rise strictly, and neighbouring pieces lie about one radius
            // apart.
            Assert.InRange(Vector3.Distance(pieces[i].Position, pieces[i - 1].Position), 8f, 10.5f);
        }
        // The line cuts the corner instead of passing through it.
        Assert.All(pieces, p => Assert.True(Vector3.Distance(p.Position, corner) > 3f));
    }

    [Fact]
    public void LoopingLineRoundsItsStartAndStopsAStepShortOfIt()
    {
        var generator = new GameObject("Generator").AddComponent<GestureGamePatternGenerator>();
        var square = new List<Vector3> { new Vector3(0, 0, 0), new Vector3(100, 0, 0), new Vector3(100, 100, 0), new Vector3(0, 100, 0) };
        var line = generator.GenerateCurvedLine(square, 10f, true);

        List<GestureGamePatternGenerator.PatternPiece> pieces = line.PatternPieces;
        Assert.True(line.IsLooping);
        // Rounding the start leaves the first piece more than 3 units from the first corner. The
        // last piece stops one step short of the first, so its relative distance stays below 1.
        Assert.True(Vector3.Distance(pieces[0].Position, Vector3.zero) > 3f);
        Assert.InRange(Vector3.Distance(pieces[pieces.Count - 1].Position, pieces[0].Position), 8f, 10.5f);
        Assert.True(pieces[pieces.Count - 1].RelativeDistanceAlongLine < 1f);
    }

    [Fact]
    public void APieceIsHitWithinItsRadiusOnTheLinePlaneAtAnyDepth()
    {
        var piece = new GestureGamePatternGenerator.PatternPiece { Position = new Vector3(50, 50, 10), Radius = 20f };

        // The point (62, 66) is 12 and 16 from the centre, exactly the radius of 20, and counts as
        // a hit with its depth ignored. The point (63, 67) is about 21.4 away and misses.
        Assert.True(piece.IsWithinRadius(new Vector3(62, 66, -300)));
        Assert.False(piece.IsWithinRadius(new Vector3(63, 67, 10)));
    }
}
