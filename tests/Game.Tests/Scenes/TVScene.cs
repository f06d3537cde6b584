using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

// The "TV" scene's objects, built when it loads: the video player with two local clips and one
// online video, the no-internet pop-up (hidden), the next and back buttons, and the buy button.
public class TVScene
{
    public VideoPlayer Video;
    public List<VideoClip> Clips;
    public GameObject NoInternetPopup;
    public Button Next, Back, Buy;

    public TVScene()
    {
        SceneParts.OnLoad("TV", () =>
        {
            var root = new GameObject("TV");
            root.SetActive(false);
            HubTvController tv = root.AddComponent<HubTvController>();
            Video = root.AddComponent<VideoPlayer>();
            Clips = new List<VideoClip> { new VideoClip { name = "Clip0" }, new VideoClip { name = "Clip1" } };
            Video.clip = Clips[0];
            NoInternetPopup = SceneParts.Child(root, "NoInternetPopup");
            NoInternetPopup.SetActive(false);
            BootScene.SetField(tv, "_VideoPlayer", Video);
            BootScene.SetField(tv, "_Videos", Clips);
            BootScene.SetField(tv, "_Urls", new List<string> { "https://videos.example/online.mp4" });
            BootScene.SetField(tv, "_NoInternetPopup", NoInternetPopup);
            Next = SceneParts.Button(root, "Next", tv.OnClickNext);
            Back = SceneParts.Button(root, "Back", root.AddComponent<HubActivityUI>().OnClickBack);
            TVButtonHandler buttons = root.AddComponent<TVButtonHandler>();
            Buy = SceneParts.Button(root, "Buy", buttons.OnClickBuy);
            BootScene.SetField(buttons, "_BuyButton", Buy.gameObject);
            root.SetActive(true);
        });
    }
}
