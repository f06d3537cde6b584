/// <summary>
/// Context with empty enter, update and exit hooks; it only reports
/// GameContextId.RealmViewTelescope as its id.
/// </summary>
public class RealmViewTelescopeContext : IGameContext
{
    public void OnEnterContext()
    {
    }

    public void OnUpdateContext()
    {
    }

    public void OnExitContext()
    {
    }

    public GameContextId GetContextId()
    {
        return GameContextId.RealmViewTelescope;
    }
}
