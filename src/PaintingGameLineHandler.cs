/*
 * Turns pointer or touch input inside the frame rectangle into LineRenderer strokes under
 * LinesRoot, and rebuilds strokes from saved data. A press starts a stroke from the line prefab.
 * Each held frame appends the current pointer position. Release, or leaving the frame, copies the
 * points onto the stroke's PaintingGameSavedLine and asks the manager to save. Colour, width, type
 * and zoom are read from the manager's handlers when a stroke starts, and the mDrawing flag makes
 * appends and ends follow only a start.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PaintingGameLineHandler : MonoBehaviour
{
    [SerializeField]
    private GameObject _LinePrefab;
    public RectTransform LinesRoot;

    [SerializeField]
    private RectTransform _Canvas;

    [SerializeField]
    private RectTransform _Frame;

    private GameObject currentObject;
    private LineRenderer currentLine;
    private Vector3 startPos;
    
    private Plane objPlane;

    /// <summary>
    /// True from a stroke's start to its end. It guards LineDraw and LineEnd, so a button held down
    /// while the pointer enters the frame from outside draws nothing.
    /// </summary>
    private bool mDrawing;
    private bool mIsInsideDrawingCanvas;

    public bool IsInsideDrawingCanvas { get ; set; }
    public float zoomWhenDrawn;

    private void Start()
    {
        objPlane = new Plane(Camera.main.transform.forward * -1, this.transform.position);
    }

    private void Update()
    {
        // Input is ignored while the manager is absent or the image is being zoomed or moved, so a
        // pinch never also paints.
        if (CalletorSingleton<PaintingGameManager>.Get == null)
        {
            return;
        }
        if (CalletorSingleton<PaintingGameManager>.Get.ZoomHandler.IsImageMoving)
        {
            return;
        }
        // Leaving the frame while drawing ends the stroke there and saves it, so coming back in
        // needs a fresh press to start a new line.
        IsInsideDrawingCanvas = RectTransformUtility.RectangleContainsScreenPoint(_Frame, Input.mousePosition);
        if (IsInsideDrawingCanvas == false)
        {
            if (mDrawing == true)
            {
                mDrawing = false;
                LineEnd();
            }
            return;
        }

        // Touch phase and mouse button share each branch so both devices take the same path.
        // Because the press branch is checked first, a press in this frame starts a new line
        // rather than extending the old one.
        if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) || Input.GetMouseButtonDown(0))
        {
            LineStart();
            mDrawing = true;
        }
        else if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) || Input.GetMouseButton(0))
        {
            if (mDrawing == true)
            {
                LineDraw();
            }
        }
        else if ((Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) || Input.GetMouseButtonUp(0))
        {
            if (mDrawing == true)
            {
                mDrawing = false;
                LineEnd();
            }
        }
    }

    public void Clear()
    {
        // Destroy is deferred to the end of the frame, so iterating LinesRoot while destroying its
        // children still visits every child.
        foreach (Transform child in LinesRoot)
        {
            // Each line has its own material, made when SetLineColor set its colour.
            Destroy(child.GetComponent<LineRenderer>().material);
            Destroy(child.gameObject);
        }
    }

    public void ClearLast()
    {
        if (LinesRoot.childCount > 0)
        {
            // Both calls reach the same last child because Destroy does not remove it from the
            // hierarchy until the frame ends.
            Destroy(LinesRoot.GetChild(LinesRoot.childCount-1).GetComponent<LineRenderer>().material);
            Destroy(LinesRoot.GetChild(LinesRoot.childCount-1).gameObject);
        }
    }

    private void LineStart()
    {
        // Points are stored in screen pixel coordinates from Input.mousePosition, not in world
        // space.
        startPos = Input.mousePosition;

        currentObject = Instantiate(_LinePrefab, LinesRoot);
        currentLine = currentObject.GetComponent<LineRenderer>();
        // Only index 0 is written here. The prefab's own position count sets how many points the
        // line starts with, and LineDraw grows it by one at a time.
        currentLine.SetPosition(0, startPos);
        
        SetUpLineProperties();
        SaveLineProperties();
       
        zoomWhenDrawn = CalletorSingleton<PaintingGameManager>.Get.ZoomHandler.ZoomSliderValue;
    }

    private void LineDraw()
    {
        // Appends one point for every frame the button is held, even when the pointer has not
        // moved.
        currentLine.positionCount++;
        currentLine.SetPosition(currentLine.positionCount - 1, Input.mousePosition);
    }

    private void LineEnd()
    {
        // Points reach the saved-line component only at stroke end. Until then it holds colour,
        // width and zoom but no positions.
        SaveLinePositions();

        CalletorSingleton<PaintingGameManager>.Get.Save();
    }

    private void SaveLineProperties()
    {
        PaintingGameSavedLine lineData = currentObject.GetComponent<PaintingGameSavedLine>();
        lineData.Color = CalletorSingleton<PaintingGameManager>.Get.ColorHandler.ActiveColor;
        lineData.LineWidth = CalletorSingleton<PaintingGameManager>.Get.SizeHandler.GetLineWidth();
        lineData.LineType = CalletorSingleton<PaintingGameManager>.Get.SizeHandler.ActiveLineType;
        lineData.ZoomWhenDrawn = CalletorSingleton<PaintingGameManager>.Get.ZoomHandler.ZoomSliderValue;
        lineData.CenterWhenDrawn = CalletorSingleton<PaintingGameManager>.Get.ZoomHandler.CenterPosition;
    }

    private void SaveLinePositions()
    {
        PaintingGameSavedLine lineData = currentObject.GetComponent<PaintingGameSavedLine>();

        // GetPositions fills a preallocated array, so its length is taken from positionCount.
        Vector3[] positions = new Vector3[currentLine.positionCount];
        currentLine.GetPositions(positions);
        lineData.Positions = new List<Vector3>(positions);
    }

    private void SetUpLineProperties()
    {
        SetLineColor(currentLine, CalletorSingleton<PaintingGameManager>.Get.ColorHandler.ActiveColor,
                                    CalletorSingleton<PaintingGameManager>.Get.SizeHandler.ActiveLineType);
        currentLine.widthMultiplier = CalletorSingleton<PaintingGameManager>.Get.SizeHandler.GetLineWidth();
        if (currentLine.transform.parent != null)
        {
            // The new line is already a child, so its order equals the child count. The third line
            // drawn gets order 3 and sorts above the first two.
            currentLine.sortingOrder = currentLine.transform.parent.childCount;
        }
    }

    private void SetLineColor(LineRenderer line, Color color, PaintingGameSizeHandler.LineType lineType)
    {
        // The colour is converted to bytes and its alpha is replaced by the brush or pencil
        // constant. The eraser type falls into the else branch and gets the pencil alpha.
        Color32 col = color;
        if (lineType == PaintingGameSizeHandler.LineType.Brush)
        {
            col.a = PaintingGameColorHandler.sBrushAlpha;
        }
        else
        {
            col.a = PaintingGameColorHandler.sPencilAlpha;
        }

        line.material.color = col;
    }

    public void DrawSavedLine(PaintingGameSavedLine savedLine, 
                              PaintingGameColorHandler colorHandler,
                              Transform root,
                              float lineScale)
    {
        var clone = Instantiate(_LinePrefab, root);
        var lr = clone.GetComponent<LineRenderer>();
        // lineScale lets a caller redraw strokes thinner or thicker: a width of 0.2 with a scale
        // of 0.5 gives 0.1. The manager's Load passes 1.
        lr.widthMultiplier = savedLine.LineWidth * lineScale;
        lr.positionCount = savedLine.Positions.Count;
        lr.SetPositions(savedLine.Positions.ToArray());
        lr.sortingOrder = lr.transform.parent.childCount;

        // ensure color is stored as the "correct" color
        SetLineColor(lr, savedLine.Color, savedLine.LineType);

        // save this data on the new line
        PaintingGameSavedLine sl = clone.GetComponent<PaintingGameSavedLine>();
        // The data is copied onto the clone so a later Save, which reads PaintingGameSavedLine
        // from each child, writes the line back unchanged. Positions holds the same list, not a
        // copy.
        sl.Color = savedLine.Color;
        sl.LineType = savedLine.LineType;
        sl.LineWidth = savedLine.LineWidth;
        sl.Positions = savedLine.Positions;
        sl.ZoomWhenDrawn = savedLine.ZoomWhenDrawn;
        sl.CenterWhenDrawn = savedLine.CenterWhenDrawn;
    }
}
