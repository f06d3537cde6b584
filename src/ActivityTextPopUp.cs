/*
 * Shows a localized intro text for the current activity by sliding a background panel down into
 * place. It slides the panel back up and hides the popup once the player has pressed and a minimum
 * time has passed. Update drives the timer and the dismiss flag, Show picks the localization key,
 * and both slides share the TextAnim coroutine.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class ActivityTextPopUp : GenericCalletorPopup
{
    [SerializeField] private Text   _Text;
    [SerializeField] private float  _MinimumPopupTime = 5.0f;
    [SerializeField] private float  _TextAnchoredPositionY = 284.0f;
    [SerializeField] private float  _AnimTime = 0.5f;
    [SerializeField] private RectTransform BackgroundTransform;

    private const string cLocPrefix = "Activity_Intro_";

    private bool    mPopUpDismissed;
    private float   mTimer;

    private void Update()
    {
        // Holding or tapping the primary button counts as dismissal at any time, even before the
        // minimum time. The flag stays set, so after that hiding waits only on the timer.
        if(Input.GetMouseButton(0))
        {
            mPopUpDismissed = true;
        }

        // The timer pauses while a loading screen is up, so the minimum time counts only time the
        // popup can be seen.
        if (LoadingScreen.Get.IsLoading == false)
        {
            mTimer += Time.deltaTime;
        }

        // The count starts again once hiding starts, so later frames start no other hide
        // animation before the popup is hidden.
        if (mTimer > _MinimumPopupTime && mPopUpDismissed)
        {
            HideText();
            mTimer = 0.0f;
        }
    }

    [ContextMenu("Show")]
    public override void Show()
    {
        base.Show();

        if (ActivityManager.Get)
        {
            if (ActivityManager.Get.CurrentMiniGame == ActivityID.DressingUpGame)
            {
                // The dressing-up game has one text per realm, so its key also carries the current
                // realm name after an underscore.
                Initialise(cLocPrefix + ActivityManager.Get.CurrentMiniGame.ToString() + "_" + CalletorSingleton<RealmManager>.Get.CurrentRealm.ToString());
            }
            else
            {
                Initialise(cLocPrefix + ActivityManager.Get.CurrentMiniGame.ToString());
            }
        }
        else
        {
            // With no activity manager, this literal message goes to the localization lookup as a
            // key.
            Initialise("ActivityManager.Get = null");
        }
        ShowText();
    }

    public void Initialise(string text)
    {
        _Text.text = LocalizationManager.Get.RequestText(text);
    }

    private void HideText()
    {
        StartCoroutine(TextAnim(true));
    }

    private void ShowText()
    {
        StartCoroutine(TextAnim(false));
    }

    private IEnumerator TextAnim(bool reverse)
    {
        // Hiding slides from the rest height to 200 units above it, and showing runs the same path
        // the other way. With the default 284, showing moves from 484 down to 284.
        float startPos = reverse ? _TextAnchoredPositionY : _TextAnchoredPositionY + 200.0f;
        float endPos = reverse ? _TextAnchoredPositionY + 200.0f : _TextAnchoredPositionY;
        float timer = 0.0f;

        while (timer < _AnimTime)
        {
            float yPos = Mathf.Lerp(startPos, endPos, timer/_AnimTime);
            BackgroundTransform.anchoredPosition = new Vector2(0.0f, yPos);
            timer += Time.deltaTime;
            yield return null;
        }

        // The loop can stop just short of the end point, so showing snaps to the exact rest
        // height; hiding instead closes the popup when the slide ends.
        if (reverse)
        {
            Hide();
        }
        else
        {
            BackgroundTransform.anchoredPosition = new Vector2(0.0f, _TextAnchoredPositionY);
        }
    }
}
