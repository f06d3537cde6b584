/*
 * Settings that ParentsSettingHandler saves to and loads from XML, plus the game length presets
 * and their durations.
 */
using System;

public class ParentsCornerSettings
{
    public enum GameLengthPreset
    {
        NotSet = -1,
        Short,
        Normal,
        Long,
        UnlimitedTime,
        Total
    }

    /// <summary>
    /// Indexed by the GameLengthPreset value and read as seconds by IsGameTimeUp. Short is 600
    /// seconds, and -1 means no limit.
    /// </summary>
    public static readonly float[] GameLengthMins =
    {
        10 * 60, // Short
        20 * 60, // Normal
        30 * 60, // Long
        -1       // Unlimited
    };

    public int[] PINNumbers = new int[] { -1, -1, -1, -1 };
    public GameLengthPreset GameLength = GameLengthPreset.UnlimitedTime;
    public const float DAYS_TO_RESET_AGE_VERIFICATION_LOCK_TIMER = 1.01f;
    /// <summary>
    /// Defaults to 1.01 days before the settings were created.
    /// </summary>
    public DateTime LastSessionAt = DateTime.Now.AddDays(-DAYS_TO_RESET_AGE_VERIFICATION_LOCK_TIMER);
    public string EmailAddress;
    public bool PinLocked;
    public bool AllowNotifications;
}
