/*
 * Follows the same request flow as WebMethodRegisterEmail, but calls the service's send method.
 * Send posts the parent address and template as JSON. A successful reply is read as a
 * SendEmailResponse and handed to Succeeded handlers inside EventArgsForSendEmail.
 */
using System.Text;
using UnityEngine;

public class WebMethodSendEmail : WebMethod
{
    public WebMethodSendEmail()
    {
        mMethodName = "send";
    }

    public event CalletorClient.EventHandlerWebMethodSendEmail Succeeded;

    protected void OnSucceeded(EventArgsForSendEmail eventArgsSendEmail)
    {
        // With no subscribers, a successful reply is dropped without error.
        if (Succeeded != null)
        {
            Succeeded(this, eventArgsSendEmail);
        }
    }
 
    public void Send(EmailProperties emailProperties)
    {
        DebugUtils.LogMessage(MessageFilter.Network, "SendEmailWebMethod.Send");

        UseHTTPS = true;

        EmailPayload payload = new EmailPayload(emailProperties.ParentAddress, emailProperties.TemplateName);

        string json = JsonUtility.ToJson(payload);

        SendRequest(Encoding.ASCII.GetBytes(json));
    }

    protected override WebResponse DeserialiseResponse(string response)
    {
        return JsonUtility.FromJson<SendEmailResponse>(response);
    }

    protected override void ResponseSuccess(WebResponse webResponse)
    {
        DebugUtils.LogMessage(MessageFilter.Network, "SendEmailWebMethod.ResponseSuccess");
        // This class's DeserialiseResponse builds the SendEmailResponse that this cast expects.
        SendEmailResponse sendEmailResponse = (SendEmailResponse)webResponse;

        EventArgsForSendEmail eventArgsSendEmail = new EventArgsForSendEmail(sendEmailResponse);

        OnSucceeded(eventArgsSendEmail);
    }
}
