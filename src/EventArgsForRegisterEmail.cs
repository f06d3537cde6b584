/*
 * Event arguments that carry the RegisterEmailResponse which WebMethodRegisterEmail passes to its
 * Succeeded handlers.
 */
using System;

public class EventArgsForRegisterEmail : EventArgs
{
    public EventArgsForRegisterEmail(RegisterEmailResponse response)
    {
        Response = response;
    }

    public RegisterEmailResponse Response { get; set; }
}
