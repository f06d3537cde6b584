/// <summary>
/// Welcome popup for the Christmas event: showing it logs a screen view when EventsManager exists,
/// and OK hides it, logs analytics, moves the hub camera to the doors state and marks the promo
/// started.
/// </summary>
public class StartChristmasPopUp : AnimatedCalletorPopup
{
    public override void Show()
    {
        base.Show();

        if (EventsManager.Get != null)
        {
            EventsManager.Get.ScreensManager.SetScreen("ChristmasEvent_WelcomePopUp", ScreensManager.ScreenClass.PopUp);
        }
    }

    public void OnPressOK()
    {
        Hide();
        EventsManager.Get.RealmsEventsManager.AnalyticsWelcomePopUps();
        CinemachineHubManager.Get.SetState(CinemachineHubManager.CameraState.Doors, RewardType.Null);
        UserSaveDataManager.Get.PromoStarted();
    }
}
