/*
 * Holds the string names under which app usage is reported, as compile-time constants grouped by
 * activity, hub, realm, realm select, storybook, grown-up corner and winter event. The class has
 * no state and no methods. Some values are complete names. Many others begin with an underscore,
 * and a few also end with one, so on their own they read as pieces of a longer name. Because they
 * are const, each value is copied into the code that reads it at compile time, so changing one
 * means rebuilding every assembly that uses it.
 */
using UnityEngine;

/// <summary>
/// Static and made only of const strings, so it needs no instance or setup, and none of its values
/// can change at run time.
/// </summary>
public static class CalletorFireBaseEventIds
{
    /// <summary>
    /// Stands apart from the feature ids below: it is a complete name with no underscore prefix and
    /// no activity group.
    /// </summary>
    public const string MyTestEventId = "CustomTestEventId";

    //--------------------------------------------------------------------------
    //Feature Ids used to track critical features of the app.
    //--------------------------------------------------------------------------
    //General overall event def to track number of times user engages with key features.
    public const string ActivitiesTotal = "Activities_triggered_total";


    //Dot to dot game
    public const string DotToDotOpen = "_dotToDot_opened";
    /// <summary>
    /// The dot to dot values, including the opened id above, all begin with an underscore, so none
    /// of them is a complete name by itself.
    /// </summary>
    public const string DotToDotStarted = "_dotToDot_started";
    public const string DotToDotCompleted = "_dotToDot_completed";
    /// <summary>
    /// Three average ids follow: one overall, one per play count and one per session. These values
    /// only name them; no averaging happens in this class.
    /// </summary>
    public const string DotToDotTime = "_dotToDot_avg_time";
    public const string DotToDotPlays = "_dotToDot_avg_plays";
    public const string DotToDotTimeSession = "_dotToDot_avg_time_session";


    //Painting game
    public const string PaintingOpen = "_paintings_opened";
    /// <summary>
    /// Opened and started use "_paintings_" but the average ids use "_painting_", so the stem
    /// shared by all five values is "_painting".
    /// </summary>
    public const string PaintingStarted = "_paintings_started";
    public const string PaintingTime = "_painting_avg_time";
    /// <summary>
    /// PaintingPlays carries a "_session" suffix, unlike DotToDotPlays, so the two play ids differ
    /// in more than the game name.
    /// </summary>
    public const string PaintingPlays = "_painting_avg_plays_session";
    public const string PaintingTimeSession = "_painting_avg_time_session";


    //Jigsaw game
    public const string JigsawOpened = "_Jigsaw_opened";

    //Jigsaw four piece
    public const string JigsawFourPieceStarted = "_Jigsaw_fourPiece_started";
    /// <summary>
    /// Each piece count gets started, completed and average time ids built on one stem, here
    /// "_Jigsaw_fourPiece_".
    /// </summary>
    public const string JigsawFourPieceCompleted = "_Jigsaw_fourPiece_completed";
    public const string JigsawFourPieceAverageTime = "_Jigsaw_fourPiece_avg_time";


    /// <summary>
    /// The six piece set repeats the same three suffixes as the four piece set.
    /// </summary>
    public const string JigsawSixPieceStarted = "_Jigsaw_sixPiece_started";
    public const string JigsawSixPieceCompleted = "_Jigsaw_sixPiece_completed";
    public const string JigsawSixPieceAverageTime = "_Jigsaw_sixPiece_avg_time";


    public const string JigsawEightPieceStarted = "_Jigsaw_eightPiece_started";
    public const string JigsawEightPieceCompleted = "_Jigsaw_eightPiece_completed";
    public const string JigsawEightPieceAverageTime = "_Jigsaw_eightPiece_avg_time";

    public const string JigsawTwentyPieceStarted = "_Jigsaw_twentyPiece_started";
    /// <summary>
    /// This completed value ends in "_comp" rather than "_completed", so text built from the other
    /// jigsaw sets, such as "_Jigsaw_twentyPiece_completed", will not equal it.
    /// </summary>
    public const string JigsawTwentyPieceCompleted = "_Jigsaw_twentyPiece_comp";
    public const string JigsawTwentyPieceAverageTime = "_Jigsaw_twentyPiece_avg_time";

    //Jigsaw Overall
    public const string JigsawPlays = "_Jigsaw_avg_plays_session";
    /// <summary>
    /// The overall plays and session time ids sit beside the per-size ones, not in place of them,
    /// and their stem "_Jigsaw_avg_" has no piece count.
    /// </summary>
    public const string JigsawTimeSession = "_Jigsaw_avg_time_session";


