/*
 * Runs the game as one active context at a time, driven through OnEnterContext, OnUpdateContext
 * each frame and OnExitContext. ChangeContext exits the current context, pushes it and enters a
 * new one from CreateContext; GoToPreviousContext exits the current one and re-enters the one
 * popped. Every entry also hands the new id to the scene manager's
 * RaiseChangeGameContextWhenLoaded.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the game between its contexts. The context left is kept on PreviousContexts, so screens
/// can tell where the player came from; the first context, FrontEnd, has none before it.
/// </summary>
public class GameContextManager : CalletorSingleton<GameContextManager>
{
    private readonly Stack<IGameContext> mPreviousContexts = new Stack<IGameContext>();
    private IGameContext mCurrentContext;

    public Stack<IGameContext> PreviousContexts => mPreviousContexts;

    /// <summary>
    /// Throws a NullReferenceException until Start has entered the first context.
    /// </summary>
    public GameContextId CurrentContextId => mCurrentContext.GetContextId();

    private void Start()
    {
        // Came from boot: the title screen is entered with no previous context.
        ChangeContext(GameContextId.FrontEnd);
    }

    private void Update()
    {
        if (mCurrentContext != null)
        {
            mCurrentContext.OnUpdateContext();
        }
    }

    public void ChangeContext(GameContextId contextId)
    {
        if (mCurrentContext != null)
        {
            mCurrentContext.OnExitContext();
            // The stack grows on every ChangeContext and shrinks only in GoToPreviousContext.
            mPreviousContexts.Push(mCurrentContext);
        }

        EnterContext(CreateContext(contextId));
    }

    public void GoToPreviousContext()
    {
        // The context left here is dropped, not pushed; the popped context is the same object as
        // before, not a new one, so it keeps its state. Pop throws InvalidOperationException on an
        // empty stack, as in the first FrontEnd context.
        mCurrentContext.OnExitContext();
        EnterContext(mPreviousContexts.Pop());
    }

    private void EnterContext(IGameContext context)
    {
        DebugUtils.Log(MessageFilter.Scene, "Entering context " + context.GetContextId());
        // Set before OnEnterContext, so code run from the enter handler already sees the new
        // CurrentContextId.
        mCurrentContext = context;
        mCurrentContext.OnEnterContext();
        CalletorSingleton<CalletorSceneManager>.Get.RaiseChangeGameContextWhenLoaded(mCurrentContext.GetContextId());
    }

    private static IGameContext CreateContext(GameContextId contextId)
    {
        switch (contextId)
        {
            case GameContextId.FrontEnd: return new FrontEndContext();
            case GameContextId.Hub: return new HubContext();
            case GameContextId.Realm: return new RealmContext();
            case GameContextId.Minigame: return new MinigameContext();
            case GameContextId.DevScene: return new DevSceneContext();
            case GameContextId.Gallery: return new GalleryContext();
            case GameContextId.Library: return new LibraryContext();
            case GameContextId.Dictionary: return new DictionaryContext();
            case GameContextId.RealmViewTelescope: return new RealmViewTelescopeContext();
            case GameContextId.RealmSelect: return new RealmSelectContext();
            case GameContextId.JukeBox: return new JukeBoxContext();
            case GameContextId.ParentCorner: return new ParentCornerContext();
            case GameContextId.Storybook: return new StoryBookContext();
            case GameContextId.StarMap: return new StarMapContext();
            case GameContextId.StarMapBio: return new StarMapBioContext();
            case GameContextId.StarMapMarketing: return new StarMapMarketingContext();
            default:
                throw new System.ArgumentOutOfRangeException(nameof(contextId), contextId, "No context for this id");
        }
    }
}
