using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An object to find in a hidden-object picture. Its button reports a tap to HiddenObjectController;
/// the controller fills in the clue it is matched with and the box around that clue.
/// </summary>
[RequireComponent(typeof(Button))]
public class HiddenObject : MonoBehaviour
{
    // Localization key of the object's name, shown as its word clue.
    public string TextTag;

    // The object's picture: shown as its picture clue, greyed once found.
    public Image FoundImage;

    [HideInInspector] public Text MatchingWordClue;
    [HideInInspector] public Image MatchingImageClue;
    [HideInInspector] public Image BoxImage;

    private Button mButton;

    private void Awake()
    {
        mButton = GetComponent<Button>();
        mButton.onClick.AddListener(OnClick);
    }

    public void SetButtonInteractability(bool isInteractable)
    {
        mButton.interactable = isInteractable;
    }

    private void OnClick()
    {
        HiddenObjectController.Get.OnClick(this);
    }
}
