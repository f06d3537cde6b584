/*
 * Selects a virtual camera by driving the animator behind a Cinemachine state-driven camera. Each
 * change first sets every bool parameter to false, then sets the named one to true.
 */
using Cinemachine;
using System;

public class SatateDrivenCameraManager : CalletorSingleton<SatateDrivenCameraManager>
{
    private CinemachineStateDrivenCamera mStateDrivenCamera;

    private void Start()
    {
        if (mStateDrivenCamera == null)
            mStateDrivenCamera = GetComponent<CinemachineStateDrivenCamera>();
    }

    public void ChangeCameraState(String newState)
    {
        // The component is also fetched here, so calls made from other objects' Start methods
        // still work if this Start has not run yet.
        if (mStateDrivenCamera == null)
            mStateDrivenCamera = GetComponent<CinemachineStateDrivenCamera>();

        // Clearing every bool first means no earlier state stays set alongside the requested one.
        foreach (UnityEngine.AnimatorControllerParameter parameter in mStateDrivenCamera.m_AnimatedTarget.parameters)
            mStateDrivenCamera.m_AnimatedTarget.SetBool(parameter.name, false);

        mStateDrivenCamera.m_AnimatedTarget.SetBool(newState, true);
    }
}
