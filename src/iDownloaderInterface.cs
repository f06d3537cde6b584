/// <summary>
/// A downloader exposes one call, AttemptDownload, which returns nothing.
/// </summary>
public interface iDownloaderInterface 
{
	void AttemptDownload();
}
