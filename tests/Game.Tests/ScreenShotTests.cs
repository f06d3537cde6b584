/*
 * Checks the screenshot manager. A shot waits for the next frame, then writes a dated file under
 * the data path, leaves no extra textures behind and restores the camera. If the camera is
 * destroyed before that frame, nothing is written.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ScreenShotTests : GameTest
{
    string Folder => Path.Combine(DataPath, "CyteraScreenShots");

    [Fact]
    public void ScreenShotIsWrittenAsDatedJpgAndReadsBackAtItsSize()
    {
        Directory.CreateDirectory(Folder);
        // This stale file must be gone once the manager exists.
        File.WriteAllText(Path.Combine(Folder, "old.jpg"), "left from the last session");
        ScreenShotManager shots = new GameObject("ScreenShots").AddComponent<ScreenShotManager>();
        Assert.Empty(Directory.GetFileSystemEntries(Folder));

        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        // Each part is zero-padded to two digits, so 9:05:07 becomes 090507.
        string name = shots.GetFileName(new DateTime(2026, 12, 14, 9, 5, 7));
        Assert.Equal("Cytera_20261214_090507.jpg", name);
        int textures = Resources.FindObjectsOfTypeAll<Texture>().Length;
        shots.TakeScreenShot(new ScreenShotParameters(name, camera));
        // Nothing is written until a frame runs.
        Assert.False(File.Exists(Path.Combine(Folder, name)));
        Player.RunFrame();
        // The texture count matches the earlier one, so any texture made for the capture was
        // released.
        Assert.Equal(textures, Resources.FindObjectsOfTypeAll<Texture>().Length);

        Assert.Equal(Path.Combine("CyteraScreenShots", name), shots.GetFilePath());
        byte[] file = File.ReadAllBytes(Path.Combine(Folder, name));
        Assert.Equal(new byte[] { 0xFF, 0xD8 }, file[..2]);
        Assert.Null(camera.targetTexture);
        Texture2D image = ScreenShotManager.LoadScreenShot(name);
        Assert.Equal((1024, 768), (image.width, image.height));
    }

    [Fact]
    public void CameraGoneByTheEndOfFrameWritesNothing()
    {
        ScreenShotManager shots = new GameObject("ScreenShots").AddComponent<ScreenShotManager>();
        Camera camera = new GameObject("Camera").AddComponent<Camera>();

        shots.TakeScreenShot(new ScreenShotParameters("gone.jpg", camera));
        UnityEngine.Object.DestroyImmediate(camera.gameObject);
        Player.RunFrame();

        // Directory.GetFiles throws on a missing folder, so this also needs the folder to exist
        // after the manager starts.
        Assert.Empty(Directory.GetFiles(Folder));
        Assert.Null(shots.GetFilePath());
    }
}
