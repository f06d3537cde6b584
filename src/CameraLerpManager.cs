/*
 * Tilts and zooms the camera as the player walks toward the top or bottom of an area marked by
 * four threshold transforms. A single signed timer holds the state. It rises toward
 * AnimationTimeTop near the top threshold and falls toward its negative near the bottom one. It
 * drifts back to zero between the thresholds or when the player is outside the side bounds. Each
 * frame MoveCamera maps the timer through the settings curve onto the controller's FOV and x
 * rotation, starting from values captured in Start.
 */
using UnityEngine;

public class CameraLerpManager : MonoBehaviour 
{
	[Header("Controllers")]
	[SerializeField] private CameraController 	_CameraController;
	[SerializeField] private GameObject 		_Player;
	[SerializeField] private Transform 			_LowerThreshold;
	[SerializeField] private Transform 			_UpperThreshold;
	[SerializeField] private Transform 			_RightThreshold;
	[SerializeField] private Transform 			_LeftThreshold;
	[SerializeField] private CameraLerpSettings	_CameraLerpSettings;

	/// <summary>
	/// The initial FOV and rotation are the base values that every lerp starts from; they are read
	/// once in Start, before this script changes them.
	/// </summary>
	private float 	mZCameraOffset; 
	private float 	mInitialViewFOV; 
	private Vector3 mInitialRotation;
	/// <summary>
	/// Seconds into the tilt: positive moves toward the top settings, negative toward the bottom
	/// ones, and zero is the default view.
	/// </summary>
	private float 	relativeCameraPosition;

	private void Start()
	{
		relativeCameraPosition 	= 0.0f;
		mZCameraOffset			= _CameraController._CameraOffset.z;
		mInitialViewFOV			= _CameraController._NormalViewFOV;
		mInitialRotation 		= _CameraController.transform.rotation.eulerAngles;
	}

	private void Update()
	{
		if(CurrentPlayerXPosition() > _RightThreshold.position.x
			|| CurrentPlayerXPosition() < _LeftThreshold.position.x)
		{
			// Outside the side bounds the view eases back to default at one unit per second
			// instead of snapping.
			ReturnToDefaultCamera();	
			MoveCamera();
		}
		else
		{
			if(CurrentPlayerZPosition() >= _UpperThreshold.position.z)
			{
				relativeCameraPosition += Time.deltaTime;
				relativeCameraPosition = Mathf.Clamp( relativeCameraPosition, 0.0f, 1.0f * _CameraLerpSettings.AnimationTimeTop);
			}
			else if( CurrentPlayerZPosition() <= _LowerThreshold.position.z )
			{
				relativeCameraPosition -= Time.deltaTime;
				relativeCameraPosition = Mathf.Clamp( relativeCameraPosition, (-1.0f) * _CameraLerpSettings.AnimationTimeTop, 0.0f);
			}
			else if(CurrentPlayerZPosition() < _UpperThreshold.position.z
				|| CurrentPlayerZPosition() > _LowerThreshold.position.z)
			{
				// This branch is reached for every position between the two z thresholds.
				ReturnToDefaultCamera();	
			}

			MoveCamera();
		}
	}

    /// <summary>
    /// return to default view and rotation
    /// </summary>
    private void ReturnToDefaultCamera()
    {
		// Steps toward zero and clamps on the current side of zero, so the value never crosses
		// into the other direction. At exactly zero, the else branch adds deltaTime and the clamp
		// brings it back to zero.
		if (relativeCameraPosition > 0)
		{
			relativeCameraPosition -= Time.deltaTime;
			relativeCameraPosition = Mathf.Clamp( relativeCameraPosition, 0.0f, 1.0f * _CameraLerpSettings.AnimationTimeTop );
		}
		else
		{
			relativeCameraPosition += Time.deltaTime;
			relativeCameraPosition = Mathf.Clamp( relativeCameraPosition, (-1.0f) * _CameraLerpSettings.AnimationTimeTop, 0.0f );
		}
	}

	/// <summary>
	/// lerp the camera view and rotation based on the anim curve
	/// </summary>
	private void MoveCamera()
	{
		if (relativeCameraPosition > 0)
		{
			// Both directions are scaled by AnimationTimeTop. With AnimationTimeTop 2, a timer of
			// -0.5 gives a point 0.25 of the way into the bottom animation.
			float relativePointInAnim = relativeCameraPosition / _CameraLerpSettings.AnimationTimeTop;
			AdjustCameraFovAndRotation( _CameraLerpSettings.TopFOV, _CameraLerpSettings.TopRotation, relativePointInAnim );
		}
		else
		{
			float relativePointInAnim = Mathf.Abs( relativeCameraPosition ) / _CameraLerpSettings.AnimationTimeTop;
			AdjustCameraFovAndRotation( _CameraLerpSettings.BottomFOV, _CameraLerpSettings.BottomRotation, relativePointInAnim );
		}
	}

    /// <summary>
    /// Adjust the camera FOV & rotation based on the input
    /// </summary>
    private void AdjustCameraFovAndRotation(float targetFOV, float targetRotation, float relativePointInAnim)
	{
		// The curve reshapes the linear progress, and Mathf.Lerp then clamps its factor to 0–1.
		// Only the x rotation changes; y and z keep the camera's current angles.
		relativePointInAnim					= _CameraLerpSettings.AnimationCurve.Evaluate(relativePointInAnim);
		_CameraController._NormalViewFOV 	= Mathf.Lerp(mInitialViewFOV, targetFOV, relativePointInAnim);
		Vector3 camRotation					= _CameraController.transform.rotation.eulerAngles;
		camRotation.x 						= Mathf.Lerp( mInitialRotation.x, targetRotation, relativePointInAnim );
		_CameraController.transform.rotation = Quaternion.Euler(camRotation);
	}
    /// <summary>
    /// Current player z posiiton
    /// </summary>
    private float CurrentPlayerZPosition()
	{
		return _Player.transform.position.z;
	}

    /// <summary>
    /// Current player x pos
    /// </summary>
    private float CurrentPlayerXPosition() 
	{
		return _Player.transform.position.x;
	}	
}
