/// <summary>
/// Realm identifiers; Hub is zero, so a default RealmID is Hub.
/// </summary>
public enum RealmID
{
    Hub,
    Belle,
    Cinderella,
    Frozen,
    WreckItRalph,
    Incredibles,
    Dumbo,
    ChristmasEvent
}
