/*
 * Captures a camera's view at a fixed 1024×768 into JPEG files in one screenshot folder and loads
 * them back as textures. The folder is emptied, or created, on Awake and on OnStartNewSeassion, so
 * files last only one session. TakeScreenShot checks its parameters and starts a coroutine. The
 * coroutine waits for the end of the frame, renders the camera into a temporary RenderTexture and
 * reads the pixels into a Texture2D. It then restores the previously active render texture and
 * writes the JPEG.
 */
using UnityEngine;
using System.Collections;

public class ScreenShotManager : CalletorSingleton<ScreenShotManager>
{
	static readonly Vector2 RESOLUTION = new Vector2(1024f, 768f);
	private const int JPEG_QUALITY = 85;
	private const int RENDER_TEXTURE_DEPTH = 24;
    private const string cScrenShotFolder = "CyteraScreenShots";
    private const string cScreenShotPrefix = "Cytera_";
	
	/// <summary>
	/// Set only when a capture is written, so it is null before the first one. Because capture runs
	/// in a coroutine, right after TakeScreenShot it still holds the previous path.
	/// </summary>
	private string mScreenShotSaveDataPath;
	
	protected override void Awake()
	{
		base.Awake();
		EnsureScreenShotFolderExistsAndEmpty();
	}
	
	
	public void OnStartNewSeassion()
	{
		EnsureScreenShotFolderExistsAndEmpty();
	}
	
	public void TakeScreenShot(ScreenShotParameters param)
	{
		if (param == null)
		{
			DebugUtils.LogError("screenShotParameters is null!");
			return;
		}
		if (param.RenderingCamera == null)
		{
			DebugUtils.LogError("CyteraScrenshot.RenderingCamera is null!");
			return;
		}
		StartCoroutine(RenderScreenShot(param));
	}

    public static Texture2D LoadScreenShot(string fileName)
    {
        string filePath = CalletorPath.Combine(cScrenShotFolder, fileName);
        byte[] fileBytes = Serialization.ReadAllBytes(filePath);

        // LoadImage resizes the texture to the decoded image, so the initial 1024×768 size is
        // replaced by the file's own.
        Texture2D image = new Texture2D((int)RESOLUTION.x, (int)RESOLUTION.y, TextureFormat.RGB24, false);
        image.LoadImage(fileBytes);
        return image;
    }

	public string GetFileName(System.DateTime dateTime)
	{
        return cScreenShotPrefix + FileNames.GetFromDateTime(dateTime) + ".jpg";
	}
	
	public string GetFilePath()
	{
		return mScreenShotSaveDataPath;
	}
	
	IEnumerator RenderScreenShot(ScreenShotParameters screenShotParameters)
	{
		
		// The camera may have been destroyed during the wait, hence the check before it is used.
		yield return new WaitForEndOfFrame();

		if (screenShotParameters.RenderingCamera == null)
		{
			yield break;
		}
		
		// ReadPixels reads from the active render texture, so rt is made active for the read and
		// the previous one is put back afterwards.
		RenderTexture oldRenderTexture = RenderTexture.active;
		
		RenderTexture rt = new RenderTexture((int)RESOLUTION.x, (int)RESOLUTION.y, RENDER_TEXTURE_DEPTH);
		
		Texture2D screenShot2D = new Texture2D((int)RESOLUTION.x, (int)RESOLUTION.y, TextureFormat.RGB24, false);
		
		if (screenShotParameters.RenderingCamera == null)
		{
			yield break;
		}
		
		RenderTexture.active = rt;
		
		// The target texture is set only for this one Render call and then cleared, so the camera
		// goes back to drawing to the screen.
		screenShotParameters.RenderingCamera.targetTexture = rt;
		screenShotParameters.RenderingCamera.Render();
		screenShotParameters.RenderingCamera.targetTexture = null;
		
		screenShot2D.ReadPixels(new Rect(0, 0, rt.width, rt.height), 0, 0);
		// Apply uploads the read pixels; after that rt is no longer needed and is destroyed.
		screenShot2D.Apply();
		
		RenderTexture.active = oldRenderTexture;
		
		GameObject.Destroy(rt);
		
		SaveScreenShot(screenShotParameters.FileName, screenShot2D);
		// The texture can be destroyed here because its JPEG bytes have already been written.
		GameObject.Destroy(screenShot2D);
	}
	
	private void SaveScreenShot(string fileName, Texture2D texture2D)
	{
		mScreenShotSaveDataPath = CalletorPath.Combine(cScrenShotFolder, fileName);
		WriteFile(texture2D, mScreenShotSaveDataPath, fileName);
	}
	
	void EnsureScreenShotFolderExistsAndEmpty()
	{
		// An existing folder is emptied rather than deleted, so its path stays valid.
		if (Serialization.DirectoryExists(cScrenShotFolder))
		{
			Serialization.DeleteContentsOfDirectory(cScrenShotFolder);
		}
		else
		{
			Serialization.CreateDirectory(cScrenShotFolder);
		}
	}
		
	static void WriteFile(Texture2D texture2D, string relativePathAndFileName, string fileName)
	{
		// Quality 85 on Unity's 1–100 JPEG scale.
		byte[] bytes = texture2D.EncodeToJPG(JPEG_QUALITY);
		DebugUtils.LogMessage(MessageFilter.System, "Saving " + relativePathAndFileName);
		Serialization.WriteAllBytes(relativePathAndFileName, bytes);
	}
}
