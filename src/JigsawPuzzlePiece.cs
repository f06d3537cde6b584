using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A piece of a jigsaw pieces prefab: the player drags it, and on the drop JigsawPuzzleController
/// snaps it into its place when it is near. A placed piece no longer moves.
/// </summary>
public class JigsawPuzzlePiece : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public Vector3 Place { get; set; }
    public bool IsPlaced { get; set; }

    public void OnDrag(PointerEventData eventData)
    {
        if (IsPlaced)
        {
            return;
        }

        // The puzzle's canvas shows screen pixels as its units.
        transform.position += (Vector3)eventData.delta;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (IsPlaced)
        {
            return;
        }

        CalletorSingleton<JigsawPuzzleController>.Get.OnPieceDropped(this);
    }
}
