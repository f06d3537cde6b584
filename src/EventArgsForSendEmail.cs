/*
 * Event arguments that carry the SendEmailResponse passed to WebMethodSendEmail's Succeeded
 * handlers.
 */
using System;

public class EventArgsForSendEmail : EventArgs
{
    public EventArgsForSendEmail(SendEmailResponse response)
    {
        Response = response;
    }

    public SendEmailResponse Response { get; set; }
}
