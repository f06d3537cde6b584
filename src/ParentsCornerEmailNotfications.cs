/*
 * Parents corner section for entering a parent email address. On activation it fills the input
 * from the saved settings and hides both result messages, and editing the input hides them again.
 * Submitting checks the address with a regular expression. A bad address shows the invalid message
 * and turns notifications off. A good one is stored with notifications on, registered through
 * EmailManager and saved, then the registered message is shown and an analytics event is logged.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public class ParentsCornerEmailNotfications : ParentsCornerSectionBase
{
    [SerializeField] private Toggle _NotificationToggle;
    [SerializeField] private InputField _EmailAddressInput;
    [SerializeField] private Text _InvalidEmailMessage;
    [SerializeField] private Text _EmailRegisterdTextMessage;

    private bool mNotificationToggleIsInitialized = false;
    private int mEmailTextFieldOriginalSize = -1;

    public override void OnActive()
    {
        base.OnActive();

        InitializeNotifications();

        // A null saved address shows as an empty field.
        _EmailAddressInput.text = ParentsSettingHandler.Get.Settings.EmailAddress != null ? ParentsSettingHandler.Get.Settings.EmailAddress : string.Empty;

        HideSuccessAndFailMessages();
    }

    private void InitializeNotifications()
    {
    }

    private bool IsValidEmail(string emailAddress)
    {
        return Regex.IsMatch(emailAddress, @"\A(?:[a-z0-9!#$%&'*+/=?^_`{|}~-]+(?:\.[a-z0-9!#$%&'*+/=?^_`{|}~-]+)*@(?:[a-z0-9](?:[a-z0-9-]*[a-z0-9])?\.)+[a-z0-9](?:[a-z0-9-]*[a-z0-9])?)\Z", RegexOptions.IgnoreCase);
    }

    private void HideSuccessAndFailMessages()
    {
        // The parents are the visible message containers, so hiding them hides each whole message
        // box. The Text objects themselves are switched separately in the handlers below.
        _InvalidEmailMessage.transform.parent.gameObject.SetActive(false);
        _EmailRegisterdTextMessage.transform.parent.gameObject.SetActive(false);
    }

    private bool HasOriginalFontSizeBeenSet()
    {
        return !(mEmailTextFieldOriginalSize == -1);
    }

    public void OnClickNotificationToggle()
    {
    }

    public void OnEmailAddressInputChanged()
    {
        HideSuccessAndFailMessages();

        if (_InvalidEmailMessage.gameObject.activeSelf)
        {
            _InvalidEmailMessage.gameObject.SetActive(false);
        }

        if (_EmailRegisterdTextMessage.gameObject.activeSelf)
        {
            _EmailRegisterdTextMessage.gameObject.SetActive(false);
        }
    }

    public void OnEmailAddressSubmit()
    {
        if (!IsValidEmail(_EmailAddressInput.text))
        {
            _InvalidEmailMessage.gameObject.SetActive(true);
            _InvalidEmailMessage.transform.parent.gameObject.SetActive(true);
            // The rejected address is not stored, but the notifications-off flag is saved straight
            // away.
            ParentsSettingHandler.Get.Settings.AllowNotifications = false;
            ParentsSettingHandler.Get.SaveSettings();
            return;
        }

        ParentsSettingHandler.Get.Settings.EmailAddress = _EmailAddressInput.text;
        ParentsSettingHandler.Get.Settings.AllowNotifications = true;

        EmailManager.Get.RegisterEmail();

        ParentsSettingHandler.Get.SaveSettings();

        _EmailRegisterdTextMessage.gameObject.SetActive(true);
        _EmailRegisterdTextMessage.transform.parent.gameObject.SetActive(true);

        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerEmailsSuccesfull();
    }
}
