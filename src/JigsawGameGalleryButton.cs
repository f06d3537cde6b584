/*
 * A gallery thumbnail button. When clicked, unless it shows the coming-soon labels, it disables
 * the shared back button, starts a quick loading transition and passes its picture's texture to
 * JigsawGameGalleryHandler to start a puzzle. The handler fills Picture, Path, RealmId and
 * BackButton after spawning it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// This class is intented to set the texture picture into the UI button list for galleries
public class JigsawGameGalleryButton : MonoBehaviour, IPointerClickHandler
{
    [SerializeField] private Text _ComingSoonDay = default;
    [SerializeField] private Text _ComingSoonSufix = default;
    [SerializeField] private Text _ComingSoonWeeklyDay = default;

    public RawImage Picture;
    public string Path;
    public RealmID RealmId;
    [HideInInspector]
    public Button BackButton;

    public void OnClick()
    {
        // An active day label marks a coming-soon placeholder, so the click does nothing.
        if (_ComingSoonDay.IsActive())
        {
            return;
        }

        BackButton.interactable = false;

        CalletorSingleton<LoadingScreen>.Get.QuickTransition();
        CalletorSingleton<JigsawGameGalleryHandler>.Get.OnClickGalleryButton(Picture.mainTexture);
    }

    public void SetUpComingSoonText(string date)
    {
        _ComingSoonDay.gameObject.SetActive(true);
        _ComingSoonSufix.gameObject.SetActive(true);
        _ComingSoonWeeklyDay.gameObject.SetActive(true);

        // The date must split on line breaks or slashes into at least three parts, or the indexing
        // below throws. For example, "24/th/Monday" gives day "24", suffix "th" and weekday
        // "Monday".
        string[] splittedText = date.Split(new string[] { "\r\n", "\n", "/" }, System.StringSplitOptions.None);

        _ComingSoonDay.text = splittedText[0];
        _ComingSoonSufix.text = splittedText[1];
        _ComingSoonWeeklyDay.text = splittedText[2];
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        GetComponent<ButtonSfx>().PlaySfx();
        OnClick();
    }
}
