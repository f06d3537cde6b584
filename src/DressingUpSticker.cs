/*
 * Plain data pair of a sticker ID and its snap position.
 */
using UnityEngine;

public class DressingUpSticker
{
    public string StickerID;
    public Vector3 SnapPoint;
}
