/*
 * Singleton that owns the popup container. On Awake it deactivates every direct child and caches
 * the GameSpecificPopUps component, and it later forwards popup clearing to that component.
 */
using UnityEngine;

public class CalletorPopUpHandler : CalletorSingleton<CalletorPopUpHandler>
{
    //Cache
    private GameSpecificPopUps mGameSpecificPopUps;
    
    public T GetTitleSpecificPopUps<T>()
    {
        try
        {
            // ChangeType returns the cached component as T when it already is a T; any other type
            // ends in the logged error and default(T).
            return (T) System.Convert.ChangeType(mGameSpecificPopUps, typeof(T));
        }
        catch (System.InvalidCastException e)
        {
            Debug.LogError("InvalidCastException - GetTitleSpecificPopUps() \n " + e);
            return default(T);
        }
    }
    protected void Awake()
    {
        base.Awake();

        HideAllPopups();
        
        mGameSpecificPopUps = GetComponent<GameSpecificPopUps>();
    }
    
    public void HideAllPopups()
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(false);
        }
    }

    public void ClearLoadedPopUps()
    {
        mGameSpecificPopUps.ClearLoadedPopUps();
    }    
}
