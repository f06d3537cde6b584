/*
 * Fills a two-page book with story data and runs a camera zoom animation. Start records the
 * camera's default pose, then loads the global managers scene additively if it is not already
 * open, and then fills the first spread. SetUpPages and SetUpStoryBook refill the same two page
 * objects, Pages[0].Back as the left page and Pages[1].Front as the right page. ZoomInCamera sets
 * a target and a direction, Update eases toward the target each frame, and ResetCamera reverses
 * the direction.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StoryBookSceneEditor : CalletorSingleton<StoryBookSceneEditor>
{
    [SerializeField] BookPro _Book;
    [SerializeField] StoryBookData _StoryBookData;
    [SerializeField] Sprite _EmptyPageImage;

    [SerializeField] GameObject _TextPrefab;
    [SerializeField] GameObject _RightPageImagePrefab;
    [SerializeField] GameObject _LeftPageImagePrefab;

    [Space(10), Header("Zoom Anim")]
    [SerializeField] Camera _Camera;
    [SerializeField] AnimationCurve _CameraEaseCurve;
    Vector3 mCameraDefaultPosition;
    float mCameraDefaultFOV;

    Vector3 mCameraTargetPosition;
    float mCameraTargetFOV;
    float mCameraZoomProgress;
    /// <summary>
    /// Set to 1 while zooming in and -1 while zooming out. It starts at 0, so progress stays at 0
    /// until the first ZoomInCamera call.
    /// </summary>
    int mCameraZoomModifier;
    [SerializeField] float _CameraZoomSpeed = 1;
    [SerializeField] float _CameraZoomFOV = 45;

    void Start()
    {
        mCameraDefaultPosition = _Camera.transform.position;
        mCameraDefaultFOV = _Camera.fieldOfView;

        if (!SceneManager.GetSceneByName("05_GlobalManagers").isLoaded)
        {
            StartCoroutine(DelayedInitialise());
        }
        else
        {
            InitialiseBook();
        }
    }

    void Update()
    {
        // Progress is clamped to 0–1, and position and FOV share one eased value. For example,
        // with speed 1 at 60 fps, each frame adds 1/60, so a full zoom takes about one second.
        mCameraZoomProgress = Mathf.Clamp01(mCameraZoomProgress + Time.deltaTime * mCameraZoomModifier * _CameraZoomSpeed);

        _Camera.transform.position = Vector3.Lerp(mCameraDefaultPosition, mCameraTargetPosition, _CameraEaseCurve.Evaluate(mCameraZoomProgress));
        _Camera.fieldOfView = Mathf.Lerp(mCameraDefaultFOV, mCameraTargetFOV, _CameraEaseCurve.Evaluate(mCameraZoomProgress));
    }

    System.Collections.IEnumerator DelayedInitialise()
    {
        // InitialiseBook runs only after the additive load finishes, so page text is requested
        // once that scene is present.
        yield return SceneManager.LoadSceneAsync("05_GlobalManagers", LoadSceneMode.Additive);
        InitialiseBook();
    }
    public void InitialiseBook()
    {
        // With no data assigned, the pages keep their current content.
        if (_StoryBookData == null) return;

        SetUpPageWithData(_Book.Pages[1].Front, _StoryBookData.Pages[1]);
        SetUpPageWithData(_Book.Pages[0].Back, _StoryBookData.Pages[0], true);
    }

    public void SetUpPages(int currentPageIndex)
    {
        if (_StoryBookData == null) return;

        // Integer division maps a book page index to a spread. For example, 5 gives (5-1)/2 = 2,
        // which selects data pages 5 (right) and 4 (left), while 0, 1 and 2 all select pages 1 and
        // 0.
        int pageIndex = (currentPageIndex - 1) / 2;

        SetUpPageWithData(_Book.Pages[1].Front, _StoryBookData.Pages[pageIndex * 2 + 1]);
        SetUpPageWithData(_Book.Pages[0].Back, _StoryBookData.Pages[pageIndex * 2], true);
    }

    public void SetUpStoryBook(StoryBookData data)
    {
        _StoryBookData = data;
        InitialiseBook();
    }

    public void ZoomInCamera(Vector3 position)
    {
        // The camera keeps its current depth, so only x, y and FOV change.
        mCameraTargetPosition = new Vector3(position.x, position.y, _Camera.transform.position.z);
        mCameraTargetFOV = _CameraZoomFOV;
        mCameraZoomModifier = 1;
    }

    public void ResetCamera()
    {
        // The target is kept, so the camera eases back along the same path to its default pose.
        mCameraZoomModifier = -1;
    }

    void SetUpPageWithData(GameObject page, StoryBookPageData pageData, bool isLeftPage = false)
    {
        foreach (Transform child in page.transform)
        {
            //Avoid destroying shadow, which is a separate child that arrives before this spawn logic gets triggered
            if (!child.name.Contains("Shadow"))
            {
                // Unity delays Destroy until the end of the frame, so removing children inside
                // this loop does not disturb the iteration.
                Destroy(child.gameObject);
            }
        }

        if (isLeftPage)
        {
            GameObject leftPageImageObj = Instantiate(_LeftPageImagePrefab, page.transform);
            leftPageImageObj.name = pageData.BackgroundImage.name + "_Left";
            leftPageImageObj.GetComponent<Image>().sprite = pageData.BackgroundImage;
            // As the first sibling, the background draws behind the text and any shadow.
            leftPageImageObj.transform.SetSiblingIndex(0);
        }
        else
        {
            GameObject rightPageImageObj = Instantiate(_RightPageImagePrefab, page.transform);
            rightPageImageObj.name = pageData.BackgroundImage.name + "_Right";
            rightPageImageObj.GetComponent<Image>().sprite = pageData.BackgroundImage;
            rightPageImageObj.transform.SetSiblingIndex(0);
        }

        foreach (StoryBookTextData textData in pageData.TextBoxes)
        {
            SetUpText(textData, page);
        }
    }

    void SetUpText(StoryBookTextData textData, GameObject page)
    {
        string text;

        // Unity's object-to-bool conversion is false when no manager exists. In that case the text
        // shows the tag, which makes the gap visible.
        if (LocalizationManager.Get)
        {
            text = LocalizationManager.Get.RequestText(textData.TextTag);
        }
        else
        {
            text = "LocalizationManager is null - " + textData.TextTag;
        }

        GameObject textObj = Instantiate(_TextPrefab, page.transform);
        // Each anchor vector holds min in x and max in y. With zero offsets, the text exactly
        // fills that box, so X (0.1, 0.9) spans 10%–90% of the page width.
        textObj.GetComponent<RectTransform>().anchorMax = new Vector2(textData.TextMinMaxAnchorX.y, textData.TextMinMaxAnchorY.y);
        textObj.GetComponent<RectTransform>().anchorMin = new Vector2(textData.TextMinMaxAnchorX.x, textData.TextMinMaxAnchorY.x);
        textObj.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        textObj.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        textObj.GetComponent<Text>().text = text;
        // Only White overrides the color, and any other value keeps the prefab's text color.
        if (textData.TextColor == StoryBookTextColor.White)
        {
            textObj.GetComponent<Text>().color = Color.white;
        }
    }
}
