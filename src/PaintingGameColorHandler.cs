using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The colour strokes are drawn in: the realm's palette from PaintingGameRealmSpecificColor, one
/// colour per palette button, and the eraser, which paints the paper's colour until a drawing tool
/// is chosen again.
/// </summary>
public class PaintingGameColorHandler : MonoBehaviour
{
    // Alpha bytes of the strokes: a brush lets the paper through, a pencil (and the eraser) covers it.
    public static readonly byte sBrushAlpha = 160;
    public static readonly byte sPencilAlpha = 255;

    [SerializeField] private PaintingGameRealmSpecificColor _RealmColors;
    // Palette buttons in palette order; each shows its colour.
    [SerializeField] private List<Image> _ColorButtons;
    [SerializeField] private Color _PaperColor = Color.white;

    private Color mColorBeforeEraser;
    private bool mIsErasing;

    public Color ActiveColor { get; private set; }

    private void Start()
    {
        // Needs PaintingGameManager's realm, which its Start has set.
        _RealmColors.LoadColorsFromXml();
        for (int i = 0; i < _ColorButtons.Count && i < _RealmColors.Colors.Count; i++)
        {
            _ColorButtons[i].color = _RealmColors.Colors[i];
        }
        ActiveColor = _RealmColors.Colors[0];
    }

    /// <summary>
    /// Bound to the palette buttons, each passing its index. While erasing, the colour is kept for
    /// when a drawing tool is chosen again.
    /// </summary>
    public void OnClickColor(int index)
    {
        if (mIsErasing)
        {
            mColorBeforeEraser = _RealmColors.Colors[index];
        }
        else
        {
            ActiveColor = _RealmColors.Colors[index];
        }
    }

    public void OnClickEraser()
    {
        if (!mIsErasing)
        {
            mColorBeforeEraser = ActiveColor;
            mIsErasing = true;
        }
        ActiveColor = _PaperColor;
    }

    public void UndoClickEraser()
    {
        if (mIsErasing)
        {
            ActiveColor = mColorBeforeEraser;
            mIsErasing = false;
        }
    }
}
