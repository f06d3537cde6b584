/// <summary>
/// Languages numbered upward from English at zero, so American is eight.
/// </summary>
public enum eLanguage
{
	English =  0,
	French,
	Italian,
	German,
	Spanish,
	Portuguese,
	Russian,
	Chinese,
	American
};
