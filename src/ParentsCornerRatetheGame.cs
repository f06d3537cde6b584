/*
 * Answers a rate-the-game prompt. Yes shows the rate game popup, No shows the email-us popup, and
 * both log the same analytics event for the tap.
 */
using UnityEngine;

public class ParentsCornerRatetheGame : ParentsCornerSectionBase
{
	public void OnPressYes()
	{
		CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ParentsCornerRateGamePopup.Show();
        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerRatedButtonsTapped();
    }

	public void OnPressNo()
	{
		CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ParentsCornerEmailUsPopup.Show();
        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerRatedButtonsTapped();
    }
}
