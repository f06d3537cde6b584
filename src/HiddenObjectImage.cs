using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// On a picture clue: the image that shows the object to find.
/// </summary>
public class HiddenObjectImage : MonoBehaviour
{
    public Image HOImage;
}
