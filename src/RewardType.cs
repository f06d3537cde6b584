/// <summary>
/// Stores the available types of rewards which can be unlocked each time.
/// </summary>
public enum RewardType
{
    /// <summary>
    /// Null is an ordinary member with value 3; an unset field defaults to Jigsaw.
    /// </summary>
    Jigsaw,
    Picture,
    Object,
    Null
}
