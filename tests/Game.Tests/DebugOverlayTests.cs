/*
 * Checks two debug components: FPSDisplay's on-screen label, read from the recorded GUI labels,
 * and DrawLineGizmo's lines, read from the recorded Gizmos lines.
 */
using UnityEngine;
using Xunit;

public class DebugOverlayTests : GameTest
{
    [Fact]
    public void FpsDisplayDrawsTheAveragedFrameTimeEachFrame()
    {
        new GameObject("Fps").AddComponent<FPSDisplay>();

        Player.RunFrame(0.02f);
        Assert.Equal("2.0 ms (500 fps)", Assert.Single(GUI.Labels).text);
        Player.RunFrame(0.02f);
        var label = Assert.Single(GUI.Labels);
        // The average moves a tenth of the way toward each 20 ms frame. It first reads 2.0 ms (500
        // fps), then 2.0 + 1.8 = 3.8 ms, and 1 / 0.0038 s gives about 263 fps.
        Assert.Equal("3.8 ms (263 fps)", label.text);
        Assert.Equal(new Rect(0, 0, Screen.width, Screen.height * 2 / 100), label.position);
        Assert.Equal(Screen.height * 4 / 100, label.style.fontSize);
    }

    [Fact]
    public void LineGizmoDrawsTheChosenAxesWhenSelected()
    {
        var go = new GameObject("Threshold");
        go.transform.position = new Vector3(1f, 2f, 3f);
        DrawLineGizmo gizmo = go.AddComponent<DrawLineGizmo>();
        gizmo.X_Axis = true;
        gizmo.Line_Distance = 10f;
        Player.RunFrame();
        Assert.Empty(Gizmos.Lines);

        go.SendMessage("OnDrawGizmosSelected");

        Assert.Equal(new[] {
            (new Vector3(1f, 2f, -7f), new Vector3(1f, 2f, 13f), Color.red),
            (new Vector3(-9f, 2f, 3f), new Vector3(11f, 2f, 3f), Color.red) }, Gizmos.Lines);
    }
}
