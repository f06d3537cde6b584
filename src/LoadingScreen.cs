using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The screen over the game while a scene loads. Its icons follow LOADING_SCREEN_TYPE's order.
/// </summary>
public class LoadingScreen : CalletorSingleton<LoadingScreen>
{
    [SerializeField] private GameObject _Screen;
    [SerializeField] private List<GameObject> _Icons;
    [SerializeField] private float _QuickTransitionTime = 0.5f;

    public bool IsLoading { get; private set; }

    /// <summary>
    /// Shows or hides the screen; the icon of the given type shows with it when showIcon is set.
    /// </summary>
    public void Show(bool show, bool showIcon, LOADING_SCREEN_TYPE type)
    {
        IsLoading = show;
        _Screen.SetActive(show);

        for (int i = 0; i < _Icons.Count; i++)
        {
            _Icons[i].SetActive(show && showIcon && i == (int)type);
        }
    }

    /// <summary>
    /// Covers a change made within one scene: the screen is up for a moment, without an icon.
    /// </summary>
    public void QuickTransition()
    {
        StartCoroutine(QuickTransitionRoutine());
    }

    private IEnumerator QuickTransitionRoutine()
    {
        Show(true, false, LOADING_SCREEN_TYPE.DEFAULT);
        yield return new WaitForSeconds(_QuickTransitionTime);
        Show(false, false, LOADING_SCREEN_TYPE.DEFAULT);
    }
}
