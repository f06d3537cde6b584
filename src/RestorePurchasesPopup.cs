/*
 * Popup reporting the result of a purchase restore: UpdateText maps each result state to a
 * localized message, and Close hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class RestorePurchasesPopup : AnimatedCalletorPopup
{
    [SerializeField] private Text _Text;

    /// <summary>
    /// Result states passed to UpdateText; None gets no message of its own.
    /// </summary>
    public enum eRestorePurchaseState
    {
        None,
        NothingToRestore,
        Success,
        Fail
    }

    /// <summary>
    /// None, and any value outside the enum, leave the current text unchanged; each of the other
    /// states replaces it with its own localized string.
    /// </summary>
    public void UpdateText(eRestorePurchaseState state)
    {
        switch (state)
        {
            case eRestorePurchaseState.None:
                break;
            case eRestorePurchaseState.NothingToRestore:
                _Text.text = LocalizationManager.Get.RequestText("PC_RestorePurchases_NothingToRestore");
                break;
            case eRestorePurchaseState.Success:
                _Text.text = LocalizationManager.Get.RequestText("PC_RestorePurchases_Success");
                break;
            case eRestorePurchaseState.Fail:
                _Text.text = LocalizationManager.Get.RequestText("PC_RestorePurchases_Fail");
                break;
            default:
                break;
        }
    }

    public void Close()
    {
        Hide();
    }
}
