/// <summary>
/// Connection state; INTERNET_UNKNOWN is zero, so an unset status reads as unknown.
/// </summary>
public enum eInternetStatus
{
	INTERNET_UNKNOWN,
	INTERNET_DOWN,
	INTERNET_UP
}
