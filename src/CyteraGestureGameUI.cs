/*
 * Thin view that sets a status label's text and shows or hides a menu object, holding no other
 * state.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class CyteraGestureGameUI : MonoBehaviour
{
    [SerializeField] private GameObject _MenuUI;
    [SerializeField] private Text _StateText;

    public void SetStateText(string text)
    {
        _StateText.text = text;
    }

    public void EnableMenuUI(bool enable)
    {
        _MenuUI.SetActive(enable);
    }
}
