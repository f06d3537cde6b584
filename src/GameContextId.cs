/// <summary>
/// The contexts the game moves between; GameContextManager makes the IGameContext for each.
/// </summary>
public enum GameContextId
{
    FrontEnd,
    Hub,
    Realm,
    Minigame,
    DevScene,
    Gallery,
    Library,
    Dictionary,
    JukeBox,
    ParentCorner,
    RealmSelect,
    RealmViewTelescope,
    StarMap,
    StarMapBio,
    StarMapMarketing,
    Storybook
}
