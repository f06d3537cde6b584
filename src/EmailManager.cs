/*
 * Registers the address saved in ParentsSettingHandler with the ParentsCornerSignUp template
 * through WebMethodRegisterEmail; the result is only logged, success under the Network filter and
 * failure as a warning.
 */
using UnityEngine;

/// <summary>
/// Registers the parent's saved address with the mail service.
/// </summary>
public class EmailManager : CalletorSingleton<EmailManager>
{
    private const string cRegisterTemplateName = "ParentsCornerSignUp";

    public void RegisterEmail()
    {
        var webMethod = new WebMethodRegisterEmail();
        // A fresh web method is made per call, so each request gets its own Succeeded and Failed
        // handlers.
        webMethod.Succeeded += OnRegisterEmailSucceeded;
        webMethod.Failed += OnRegisterEmailFailed;

        webMethod.Send(new EmailProperties
        {
            ParentAddress = ParentsSettingHandler.Get.Settings.EmailAddress,
            TemplateName = cRegisterTemplateName
        });
    }

    private void OnRegisterEmailSucceeded(object sender, EventArgsForRegisterEmail e)
    {
        DebugUtils.LogMessage(MessageFilter.Network, "EmailManager.RegisterEmail - registered: {0}", e.Response.message);
    }

    private void OnRegisterEmailFailed(object sender, EventArgsWebError e)
    {
        DebugUtils.LogWarning("EmailManager.RegisterEmail - failed: {0} {1}", e.Error, e.Message);
    }
}
