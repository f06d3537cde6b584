/// <summary>
/// Reports the parents' corner events: attempts at the pin pad, openings, time per session and
/// running totals of what is used inside.
/// </summary>
public class ParentsCornerEventsManager : AnalyticsEventsBase
{
    /// <summary>
    /// The links AnalyticsSocialMedia can report; each maps to its own total event.
    /// </summary>
    public enum SocialMedia
    {
        Twitter, Facebook, YouTube, Instagram
    }

    public void AnalyticsParentsCornerPinpad()
    {
        // Like most methods here, it passes one fixed event id to LogTotal from
        // AnalyticsEventsBase; only the two switch methods choose the id from their argument.
        LogTotal(CalletorFireBaseEventIds.GrownUpCornerAttempts);
    }

    public void AnalyticsParentsCornerOpened()
    {
        LogTotal(CalletorFireBaseEventIds.GrownUpCornerOpened);
    }

    public void SetStartTime()
    {
        // Starts the GrownUpsTimeTotal timer that AnalyticsParentsCornerTimePerSession logs, so it
        // has to be called before that method.
        StartTimer(CalletorFireBaseEventIds.GrownUpsTimeTotal);
    }

    public void AnalyticsParentsCornerTimePerSession()
    {
        // Both arguments are GrownUpsTimeTotal, the id SetStartTime gave its timer.
        LogTimer(CalletorFireBaseEventIds.GrownUpsTimeTotal, CalletorFireBaseEventIds.GrownUpsTimeTotal);
    }

    /// <summary>
    /// Counts the game length in force; NotSet reports nothing.
    /// </summary>
    public void AnalyticsParentsCornerGameGameLength(ParentsCornerSettings.GameLengthPreset gameLength)
    {
        switch (gameLength)
        {
            case ParentsCornerSettings.GameLengthPreset.Short:
                LogTotal(CalletorFireBaseEventIds.GrownUpCornerGameLength10Mins);
                break;
            case ParentsCornerSettings.GameLengthPreset.Normal:
                LogTotal(CalletorFireBaseEventIds.GrownUpCornerGameLength20Mins);
                break;
            case ParentsCornerSettings.GameLengthPreset.Long:
                LogTotal(CalletorFireBaseEventIds.GrownUpCornerGameLength30Mins);
                break;
            case ParentsCornerSettings.GameLengthPreset.UnlimitedTime:
                LogTotal(CalletorFireBaseEventIds.GrownUpCornerGameLengthUnlimitedTotal);
                break;
            default:
                break;
        }
    }

    public void AnalyticsParentsCornerCreditsOpened()
    {
        LogTotal(CalletorFireBaseEventIds.GrownUpsCornerCreditsTotal);
    }

    public void AnalyticsParentsCornerEmailsSuccesfull()
    {
        LogTotal(CalletorFireBaseEventIds.GrownUpCornerEmailTotal);
    }

    public void AnalyticsParentsCornerGameLengthInteractions()
    {
        // A separate total from the per-preset ones in AnalyticsParentsCornerGameGameLength;
        // calling one never reports the other.
        LogTotal(CalletorFireBaseEventIds.GrownUpCornerGameLengthTotal);
    }

    public void AnalyticsParentsCornerMoreInfoOpened()
    {
        LogTotal(CalletorFireBaseEventIds.GrownUpCornerMoreInfoTotal);
    }

    public void AnalyticsParentsCornerRatedButtonsTapped()
    {
        LogTotal(CalletorFireBaseEventIds.GrownUpCornerRatedTotal);
    }

    public void AnalyticsParentsCornerPermissionChanged()
    {
        LogTotal(CalletorFireBaseEventIds.GrownUpCornerGamePermissionsTotal);
    }

    public void AnalyticsSocialMedia(SocialMedia socialMedia)
    {
        // With no default branch, a value outside the four matches no case and reports nothing, as
        // NotSet does in the game-length switch.
        switch (socialMedia)
        {
            case SocialMedia.Twitter:
                LogTotal(CalletorFireBaseEventIds.GrownUpsCornerCalletorTwitterTotal);
                break;
            case SocialMedia.Facebook:
                LogTotal(CalletorFireBaseEventIds.GrownUpsCornerCalletorFacebookTotal);
                break;
            case SocialMedia.YouTube:
                LogTotal(CalletorFireBaseEventIds.GrownUpsCornerCalletorYoutubeTotal);
                break;
            case SocialMedia.Instagram:
                LogTotal(CalletorFireBaseEventIds.GrownUpsCornerCalletorInstagramTotal);
                break;
        }
    }
}
