using System;

/// <summary>
/// Raised by CalletorSceneManager.OnChangeGameContext once the new context's scene has loaded.
/// </summary>
public class ChangeGameContextArgs : EventArgs
{
    public GameContextId GameContextId { get; }

    public ChangeGameContextArgs(GameContextId gameContextId)
    {
        GameContextId = gameContextId;
    }
}
