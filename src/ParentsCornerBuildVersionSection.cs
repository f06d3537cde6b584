/*
 * On Awake, writes a fixed version label into the Text component that RequireComponent keeps
 * attached.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ParentsCornerBuildVersionSection : MonoBehaviour
{
	private void Awake()
	{
		GetComponent<Text>().text = "v1.0";
	}
}
