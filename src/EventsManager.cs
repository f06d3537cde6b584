/*
 * Finds the analytics managers placed as components on this same GameObject and hands them out as
 * read-only properties, so callers reach them through the singleton instead of looking them up.
 * Each is fetched once in Awake after base.Awake; a component missing from the object leaves its
 * property null.
 */
using UnityEngine;

/// <summary>
/// Gives the analytics event managers, which sit as components on its object.
/// </summary>
public class EventsManager : CalletorSingleton<EventsManager>
{
    private ScreensManager mScreensManager;
    private HubEventsManager mHubEventsManager;
    private ParentsCornerEventsManager mParentsCornerEventsManager;
    private StoryBookEventsManager mStoryBookEventsManager;
    private MinigamesEventsManager mMinigamesEventsManager;
    private RealmsEventsManager mRealmsEventsManager;

    public ScreensManager ScreensManager => mScreensManager;
    public HubEventsManager HubEventsManager => mHubEventsManager;
    public ParentsCornerEventsManager ParentsCornerEventsManager => mParentsCornerEventsManager;
    public StoryBookEventsManager StoryBookEventsManager => mStoryBookEventsManager;
    public MinigamesEventsManager MinigamesEventsManager => mMinigamesEventsManager;
    public RealmsEventsManager RealmsEventsManager => mRealmsEventsManager;

    protected override void Awake()
    {
        base.Awake();
        // Looked up only here, so a manager added to the object after Awake is never returned.
        mScreensManager = GetComponent<ScreensManager>();
        mHubEventsManager = GetComponent<HubEventsManager>();
        mParentsCornerEventsManager = GetComponent<ParentsCornerEventsManager>();
        mStoryBookEventsManager = GetComponent<StoryBookEventsManager>();
        mMinigamesEventsManager = GetComponent<MinigamesEventsManager>();
        mRealmsEventsManager = GetComponent<RealmsEventsManager>();
    }
}