    //Dress up game
    public const string DressUpOpened = "_DressUp_opened";
    /// <summary>
    /// Dress up has no started or completed ids; it counts opens, session time and saved images
    /// only.
    /// </summary>
    public const string DressUpAverageTimeSession = "_DressUp_avg_time_session";
    public const string DressUpImagesSaved = "_DressUp_images_saved";


    //Word search game 
    public const string WordSearchOpened = "_Wordsearch_opened";

    //Easy
    public const string WordSearchEasyStarted = "_Wordsearch_easy_started";
    /// <summary>
    /// Easy, medium and hard each repeat the started, completed and average time suffixes. The
    /// values spell "Wordsearch" with a lower-case s, while the constant names use WordSearch.
    /// </summary>
    public const string WordSearchEasyCompleted = "_Wordsearch_easy_completed";
    public const string WordSearchEasyAverageTime = "_Wordsearch_easy_avg_time";

    //Medium
    public const string WordSearchMediumStarted = "_Wordsearch_medium_started";
    public const string WordSearchMediumCompleted = "_Wordsearch_medium_completed";
    public const string WordSearchMediumAverageTime = "_Wordsearch_medium_avg_time";

    //hard
    public const string WordSearchHardStarted = "_Wordsearch_hard_started";
    /// <summary>
    /// Hard uses the same three suffixes as easy and medium.
    /// </summary>
    public const string WordSearchHardCompleted = "_Wordsearch_hard_completed";
    public const string WordSearchHardAverageTime = "_Wordsearch_hard_avg_time";

    //Music
    public const string MusicOpened = "_MusicActivity_opened";
    /// <summary>
    /// Music has only an opened id and an average time id, both under "_MusicActivity_".
    /// </summary>
    public const string MusicAverageTime = "_MusicActivity_avg_time";

    //Stickers 
    public const string StickerActivityOpened = "_StickersActivity_opened";
    /// <summary>
    /// Opened and average time use "_StickersActivity_", while zoom and saved use "_Stickers_", so
    /// the sticker values share only "_Stickers" as a common start.
    /// </summary>
    public const string StickerAverageTime = "_StickersActivity_avg_time";
    /// <summary>
    /// The constant name starts with Belle, but the value has no realm marker and sits with the
    /// other sticker ids.
    /// </summary>
    public const string BelleStickerZoomTotal = "_Stickers_zoom_total";
    public const string StickerActivitySaved = "_Stickers_images_saved";

    //Hidden objects
    public const string HiddenObjectOpened = "_HiddenObj_opened";
    //Hidden Objects pictures 
    public const string HiddenObjectPicturesStarted = "_HiddenObj_pictures_started";
    /// <summary>
    /// Pictures completed is shortened to "_comp", like the twenty piece jigsaw, while the words
    /// set below spells out "_completed".
    /// </summary>
    public const string HiddenObjectPicturesCompleted = "_HiddenObj_pictures_comp";
    public const string HiddenObjectPicturesAverageTime = "_HiddenObj_pictures_avg_time";

    //Hidden objects words
    public const string HiddenObjectWordsStarted = "_HiddenObj_words_started";
    public const string HiddenObjectWordsCompleted = "_HiddenObj_words_completed";
    public const string HiddenObjectWordsAverageTime = "_HiddenObj_words_avg_time";

    //Gesture
    public const string GestureActivityOpened = "_Gesture_opened";
    /// <summary>
    /// Gesture adds a plays id to opened, started and completed. Its time constant is named
    /// AvTimeSession, but its value "_Gesture_avg_time" has no session suffix.
    /// </summary>
    public const string GestureStarted = "_Gesture_started";
    public const string GestureCompleted = "_Gesture_completed";
    public const string GesturePlays = "_Gesture_avg_plays";
    public const string GestureAvTimeSession = "_Gesture_avg_time";

    //--------------------------------------------------------------------------
    //HUB
    public const string HubTotalReturns = "Hub_total_returns";
    /// <summary>
    /// Hub values are complete names with no leading underscore, unlike the activity ids above.
    /// They mix counts ending in "_total" with one time id.
    /// </summary>
    public const string HubBlocksTotal = "Hub_alphabetBlocks_total";
    public const string HubGramophoneTotal = "Hub_gramophone_total";
    public const string HubTVTotal = "Hub_television_total";
    public const string HubTVTime = "Hub_television_time";
    public const string HubBroomTotal = "Hub_broom_total";
    public const string HubWheelTotal = "Hub_wheel_total";
    public const string HubFirstInteraction = "Hub_firstInteraction";

    //Realms
    #region BELLE AND THE BEAST
    //--------------------------------------------------------------------------
    //Belle & The Beast

