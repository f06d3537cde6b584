/*
 * Tuning asset for CameraLerpManager: the easing curve, plus the target FOV and x rotation for the
 * top and bottom views.
 */
using UnityEngine;

public class CameraLerpSettings : ScriptableObject 
{
	public AnimationCurve AnimationCurve;
	public float AnimationTimeTop		= 1.0f;
	public float AnimationTimeBottom	= 1.0f;
	public float TopFOV					= 40.0f;
	public float TopRotation			= 30.0f;	
	public float BottomFOV				= 50.0f;
	public float BottomRotation			= 50.0f;
}
