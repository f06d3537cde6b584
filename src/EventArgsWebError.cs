using System;

/// <summary>
/// Why a web method failed: a WebError kind, or the server's error code, with its message.
/// </summary>
public class EventArgsWebError : EventArgs
{
    public EventArgsWebError(WebError error, string message)
    {
        Error = error;
        Message = message;
    }

    public EventArgsWebError(int errorId, string message) : this((WebError)errorId, message)
    {
    }

    public WebError Error { get; private set; }
    public string Message { get; private set; }
}
