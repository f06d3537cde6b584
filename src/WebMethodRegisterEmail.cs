/*
 * Registers a parent email through the service's subscribe method. Send wraps the parent address
 * and template name in an EmailPayload, turns it into JSON with JsonUtility and posts it through
 * WebMethod.SendRequest. On success the reply is read as a RegisterEmailResponse and passed to
 * Succeeded handlers inside EventArgsForRegisterEmail.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// JsonUtility uses these public field names as the JSON keys, so the server receives email and
/// template.
/// </summary>
public class EmailPayload
{
    public string email;
    public string template;

    public EmailPayload(string email, string template)
    {
        this.email = email;
        this.template = template;
    }
}

public class WebMethodRegisterEmail : WebMethod
{
    public WebMethodRegisterEmail()
    {
        mMethodName = "subscribe";
    }

    public event CalletorClient.EventHandlerWebMethodRegisterEmail Succeeded;

    protected void OnSucceeded(EventArgsForRegisterEmail eventArgsRegisterEmail)
    {
        if (Succeeded != null)
        {
            Succeeded(this, eventArgsRegisterEmail);
        }
    }
 
    public void Send(EmailProperties emailProperties)
    {
        DebugUtils.LogMessage(MessageFilter.Network, "RegisterEmailWebMethod.Send");

        EmailPayload payload = new EmailPayload(emailProperties.ParentAddress, emailProperties.TemplateName);

        string json = JsonUtility.ToJson(payload);

        // ASCII encoding turns any non-ASCII character in the address or template into a question
        // mark.
        SendRequest(Encoding.ASCII.GetBytes(json));
    }

    protected override WebResponse DeserialiseResponse(string response)
    {
        return JsonUtility.FromJson<RegisterEmailResponse>(response);
    }

    protected override void ResponseSuccess(WebResponse webResponse)
    {
        DebugUtils.LogMessage(MessageFilter.Network, "RegisterEmailWebMethod.ResponseSuccess");
        // The cast holds because this class's DeserialiseResponse always builds a
        // RegisterEmailResponse.
        RegisterEmailResponse registerEmailResponse = (RegisterEmailResponse)webResponse;

        EventArgsForRegisterEmail eventArgsRegisterEmail = new EventArgsForRegisterEmail(registerEmailResponse);

        OnSucceeded(eventArgsRegisterEmail);
    }
}
