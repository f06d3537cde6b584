using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A sticker the player picks up from the scroll bar and drags on to the board. Picking it up selects
/// it (one sticker at a time); dropped near its snap point it snaps there, elsewhere it stays where
/// dropped. Once out of the scroll bar it can be pinched to scale.
/// </summary>
public class StickersGameDraggable : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    // The entry of the snap point data holding this sticker, and its id in that entry.
    [SerializeField] private string _SnapPointSet;
    [SerializeField] private string _StickerID;
    [SerializeField] private float _SnapDistance = 50.0f;

    [SerializeField] private RectTransform _ScrollBar;
    [SerializeField] private Transform _Board;
    [SerializeField] private StickersGamePinchScale _PinchScale;

    private static StickersGameDraggable sSelected;

    private bool mIsMoving;
    private bool mHasSnapPoint;
    private Vector3 mSnapPoint;

    /// <summary>
    /// Whether the sticker is being dragged.
    /// </summary>
    public bool IsMoving { get { return mIsMoving; } }

    /// <summary>
    /// Whether this is the sticker last picked.
    /// </summary>
    public bool IsSlected()
    {
        return sSelected == this;
    }

    private void Start()
    {
        DictionarySerializable<string, List<DressingUpSticker>> snapPoints = DressingUpSnapPointHandler.Load();
        List<DressingUpSticker> stickers;
        if (snapPoints != null && snapPoints.TryGetValue(_SnapPointSet, out stickers))
        {
            DressingUpSticker sticker = stickers.Find(s => s.StickerID == _StickerID);
            if (sticker != null)
            {
                mHasSnapPoint = true;
                mSnapPoint = sticker.SnapPoint;
            }
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        sSelected = this;
        mIsMoving = true;
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position += (Vector3)eventData.delta;

        // Leaving the scroll bar puts the sticker on the board, where it can be pinched.
        if (_PinchScale.IsInScrollBar && !IsOverScrollBar(eventData.position))
        {
            transform.SetParent(_Board, true);
            _PinchScale.IsInScrollBar = false;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        mIsMoving = false;
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.STICKER_RELEASE_MOUSE);

        // Snap points are positions on the board.
        if (mHasSnapPoint && !_PinchScale.IsInScrollBar && Vector3.Distance(transform.localPosition, mSnapPoint) <= _SnapDistance)
        {
            transform.localPosition = mSnapPoint;
        }
    }

    private bool IsOverScrollBar(Vector2 screenPosition)
    {
        Vector2 size = _ScrollBar.sizeDelta;
        Vector2 corner = (Vector2)_ScrollBar.position - Vector2.Scale(size, _ScrollBar.pivot);
        return new Rect(corner.x, corner.y, size.x, size.y).Contains(screenPosition);
    }
}
