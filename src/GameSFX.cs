/// <summary>
/// Keys of the sound effects a title's audio handler registers, and the ground types footsteps
/// are played for.
/// </summary>
public static class GameSFX
{
    public enum SFX
    {
        GENERIC_BUTTON_PRESS,
        BUTTON_CLICK_HIGH,
        BUTTON_CLICK_LOW,
        SPARKLE_1,
        SPARKLE_2,
        SPARKLE_3,
        COLOUR_IN_1,
        COLOUR_IN_2,
        COLOUR_IN_3,
        FIND_OBJECT,
        FIND_WORD_6_LETTERS_OR_LESS,
        FIND_WORD_7_LETTERS_OR_MORE,
        SELECT_COLOUR,
        CAMERA,
        WORDSEARCH_TILE,
        STICKER_RELEASE_MOUSE,
        BUBBLE_BUTTON,
        BUTTON_SHORT,
        PAGETURN,
        PAGETURN_2,
        RESET,
        POP_HIGH,
        POP_LOW,
        CLICK,
        MISTAKE,
        CONGRATULATIONS,
        REWARD_POPUP,
        PUFF_OF_SMOKE
    }

    public enum Footstep
    {
        Castle,
        Snow
    }
}
