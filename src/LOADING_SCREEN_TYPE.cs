/// <summary>
/// Values number from 0 in order, so inserting a member shifts every stored number after it.
/// </summary>
public enum LOADING_SCREEN_TYPE
{
    DEFAULT, //waffle icon
    BELLE, //belle book icon
    FROZEN, //Frozen title card icon
    WRECKITRALPH //TITILE CARD
}
