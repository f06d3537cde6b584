/*
 * Shows or hides views listed in the inspector by setting their GameObjects active. Lookup is a
 * linear Find by id, so if an id is listed twice only the first entry is used, and an id not
 * listed logs an error and changes nothing.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the interface views that contexts show over their scenes, each by its id.
/// </summary>
public class UserInterfaceManager : CalletorSingleton<UserInterfaceManager>
{
    public enum UIViewId
    {
        HubGallery,
        HubLibraryUi,
        HubDictionary,
        StarMapBio,
        StarMapMarketing
    }

    [System.Serializable]
    public class UIView
    {
        public UIViewId Id;
        public GameObject View;
    }

    [SerializeField] private List<UIView> _Views;

    public void ShowView(UIViewId viewId)
    {
        SetViewActive(viewId, true);
    }

    public void HideView(UIViewId viewId)
    {
        SetViewActive(viewId, false);
    }

    private void SetViewActive(UIViewId viewId, bool active)
    {
        UIView view = _Views.Find(v => v.Id == viewId);
        if (view == null)
        {
            DebugUtils.LogError("No view for {0}", viewId);
            return;
        }

        view.View.SetActive(active);
    }
}
