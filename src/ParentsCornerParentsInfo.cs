/*
 * Button handler that shows the parents information popup and logs an analytics event for opening
 * it.
 */
using UnityEngine;

public class ParentsCornerParentsInfo : ParentsCornerSectionBase
{
	public void OnClickParentsInfo()
	{
		CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().ParentsCornerInformationPopup.Show();
		CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerMoreInfoOpened();
    }
}
