/*
 * Tracks the selected stroke size and tool type and gives the matching line width. Awake builds
 * lookups from the inspector lists by fixed index. Start selects the pencil. Button handlers
 * change size or tool, update icon highlights and offsets, and tell the colour handler when the
 * eraser is entered or left.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaintingGameSizeHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject _LineSizeIconGroup;

    [SerializeField]
    private GameObject _LineTypeIconGroup;

    [SerializeField]
    private List<Image> _LineSizeIcons;

    [SerializeField]
    private List<Image> _LineTypeIcons;

    [SerializeField]
    private List<LineSizeData> _LineSizeData;

    [SerializeField]
    private List<GameObject> _SizeIcons;


    /// <summary>
    /// Values are Large 0, Medium 1 and Small 2. OnClickChangeSize casts its counter to this enum,
    /// so reordering the values changes the cycle.
    /// </summary>
    public enum LineSize { Large, Medium, Small }
    public enum LineType { Brush, Pencil, Eraser }

    private LineSize mCurrentLineSize;
    private LineType mCurrentLineType;

    private Dictionary<LineSize, Image> mLineSizeIcons = new Dictionary<LineSize, Image>();
    private Dictionary<LineType, Image> mLineTypeIcons = new Dictionary<LineType, Image>();
    private Dictionary<LineSize, float> mLineSizeData = new Dictionary<LineSize, float>();

    private int mSizesCount = 3;

    public LineType ActiveLineType { get => mCurrentLineType; }

    /// <summary>
    /// Counter for the cycling size button, also used as the index into _SizeIcons.
    /// </summary>
    private int mActiveSize;
    private void Awake()
    {
        SetUpDictionaries();
    }

    private void Start()
    {
        mActiveSize = 0;
        // mCurrentLineType starts as Brush, the enum default, so choosing Pencil here passes the
        // same-type check and moves the icons.
        OnClickPencilIcon();
    }

    public void OnClickSizeIcon()
    {
    }

    public void OnClickChangeSize()
    {
        // Wraps after the last size: 0, 1, 2, then 0 again, which is Large, Medium, Small, Large.
        mActiveSize++;
        if (mActiveSize > mSizesCount-1)
        {
            mActiveSize = 0;
        }

        OnClickSizeIcon((LineSize)mActiveSize);
        foreach (var sizeIcon in _SizeIcons)
        {
            sizeIcon.SetActive(false);
        }
        _SizeIcons[mActiveSize].SetActive(true);
    }

    public void OnClickLargeIcon()
    {
        OnClickSizeIcon(LineSize.Large);
    }
    public void OnClickMediumIcon()
    {
        OnClickSizeIcon(LineSize.Medium);
    }
    public void OnClickSmallIcon()
    {
        OnClickSizeIcon(LineSize.Small);
    }

    public void OnClickBrushIcon()
    {
        OnClickTypeIcon(LineType.Brush);
        if (CalletorSingleton<PaintingGameManager>.Get != null)
        {
            CalletorSingleton<PaintingGameManager>.Get.ColorHandler.UndoClickEraser();
        }
    }
    public void OnClickPencilIcon()
    {
        OnClickTypeIcon(LineType.Pencil);
        if (CalletorSingleton<PaintingGameManager>.Get != null)
        {
            CalletorSingleton<PaintingGameManager>.Get.ColorHandler.UndoClickEraser();
        }
    }

    public void OnClickEraserIcon()
    {
        OnClickTypeIcon(LineType.Eraser);
        CalletorSingleton<PaintingGameManager>.Get.ColorHandler.OnClickEraser();
    }

    public void UpdateColors()
    {
        foreach (Image image in _LineSizeIcons)
        {
            image.transform.GetChild(0).gameObject.SetActive(false);
        }
        
        // Each size icon's first child marks selection. All are hidden, then only the current
        // size's is shown.
        mLineSizeIcons[mCurrentLineSize].transform.GetChild(0).gameObject.SetActive(true);
    }

    public float GetLineWidth()
    {
        // Throws if _LineSizeData had no entry for the current size.
        return mLineSizeData[mCurrentLineSize];
    }

    private void SetUpDictionaries()
    {
        // Icon lists are mapped by position. Size icons run Small, Medium, Large, the reverse of
        // the enum order, and type icons run Brush, Pencil, Eraser.
        mLineSizeIcons.Add(LineSize.Small, _LineSizeIcons[0]);
        mLineSizeIcons.Add(LineSize.Medium, _LineSizeIcons[1]);
        mLineSizeIcons.Add(LineSize.Large, _LineSizeIcons[2]);
        mLineTypeIcons.Add(LineType.Brush, _LineTypeIcons[0]);
        mLineTypeIcons.Add(LineType.Pencil, _LineTypeIcons[1]);
        mLineTypeIcons.Add(LineType.Eraser, _LineTypeIcons[2]);
        foreach (var sd in _LineSizeData)
        {
            // Dictionary.Add throws if two entries share the same size.
            mLineSizeData.Add(sd.lineType, sd.lineSize);
        }
    }

    private void OnClickSizeIcon(LineSize lineSize)
    {
        mCurrentLineSize = lineSize;
        UpdateColors();
    }

    private void OnClickTypeIcon(LineType lineType)
    {
        // Selecting the type that is already active does nothing, so icon offsets never build up.
        // The check also stops when the manager is absent.
        if (mCurrentLineType == lineType || CalletorSingleton<PaintingGameManager>.Get == null ||
            mLineTypeIcons[mCurrentLineType] == null)
        {
            return;
        }

        // Cancel the previous active button
        var rect = mLineTypeIcons[mCurrentLineType].rectTransform;
        // The active tool icon sits 30 units above the others, so the old one is lowered before
        // the new one is raised.
        rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y-30);

        mCurrentLineType = lineType;
        rect = mLineTypeIcons[mCurrentLineType].rectTransform;
        rect.localPosition = new Vector3(rect.localPosition.x, rect.localPosition.y + 30);
    }

    private void SetActiveLineTypeGroup()
    {
        _LineTypeIconGroup.SetActive(!_LineTypeIconGroup.activeInHierarchy);
    }
}
