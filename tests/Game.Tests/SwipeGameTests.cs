/*
 * Plays the swipe minigame with faked touches. It checks that a horizontal swipe toward the shown
 * object's side scores, and that after each point the next object comes sooner while a wrong swipe
 * makes it come later. It also checks that input turns off when the time is up, and that short or
 * steep drags move nothing.
 */
using UnityEngine;
using Xunit;

public class SwipeGameTests : GameTest
{
    readonly SwipeGameScene mScene;

    public SwipeGameTests() { mScene = new SwipeGameScene(); }

    // A finger drag across the screen over two frames.
    static void Swipe(float dx, float dy = 0f)
    {
        var start = new Vector2(900f, 500f);
        Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = start } };
        Player.RunFrame();
        Input.touches = new[] { new Touch { phase = TouchPhase.Moved, position = start + new Vector2(dx, dy) } };
        Player.RunFrame();
        // The touches are cleared without running a frame, so the caller's next frame sees no
        // finger.
        Input.touches = new Touch[0];
    }

    float SecondsUntilObject()
    {
        float seconds = 0f;
        // Each frame counts as 1/60 s; if an object already shows, 0 is returned, and the wait
        // stops at 5 s.
        for (; !mScene.Left.activeSelf && !mScene.Right.activeSelf && seconds < 5f; seconds += 1f / 60f) Player.RunFrame();
        return seconds;
    }

    float SwipeObject(bool towardItsSide)
    {
        // With Right shown, a swipe toward its side is +300; with Left shown it is -300; a swipe
        // away from the side flips the sign.
        bool right = mScene.Right.activeSelf == towardItsSide;
        Swipe(right ? 300f : -300f);
        Player.RunFrames(20);
        return SecondsUntilObject();
    }

    [Fact]
    public void SwipesTowardTheObjectsSideScoreFasterUntilTimeIsUp()
    {
        MinigameParts.Play(ActivityID.SwipeGame, DataPath);
        Assert.True(mScene.Left.activeSelf ^ mScene.Right.activeSelf);

        float wrongPace = SwipeObject(false);
        Assert.Equal("", mScene.Score.text);
        float firstPace = SwipeObject(true);
        Assert.Equal("1", mScene.Score.text);
        float secondPace = SwipeObject(true);
        Assert.Equal("2", mScene.Score.text);
        Assert.True(wrongPace > firstPace && firstPace > secondPace, wrongPace + " " + firstPace + " " + secondPace);

        // 1200 frames, 20 s at 1/60 s each, use up the game time, and the next scoring swipe then
        // turns input off.
        Player.RunFrames(60 * 20);
        Assert.True(mScene.Input.enabled);
        SwipeObject(true);
        Assert.False(mScene.Input.enabled);
        Assert.Equal("3", mScene.Score.text);
        Assert.False(mScene.Left.activeSelf || mScene.Right.activeSelf);
        MinigameParts.Leave(mScene.Exit);
    }

    [Fact]
    public void AShortOrSteepDragMovesNothing()
    {
        MinigameParts.Play(ActivityID.SwipeGame, DataPath);
        GameObject shown = mScene.Left.activeSelf ? mScene.Left : mScene.Right;

        // The first drag is 10 px short of the swipe threshold; the other two are steeper than 45
        // degrees.
        Swipe(mScene.Data.InputMinMagnitudeForSwipeEvent - 10f);
        Swipe(200f, 400f);
        Swipe(-200f, -400f);
        Player.RunFrames(30);

        Assert.True(shown.activeSelf);
        Assert.Equal(0f, shown.transform.localPosition.x);
        Assert.Equal("", mScene.Score.text);
        MinigameParts.Leave(mScene.Exit);
    }
}
