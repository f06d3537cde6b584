/// <summary>
/// One state of the game: entered and exited by GameContextManager, updated each frame while current.
/// </summary>
public interface IGameContext
{
    GameContextId GetContextId();
    void OnEnterContext();
    void OnExitContext();
    void OnUpdateContext();
}
