/// <summary>
/// Opens the credits scene additively when the credits button is pressed. Only if an EventsManager
/// exists does it then mark the credits screen and log an analytics event.
/// </summary>
public class ParentsCornerCredits : ParentsCornerSectionBase
{
	public void OnClickCredits()
	{
		CalletorSingleton<CalletorSceneManager>.Get.LoadSceneAdditivelyAsync(CalletorSingleton<CalletorSceneManager>.Get.Credits, false);

        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ScreensManager.SetScreen("Credits", ScreensManager.ScreenClass.Other);
            CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerCreditsOpened();
        }
	}
}
