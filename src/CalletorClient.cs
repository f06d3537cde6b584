/// <summary>
/// The handlers the web methods raise, each as (sender, args): a failure, and the success of each
/// mail service call.
/// </summary>
public class CalletorClient
{
    public delegate void EventHandlerError(object sender, EventArgsWebError e);

    public delegate void EventHandlerWebMethodRegisterEmail(object sender, EventArgsForRegisterEmail e);

    public delegate void EventHandlerWebMethodSendEmail(object sender, EventArgsForSendEmail e);
}
