/*
 * Shows the day's reward image. Claiming passes the reward type to the hub camera, whose Reward
 * state runs the unlock sequence.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyRewardPopUp : AnimatedCalletorPopup
{
    [SerializeField] private Image _RewardImage;

    private const string Path = "ChristmasObjectsImages/";

    public override void Show()
    {
        base.Show();

        // Screen tracking and gift analytics are sent only when an events manager exists; the
        // image is set either way.
        if(CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen("ChristmasEvent_GiftPopUp", ScreensManager.ScreenClass.PopUp);
            CalletorSingleton<EventsManager>.Get.RealmsEventsManager.AnalyticsGiftsClaimed(CalletorSingleton<DailyRewardManager>.Get.GetRewardDate());
        }

        SetUpImage();
    }

    private void SetUpImage()
    {
        //set up Image
        string imageId = CalletorSingleton<DailyRewardManager>.Get.GetRewardImageId();
        // The image id is appended to a fixed Resources folder path.
        _RewardImage.sprite = Resources.Load<Sprite>(Path + imageId);
    }

    public void OnPressClaim()
    {
        Hide();
        // Movement is enabled here, but the Reward state set on the next line locks it again at
        // once.
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.EnableMovement();
        CalletorSingleton<CinemachineHubManager>.Get.SetState(CinemachineHubManager.CameraState.Reward, CalletorSingleton<DailyRewardManager>.Get.GetRewardType());
    }

}
