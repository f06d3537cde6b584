/*
 * Loads popup prefabs by name from Resources on demand, keeps one instance per name under this
 * object, and destroys the closed instances when asked.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CalletorPopUpHandler))]
public class GameSpecificPopUps : MonoBehaviour
{
    private Dictionary<string, GameObject> mLoadedPopUps = new Dictionary<string, GameObject>();
    
    public virtual GenericCalletorPopup LoadPopUp(string name)
    {
        // A cached name returns the existing instance, open or not, without reloading.
        if (mLoadedPopUps.ContainsKey(name))
        {
            return (mLoadedPopUps[name].GetComponent<GenericCalletorPopup>());
        }
        
        // Loads from the PopUps folder under Resources. The instance is parented here and reset to
        // unit scale with zero offsets, so its rect matches its anchors.
        var loadedObj = Instantiate(Resources.Load("PopUps/" + name, typeof(GameObject))) as GameObject;
        Debug.Log(loadedObj.name);
        loadedObj.transform.SetParent(this.transform);
        loadedObj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
        loadedObj.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        loadedObj.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        loadedObj.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);

        mLoadedPopUps.Add(name, loadedObj);
        return loadedObj.GetComponent<GenericCalletorPopup>();
    }


    public void ClearLoadedPopUps()
    {
        // Closed entries are gathered first because removing from mLoadedPopUps while enumerating
        // it would throw.
        var closedPopups = new Dictionary<string, GameObject>();
        foreach (var popUp in mLoadedPopUps)
        {
            if (popUp.Value.GetComponent<GenericCalletorPopup>().IsOpen == false)
                closedPopups.Add(popUp.Key, popUp.Value);

        }

        foreach (var popUp in closedPopups)
        {
            mLoadedPopUps.Remove(popUp.Key);
            Destroy(popUp.Value);
        }
        
        closedPopups.Clear();
    } 
}
