/*
 * Holds the Image of a star effect, which AnimateFoundDot hands back.
 */
using UnityEngine;
using UnityEngine.UI;

public class DotToDotStar : MonoBehaviour
{
	public Image StarImage;
}