    /// <summary>
    /// IMPORTANT : Postfix with _appversionFirstInstalled
    /// </summary>
    public const string RealmSessions = "_Realm_started";

    /// <summary>
    /// IMPORTANT : Postfix with _appversionFirstInstalled
    /// </summary>
    public const string RealmTimePerSession = "_avg_time_session";

    /// <summary>
    /// IMPORTANT : Postfix with _appversionFirstInstalled
    /// </summary>
    public const string RealmFirstInteraction = "_Realm_firstActivity";


    /// <summary>
    /// IMPORTANT : Postfix with _appversionFirstInstalled
    /// </summary>
    public const string RealmActivitiesPerSession = "_Realm_activities_session";


    /// <summary>
    /// The Belle realm values are complete names with a "BatB_" prefix, in contrast to the generic
    /// realm values above, which begin with an underscore.
    /// </summary>
    public const string BelleCostumeChanged = "BatB_Realm_costumeChange_total";
    public const string BelleBeastInteractions = "BatB_Realm_Beast_interactions";
    public const string BelleGastonInteractions = "BatB_Realm_Gaston_interactions";
    public const string BelleLumiereInteractions = "BatB_Realm_Lumiere_interactions";
    /// <summary>
    /// The Cogsworth value ends in a singular "_interaction" while its neighbours end in
    /// "_interactions", so text built from the others will not equal it.
    /// </summary>
    public const string BelleCogsworthInteractions = "BatB_Realm_Cogsworth_interaction";
    public const string BelleMrsPottsInteractions = "BatB_Realm_MrsPotts_interactions";
    public const string BelleChipInteractions = "BatB_Realm_Chip_interactions";
    /// <summary>
    /// The value shortens the character to "CBouche", while the constant name spells it out.
    /// </summary>
    public const string BelleChefBoucheInteractions = "BatB_Realm_CBouche_interactions";
    /// <summary>
    /// Trial start and the two pop-up choices, unlock and later, close the Belle set. The Frozen
    /// set below repeats the same three ids with a "Frozen_" prefix.
    /// </summary>
    public const string BelleTrialStarted = "BatB_RealmTrials_started";
    public const string BelleUnlockFromPopUp = "BatB_TrialPopup_unlock";
    public const string BelleMaybeLaterPopUp = "BatB_TrialPopup_later";
    #endregion
    /// <summary>
    /// Sits between the two realm regions and begins with an underscore, so, like the generic realm
    /// ids, it names no realm by itself.
    /// </summary>
    public const string CharacterChanged = "_Realm_CharChange_total";

    #region FROZEN
    //--------------------------------------------------------------------------
    //Frozen

    public const string FrozenOlafInteractions = "Frozen_Realm_Olaf_interactions";
    public const string FrozenSvenInteractions = "Frozen_Realm_Sven_interactions";
    /// <summary>
    /// The Kristoff and GrandPabby values end in "_interact" instead of "_interactions", so the
    /// Frozen interaction values do not share one suffix.
    /// </summary>
    public const string FrozenKristoffInteractions = "Frozen_Realm_Kristoff_interact";
    public const string FrozenOakenInteractions = "Frozen_Realm_Oaken_interactions";
    public const string FrozenHansInteractions = "Frozen_Realm_Hans_interactions";
    public const string FrozenGrandPaddyInteractions = "Frozen_Realm_GrandPabby_interact";
    public const string FrozenCliffInteractions = "Frozen_Realm_Cliff_interactions";
    public const string FrozenBuldaInteractions = "Frozen_Realm_Bulda_interactions";
    public const string FrozenTrialStarted = "Frozen_RealmTrials_started";
    public const string FrozenUnlockFromPopUp = "Frozen_TrialPopup_unlock";
    public const string FrozenMaybeLaterPopUp = "Frozen_TrialPopup_later";

    #endregion
    #region REALM SELECT
    //--------------------------------------------------------------------------
    //Realm Select
    public const string RealmSelectOpened = "RealmSelect_opened_total";
    /// <summary>
    /// Realm select values are complete names. The hub button count is kept next to the overall
    /// opened total, not in place of it.
    /// </summary>
    public const string RealmSelectOpenedFromHubButton = "RealmSelect_opened_fromHubButton";
    public const string RealmSelectTimeTotal = "RealmSelect_time";
    #endregion
    #region STORYBOOK

    //--------------------------------------------------------------------------
    //Story book
    public const string StorybookOpened = "Storybook_opened_total";

