/*
 * Drives the stickers minigame with drag events sent straight to stickers and with faked touch
 * frames. It checks where each sticker lands, which one glows as selected, and that a two-finger
 * pinch scales only the selected sticker and never one left in the scroll bar. Each test registers
 * the scene and runs three frames, then picks the stickers activity and enters the minigame
 * context, then runs two more frames before any input.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class StickersGameTests : GameTest
{
    [Fact]
    public void StickersAreDraggedSnappedOrLeftWhereDroppedAndOnlyTheSelectedOneIsPinched()
    {
        StickersGameScene scene = StickersGameScene.Register();
        Player.RunFrames(3);
        ActivityManager.Get.SetHubMinigame(ActivityID.StickersGame);
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(2);
        GameObject tiara = scene.Stickers["Tiara"], rose = scene.Stickers["Rose"];
        AudioSource release = ReleaseSound();

        // Dropped near its snap point on the board, the tiara snaps there, with its release sound.
        Drag(tiara, new Vector2(150, 800), new Vector2(975, 850));
        Assert.Equal(scene.Board, tiara.transform.parent);
        Assert.Equal(new Vector3(0, 320, 0), tiara.transform.localPosition);
        Assert.True(release.isPlaying);
        // The selection glow shows a frame after the drop, so a frame runs before it is checked;
        // the release sound is checked with no frame in between.
        Player.RunFrame();
        Assert.True(scene.Glows["Tiara"].activeSelf);

        // Dropped far from its snap point, the rose stays where dropped and takes the focus.
        Drag(rose, new Vector2(150, 500), new Vector2(1300, 300));
        Assert.Equal(new Vector3(1300, 300, 0), rose.transform.position);
        Player.RunFrame();
        Assert.True(scene.Glows["Rose"].activeSelf);
        Assert.False(scene.Glows["Tiara"].activeSelf);

        // A pinch scales the selected sticker only.
        Touches(Finger(0, 500, 500, TouchPhase.Began), Finger(1, 700, 500, TouchPhase.Began));
        Touches(Finger(0, 300, 500, TouchPhase.Moved), Finger(1, 1200, 500, TouchPhase.Moved));
        Touches(Finger(0, 300, 500, TouchPhase.Stationary), Finger(1, 1200, 500, TouchPhase.Stationary));
        Touches(Finger(0, 300, 500, TouchPhase.Ended), Finger(1, 1200, 500, TouchPhase.Stationary));
        Touches();
        Assert.Equal(2.45f, rose.transform.localScale.x, 3);
        Assert.Equal(Vector3.one, tiara.transform.localScale);

        // Removing the tiara leaves multi-touch on for the rose.
        Object.Destroy(tiara);
        Player.RunFrame();
        Assert.True(Input.multiTouchEnabled);
    }

    [Fact]
    public void AStickerMovedWithinTheScrollBarStaysInItAndIsNotPinched()
    {
        StickersGameScene scene = StickersGameScene.Register();
        Player.RunFrames(3);
        ActivityManager.Get.SetHubMinigame(ActivityID.StickersGame);
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
        Player.RunFrames(2);
        GameObject tiara = scene.Stickers["Tiara"];

        Drag(tiara, new Vector2(150, 800), new Vector2(250, 700));
        // Dropped inside the scroll bar, the tiara is not moved under the board and keeps its drop
        // point.
        Assert.NotEqual(scene.Board, tiara.transform.parent);
        Assert.Equal(new Vector3(250, 700, 0), tiara.transform.position);
        Player.RunFrame();
        Assert.True(scene.Glows["Tiara"].activeSelf);

        Touches(Finger(0, 500, 500, TouchPhase.Began), Finger(1, 700, 500, TouchPhase.Began));
        Touches(Finger(0, 300, 500, TouchPhase.Moved), Finger(1, 1200, 500, TouchPhase.Moved));
        Touches();
        Assert.Equal(Vector3.one, tiara.transform.localScale);
    }

    static AudioSource ReleaseSound()
    {
        CyteraSpecificAudio sounds = AudioController.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>();
        return (AudioSource)typeof(CyteraSpecificAudio).GetField("_Sticker_Release_Mouse", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(sounds);
    }

    static void Drag(GameObject sticker, Vector2 from, Vector2 to)
    {
        // Example: from (150, 800) to (975, 850), drag events go to (356.25, 812.5), (562.5, 825),
        // (768.75, 837.5) and (975, 850), each with the step since the last point as its delta,
        // and the drag ends at the target.
        Vector2 position = from;
        Send(sticker, position, Vector2.zero, ExecuteEvents.beginDragHandler);
        for (int i = 1; i <= 4; i++)
        {
            Vector2 next = Vector2.Lerp(from, to, i / 4f);
            Send(sticker, next, next - position, ExecuteEvents.dragHandler);
            position = next;
            Player.RunFrame();
        }
        Send(sticker, position, Vector2.zero, ExecuteEvents.endDragHandler);
    }

    static void Send<T>(GameObject target, Vector2 position, Vector2 delta, ExecuteEvents.EventFunction<T> functor) where T : IEventSystemHandler
    {
        // Execute returns false when the target has no handler of that kind, so the assert fails
        // if a sticker stops taking that event.
        var data = new PointerEventData(EventSystem.current) { position = position, delta = delta };
        Assert.True(ExecuteEvents.Execute(target, data, functor));
    }

    static Touch Finger(int id, float x, float y, TouchPhase phase) =>
        new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };

    static void Touches(params Touch[] touches)
    {
        // Touches() with no arguments clears the list, so every finger is up on that frame.
        Input.touches = touches;
        Player.RunFrame();
    }
}
