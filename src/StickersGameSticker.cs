/*
 * Holds references to a sticker's draggable and its active and inactive images.
 */
using UnityEngine;
using UnityEngine.UI;

public class StickersGameSticker : MonoBehaviour
{
    public StickersGameDraggable Draggable;
    public Image ActiveImage;
    public Image InactiveImage;
}
