// Stand-in for the page-curl book widget (BookPro, Paper; AutoFlip in AutoFlip.cs): the book keeps
// its papers and the current paper, shows the open spread (right page = Pages[CurrentPaper].Front,
// left page = Pages[CurrentPaper - 1].Back, every other page hidden), keeps its flipping limits and
// follows a scripted corner drag; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

[System.Serializable]
public class Paper
{
    public GameObject Front;
    public GameObject Back;
}

public class BookPro : MonoBehaviour
{
    public RectTransform LeftPageTransform;
    public RectTransform RightPageTransform;
    public List<Paper> Pages = new List<Paper>();
    public int StartFlippingPaper;
    public int EndFlippingPaper;
    public bool interactable = true;
    public UnityEvent OnFlip = new UnityEvent();

    // The time the released page takes to fall back (or over).
    public float PageReleaseTime = 0.3f;

    [System.NonSerialized] public bool tweening;
    [System.NonSerialized] public bool isDraggingPage;
    [System.NonSerialized] public bool isPageReleasing;

    [SerializeField] int currentPaper;

    // Where the dragged corner is, in the book's own space (the spine is x = 0).
    public Vector3 CornerPoint { get; private set; }

    public bool PageDragging => isDraggingPage;

    public int CurrentPaper
    {
        get => currentPaper;
        set
        {
            currentPaper = value;
            UpdatePages();
        }
    }

    void Start()
    {
        UpdatePages();
    }

    public bool IsFirstPage() => currentPaper <= StartFlippingPaper;

    public bool IsLastPage() => currentPaper >= EndFlippingPaper;

    public void UpdatePages()
    {
        for (int i = 0; i < Pages.Count; i++)
        {
            if (Pages[i].Front) Pages[i].Front.SetActive(i == currentPaper);
            if (Pages[i].Back) Pages[i].Back.SetActive(i == currentPaper - 1);
        }
    }

    // Lifts the right page's corner at the point: the page under it (the next paper's front) shows.
    public void DragRightPageToPoint(Vector3 point)
    {
        if (IsLastPage() || tweening || isDraggingPage) return;
        isDraggingPage = true;
        CornerPoint = point;
        if (currentPaper < Pages.Count && Pages[currentPaper].Back) Pages[currentPaper].Back.SetActive(true);
        if (currentPaper + 1 < Pages.Count && Pages[currentPaper + 1].Front) Pages[currentPaper + 1].Front.SetActive(true);
    }

    // Moves the lifted right-to-left corner to the point.
    public void UpdateBookRTLToPoint(Vector3 point)
    {
        if (isDraggingPage) CornerPoint = point;
    }

    // Lets the page go: past the spine it falls over (the next paper opens), else it falls back.
    public void OnMouseRelease()
    {
        if (!isDraggingPage) return;
        isDraggingPage = false;
        isPageReleasing = true;
        StartCoroutine(Release(CornerPoint.x < 0f));
    }

    IEnumerator Release(bool flip)
    {
        Vector3 from = CornerPoint;
        Vector3 to = new Vector3(flip ? -Mathf.Abs(from.x) : Mathf.Abs(from.x), from.y, from.z);
        for (float t = 0f; t < 1f && isPageReleasing; t += Time.deltaTime / PageReleaseTime)
        {
            CornerPoint = Vector3.Lerp(from, to, t);
            yield return null;
        }
        isPageReleasing = false;
        if (flip)
        {
            CurrentPaper = currentPaper + 1;
            OnFlip.Invoke();
        }
        else
        {
            UpdatePages();
        }
    }
}
