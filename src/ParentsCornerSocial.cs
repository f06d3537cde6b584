/*
 * Social media buttons for the parents corner. Each handler opens a fixed Twitter, Facebook,
 * YouTube or Instagram page through Application.OpenURL. Then, only when an EventsManager exists,
 * it logs which network was chosen.
 */
using UnityEngine;

public class ParentsCornerSocial : ParentsCornerSectionBase
{
	public void OnPressTwitter()
	{
		Application.OpenURL("https://twitter.com/SampleGameMakers");

        // The link has already opened by this point, so a missing EventsManager skips only the
        // analytics call.
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsSocialMedia(ParentsCornerEventsManager.SocialMedia.Twitter);
        }
    }

    public void OnPressFacebook()
    {
		Application.OpenURL("https://www.facebook.com/SampleGameMakers/");

        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsSocialMedia(ParentsCornerEventsManager.SocialMedia.Facebook);
        }
    }

    public void OnPressYoutube()
    {
		Application.OpenURL("https://www.youtube.com/user/SampleGameMakers");

        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsSocialMedia(ParentsCornerEventsManager.SocialMedia.YouTube);
        }
    }

	public void OnPressInstagram()
	{
		Application.OpenURL("https://www.instagram.com/samplegamemakers/");
        
        if (CalletorSingleton<EventsManager>.Get != null)
        {
            CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsSocialMedia(ParentsCornerEventsManager.SocialMedia.Instagram);
        }
    }
}
