/*
 * Steps the TV through the local clips and then the streamed URLs as one cycle.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Video;

public class HubTvController : MonoBehaviour
{
    [SerializeField] VideoPlayer _VideoPlayer;
    [SerializeField] List<VideoClip> _Videos;
    [SerializeField] List<string> _Urls;
    [SerializeField] GameObject _NoInternetPopup;

    int videoIndex;

    public void OnClickNext()
    {
        // With 2 clips and 1 URL the index goes 0, 1, 2 (the URL), then back to 0; when offline at
        // the URL the index steps back, so the next press tries it again.
        videoIndex = (videoIndex + 1) % (_Videos.Count + _Urls.Count);
        if (videoIndex < _Videos.Count)
        {
            _VideoPlayer.source = VideoSource.VideoClip;
            _VideoPlayer.clip = _Videos[videoIndex];
            return;
        }
        else if (Application.internetReachability == NetworkReachability.NotReachable)
        {
            _NoInternetPopup.SetActive(true);
            videoIndex--;
        }
        else
        {
            _VideoPlayer.url = _Urls[videoIndex - _Videos.Count];
            _VideoPlayer.source = VideoSource.Url;
        }
    }
}
