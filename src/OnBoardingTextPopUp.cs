/*
 * Onboarding text popup; SetUpText takes a localization key, not the display text.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnBoardingTextPopUp : AnimatedCalletorPopup
{
    [SerializeField] private Text _Text;

    public void SetUpText(string text)
    {
        _Text.text = CalletorSingleton<LocalizationManager>.Get.RequestText(text);
    }
}
