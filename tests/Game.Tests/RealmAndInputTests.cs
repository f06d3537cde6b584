/*
 * Covers several singletons on their own: localization lookup, realm-tag visibility under the UI
 * loader, the one-shot realm-select target page, swipe and pinch gestures, scroll snapping after a
 * re-enable, and internet reachability. The static helpers at the end only write fake mouse or
 * touch state into Input and then run frames, so the gesture controllers read that state during
 * their per-frame update. The order of helper calls is the gesture being performed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RealmAndInputTests : GameTest
{
    [Fact]
    public void RequestTextGivesTheTableTextOrTheKeyInBrackets()
    {
        Assert.Equal("Play", LocalizationManager.Get.RequestText("Activity_Play"));
        // A key missing from the table comes back as the key wrapped in square brackets, not as an
        // empty string or an exception.
        Assert.Equal("[No_Such_Key]", LocalizationManager.Get.RequestText("No_Such_Key"));
    }

    [Fact]
    public void ChangingRealmShowsItsTaggedObjectsAndHidesTheOthers()
    {
        // Realm-specific UI sits under the loader, as the boot scene would hold it.
        Transform loader = RealmSpecificUiLoader.Get.transform;
        // Both tagged objects start active, so any hiding comes from the loader.
        GameObject belle = Tagged(loader, RealmID.Belle), frozen = Tagged(loader, RealmID.Frozen);
        var untagged = new GameObject("Untagged");
        untagged.transform.SetParent(loader, false);

        // The boot scene starts on the hub, which tags nothing.
        Player.RunFrame();
        // One frame lets the loader apply the starting hub realm; neither tag matches, so both are
        // hidden.
        Assert.False(belle.activeSelf);
        Assert.False(frozen.activeSelf);

        RealmManager.Get.CurrentRealm = RealmID.Frozen;
        Assert.Equal(RealmID.Frozen, RealmManager.Get.CurrentRealm);
        Assert.False(belle.activeSelf);
        Assert.True(frozen.activeSelf);
        // An object without a RealmTag is never hidden by a realm change.
        Assert.True(untagged.activeSelf);
    }

    [Fact]
    public void RealmSelectTargetPageIsReadOnceThenFallsBackToTheStartingPage()
    {
        RealmManager.Get.RealmSelectTargetPage = RealmID.Belle;

        // The getter uses up the stored target: the first read gives Belle, the second falls back
        // to Frozen.
        Assert.Equal(RealmID.Belle, RealmManager.Get.RealmSelectTargetPage);
        Assert.Equal(RealmID.Frozen, RealmManager.Get.RealmSelectTargetPage);
    }

    [Fact]
    public void LongHorizontalDragRaisesOneSwipeAndAShortOneNone()
    {
        var swipes = new List<SwipeParameters>();
        var swipe = (CalletorGestureSwipe)CalletorInputManager.Get.GetCalletorInputController<CalletorGestureSwipe>();
        swipe.SuccessfulSwipe += (sender, e) => swipes.Add(e.SwipeParameters);

        // The first drag moves 400 px left and 40 px up and should count as a swipe; the second
        // moves only 40 px and should not.
        Drag(new Vector2(600, 500), new Vector2(200, 540));
        Drag(new Vector2(600, 500), new Vector2(560, 500));

        SwipeParameters only = Assert.Single(swipes);
        // Direction is Left because x fell from 600 to 200; the recorded start and end are the raw
        // mouse positions.
        Assert.Equal(SwipeParameters.SwipeDirection.Left, only.DirectionOfSwipe);
        Assert.Equal(new Vector2(600, 500), only.StartPosition);
        Assert.Equal(new Vector2(200, 540), only.EndPosition);
    }

    [Fact]
    public void TheSoundtrackScrollViewTakesSwipesAfterItIsEnabledAgain()
    {
        // The view is created inactive and activated only after its ScrollRect and ScrollViewSnap
        // exist.
        GameObject view = MinigameParts.Child(null, "ScrollView", false);
        RectTransform content = MinigameParts.Child<RectTransform>(view, "Content");
        for (int i = 0; i < 2; i++) MinigameParts.Child<SoundTrackHandler>(content.gameObject, "Track" + i);
        view.AddComponent<UnityEngine.UI.ScrollRect>().content = content;
        ScrollViewSnap snap = view.AddComponent<ScrollViewSnap>();
        view.SetActive(true);
        Player.RunFrame();

        // Turning the view off and on again is the case under test: the snap must still take
        // swipes after being re-enabled.
        view.SetActive(false);
        view.SetActive(true);
        Gesture.SwipeLeft();
        // One left swipe from the first of the two tracks lands on element 1.
        Assert.Equal(1, snap.ActiveElement);
    }

    [Fact]
    public void TwoTouchesRaisePinchStartProgressAndEnd()
    {
        var events = new List<(string name, PinchEventArgs args)>();
        var pinch = (CalletorGesturePinch)CalletorInputManager.Get.GetCalletorInputController<CalletorGesturePinch>();
        pinch.PinchStart += (sender, e) => events.Add(("start", e));
        pinch.PinchProgress += (sender, e) => events.Add(("progress", e));
        pinch.PinchEnd += (sender, e) => events.Add(("end", e));

        // The fingers begin 400 px apart on one row.
        Touches(Finger(0, 400, 500, 0, TouchPhase.Began), Finger(1, 800, 500, 0, TouchPhase.Began));
        // Finger 0 moves 100 px left while finger 1 holds, giving progress with deltas (-100, 0)
        // and zero.
        Touches(Finger(0, 300, 500, -100, TouchPhase.Moved), Finger(1, 800, 500, 0, TouchPhase.Stationary));
        // With both fingers still, no event is expected; the list must end up holding exactly
        // three.
        Touches(Finger(0, 300, 500, 0, TouchPhase.Stationary), Finger(1, 800, 500, 0, TouchPhase.Stationary));
        Touches(Finger(0, 300, 500, 0, TouchPhase.Ended), Finger(1, 800, 500, 0, TouchPhase.Stationary));
        // An empty touch array clears Input.touches so later frames see no fingers.
        Touches();

        Assert.Equal(new[] { "start", "progress", "end" }, events.ConvertAll(e => e.name));
        Assert.Equal(new Vector2(400, 500), events[0].args.PositionOne);
        Assert.Equal(new Vector2(300, 500), events[1].args.PositionOne);
        Assert.Equal(new Vector2(800, 500), events[1].args.PositionTwo);
        Assert.Equal(new Vector2(-100, 0), events[1].args.DeltaPositionOne);
        Assert.Equal(Vector2.zero, events[1].args.DeltaPositionTwo);
    }

    [Fact]
    public void InternetStatusFollowsTheReachabilitySetting()
    {
        Assert.Equal(eInternetStatus.INTERNET_UP, InternetMonitor.Get.InternetStatus);
        try
        {
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", "NotReachable");
            // Frames run so the monitor polls again and picks up the new reachability.
            Player.RunFrames(2, 1f);
            Assert.Equal(eInternetStatus.INTERNET_DOWN, InternetMonitor.Get.InternetStatus);
        }
        finally
        {
            // Runs even on failure, so later tests see normal reachability again.
            Environment.SetEnvironmentVariable("UNITY_INTERNET_REACHABILITY", null);
        }
    }

    static GameObject Tagged(Transform parent, RealmID realm)
    {
        // Named after its realm, which makes failures easier to read.
        var go = new GameObject(realm.ToString());
        go.transform.SetParent(parent, false);
        go.AddComponent<RealmTag>().RealmId = realm;
        return go;
    }

    /// <summary>
    /// Press, move and release each get their own frame, so the controller sees a began, a moved
    /// and an ended state in order.
    /// </summary>
    static void Drag(Vector2 from, Vector2 to)
    {
        Input.mousePosition = from;
        Input.SetMouseButton(0, true);
        Player.RunFrame();
        Input.mousePosition = to;
        Player.RunFrame();
        Input.SetMouseButton(0, false);
        Player.RunFrame();
    }

    /// <summary>
    /// Only the x delta is set; y movement is always zero.
    /// </summary>
    static Touch Finger(int id, float x, float y, float dx, TouchPhase phase) =>
        new Touch { fingerId = id, position = new Vector2(x, y), deltaPosition = new Vector2(dx, 0), phase = phase };

    static void Touches(params Touch[] touches)
    {
        Input.touches = touches;
        Player.RunFrame();
    }
}
