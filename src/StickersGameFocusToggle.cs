/*
 * Shows a sticker's remove button and glow only while its draggable component reports the sticker
 * as selected, checking again every frame.
 */
using UnityEngine;

public class StickersGameFocusToggle : MonoBehaviour
{
    [SerializeField] private GameObject mRemoveButton;
    [SerializeField] private GameObject _ScaleInButton;
    [SerializeField] private GameObject _ScaleOutButton;
    [SerializeField] private GameObject mGlow;
    private StickersGameDraggable mDraggable;

    private void Start()
    {
        mDraggable = gameObject.GetComponent<StickersGameDraggable>();
        if (mDraggable == null)
        {
            DebugUtils.LogError("Cannot find Draggable component for " + gameObject.name);
            // Deactivating the object stops Update from running, so Update never reads the missing
            // draggable.
            gameObject.SetActive(false);
        }
    }
    
    private void Update()
    {
        mRemoveButton.SetActive(mDraggable.IsSlected());
        mGlow.SetActive(mDraggable.IsSlected());
    }
}
