using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The storybook's bookmark: a tap on its button opens the bookmark's panel and the next tap (or
/// Close) shuts it. While it is open the book neither turns nor zooms.
/// </summary>
public class StoryBookBookmarkButton : MonoBehaviour
{
    public enum BookmarkState
    {
        Closed,
        Open
    }

    [SerializeField] private Button _Button;
    [SerializeField] private GameObject _Panel;

    public BookmarkState State { get; private set; }

    public Button Button => _Button;

    private void Start()
    {
        _Button.onClick.AddListener(OnClick);
        _Panel.SetActive(false);
    }

    private void OnClick()
    {
        if (State == BookmarkState.Closed)
        {
            State = BookmarkState.Open;
            _Panel.SetActive(true);
        }
        else
        {
            Close();
        }
    }

    public void Close()
    {
        State = BookmarkState.Closed;
        _Panel.SetActive(false);
    }
}
