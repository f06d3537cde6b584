/// <summary>
/// Keys of the remote config values the game reads.
/// </summary>
public static class CalletorAnalyticsRemoteConfigValues
{
    // Name of the ActivityID that can be played without buying its realm.
    public const string FreeMinigame = "free_minigame";
    // Name of the RealmID offered as a free trial.
    public const string FreeRealm = "free_realm";
    // Bounds of the Christmas promo, in Unix seconds.
    public const string ChristmasPromoStart = "christmas_promo_start";
    public const string ChristmasPromoEnd = "christmas_promo_end";
}
