/*
 * Base for parents corner sections, with empty activation and deactivation hooks to override.
 */
using UnityEngine;

public class ParentsCornerSectionBase : MonoBehaviour
{
	public virtual void OnActive()
	{
	}

	public virtual void OnDeActive()
	{
	}
}
