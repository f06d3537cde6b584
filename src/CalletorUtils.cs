/// <summary>
/// A scene object that runs coroutines for classes that are not MonoBehaviours (WebMethod).
/// </summary>
public class CalletorUtils : CalletorSingleton<CalletorUtils>
{
}