    //Comming soon 
    public const string FrozenComingSoon = "Storybook_Frozen_comingSoon";
    /// <summary>
    /// The coming soon values differ in ending: "_comingSoon" for Frozen and "_coming" for the
    /// other two. Those two values also carry a sequel number that the constant names lack.
    /// </summary>
    public const string IncrediblesComingSoon = "Storybook_Incredibles2_coming";
    public const string WreckItRalphComingSoon = "Storybook_WreckItRalph2_coming";

    /// <summary>
    /// The constant name is generic, but the value has a "BatB_" prefix, which ties it to the Belle
    /// realm.
    /// </summary>
    public const string RealmPurchaseAttempt = "BatB_Realm_purchaseAttempt";
    /// <summary>
    /// Has no leading underscore but a trailing one, so it reads as a prefix. For example,
    /// appending "Frozen" would give "Realm_purchaseSuccess_Frozen".
    /// </summary>
    public const string RealmPurchaseSuccess = "Realm_purchaseSuccess_";
    /// <summary>
    /// A complete name with the BatB prefix, while the realm select variant below is an underscore
    /// fragment.
    /// </summary>
    public const string StorybookOpenedFromRealmTotal = "BatB_Storybook_opened_inRealm";
    public const string StorybookOpenedFromRealmSelect = "_Storybook_opened_inBook";
    /// <summary>
    /// A complete name, unlike the time and chapter values after it, which begin with an
    /// underscore.
    /// </summary>
    public const string StorybookPagesUnlockedAtEndOfSession = "Storybook_pgsUnlocked_sess";
    public const string StorybookTimeSpentTotal = "_Storybook_timeSpent_total";
    public const string SotyrbookChapterSelectTotal = "_Storybook_chapterSelect_tot";
    /// <summary>
    /// Underscores at both ends make this read as a middle piece. For example, adding "3" gives
    /// "_Storybook_comp_chapter_3".
    /// </summary>
    public const string SotyrbookChapterCompleted = "_Storybook_comp_chapter_";
    #endregion
    #region GROWNUP CORNER
    //-------------------------------------------------------------------------
    //Grown ups 
    public const string GrownUpCornerAttempts = "GUC_attempts";
    /// <summary>
    /// Grown-up corner values are all complete names under "GUC_". Attempts and opened are kept as
    /// separate counts.
    /// </summary>
    public const string GrownUpCornerOpened = "GUC_opened";
    public const string GrownUpCornerMoreInfoTotal = "GUC_moreInfo_total";
    public const string GrownUpCornerRatedTotal = "GUC_rated_total";
    public const string GrownUpCornerEmailTotal = "GUC_email_total";
    /// <summary>
    /// The overall game length count is "GUC_gameLength_total", while the four length choices below
    /// use "GUC_Length_" without "game".
    /// </summary>
    public const string GrownUpCornerGameLengthTotal = "GUC_gameLength_total";
    public const string GrownUpCornerGameLength10Mins = "GUC_Length_10mins_total";
    public const string GrownUpCornerGameLength20Mins = "GUC_Length_20mins_total";
    public const string GrownUpCornerGameLength30Mins = "GUC_Length_30mins_total";
    public const string GrownUpCornerGameLengthUnlimitedTotal = "GUC_Length_unlimited_total";
    public const string GrownUpCornerGamePermissionsTotal = "GUC_permissions_total";
    public const string GrownUpsCornerCreditsTotal = "GUC_Credits_total";
    /// <summary>
    /// Each social link has its own value with a lower-case "calletor". GrownUpsSocialMedia below
    /// holds "GUC_Calletor" with a capital C, so adding "Facebook_total" to it gives
    /// "GUC_CalletorFacebook_total", which does not equal this value.
    /// </summary>
    public const string GrownUpsCornerCalletorFacebookTotal = "GUC_calletorFacebook_total";
    public const string GrownUpsCornerCalletorTwitterTotal = "GUC_calletorTwitter_total";
    public const string GrownUpsCornerCalletorYoutubeTotal = "GUC_calletorYoutube_total";
    public const string GrownUpsCornerCalletorInstagramTotal = "GUC_calletorInstagram_total";
    /// <summary>
    /// Puts "total" in the middle, unlike the "_total" endings of the counts above.
    /// </summary>
    public const string GrownUpsTimeTotal = "GUC_totalTime";
    public const string GrownUpsSocialMedia = "GUC_Calletor";

    #endregion

    //--------------------------------------------------------------------------
    // Winter event 
    public const string WelcomePopUpShow = "WinterEv_WelcomePopups";
    /// <summary>
    /// Winter event values are complete names under "WinterEv_", covering the welcome pop-ups and
    /// the claimed gift.
    /// </summary>
    public const string ClaimedGift = "WinterEv_ClaimedGift";

}
