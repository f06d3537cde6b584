/// <summary>
/// Response body for the send call, adding a message to the error fields.
/// </summary>
public class SendEmailResponse : WebResponse
{
    public string message;
}
