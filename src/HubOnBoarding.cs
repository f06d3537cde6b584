/*
 * Runs the first-visit hub onboarding as a timed chain of states. If the save data says it is
 * unfinished, OnStartOnBoarding points the camera at the onboarding view, locks movement and hides
 * the particle trail. Coroutines then bring the trail back, return the camera to the player and
 * show the tap-to-move text with movement enabled again. Once the text is in, holding the mouse
 * button ends the onboarding: the save data records completion, the text hides and the HUD buttons
 * return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HubOnBoarding : MonoBehaviour, IRealmOnBoarding
{
    /// <summary>
    /// With the defaults, the text appears 1.5 + 1.5 + 2 = 5 seconds after onboarding starts.
    /// </summary>
    [SerializeField] float _WaitingTimeToZoomOut = 2f;
    [SerializeField] float _ParticlesAppearTime = 1.5f;
    [SerializeField] float _StartToZoomOutTime = 1.5f;

    private const string cTapToMoveTag = "Tap_To_Move";
    bool mIsTextIn = false;

    private enum State
    {
        ZoomInCamera,
        ZoomOutCamera,
        ShowText,
        FinishOnboarding,
    }

	private void Update()
	{
		// GetMouseButton is true while the button is held, so the finish runs on the first held
		// frame after the text appears.
		if(mIsTextIn && Input.GetMouseButton(0))
        {
            ChangeState(State.FinishOnboarding);
        }
    }

	private void ChangeState(State state)
    {
        switch(state)
        {
            case State.ZoomInCamera:
                CameraZoomIn();
                break;
            case State.ZoomOutCamera:
                CameraZoomOut();
                break;
            case State.ShowText:
                ShowText();
                break;
            case State.FinishOnboarding:
                OnFinishOnBoarding();
                break;
            default:
                break;
        }
    }

    private void CameraZoomIn()
    {
        CalletorSingleton<CinemachineHubManager>.Get.SetState(CinemachineHubManager.CameraState.OnBoarding, RewardType.Null);
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.DisableMovement();
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.SetUpParticlesTrail(false);
        // Movement stays disabled until ShowText, so the player cannot move while the camera
        // changes.
        StartCoroutine(WaitToTurnOnParticles());
    }

    private IEnumerator WaitToTurnOnParticles()
    {
        yield return new WaitForSeconds(_ParticlesAppearTime);
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.SetUpParticlesTrail(true);

        yield return new WaitForSeconds(_StartToZoomOutTime);
        ChangeState(State.ZoomOutCamera);
    }

    private void CameraZoomOut()
    {
        CalletorSingleton<CinemachineHubManager>.Get.SetState(CinemachineHubManager.CameraState.Player, RewardType.Null);
        StartCoroutine(WaitToZoomOut());
    }

    private IEnumerator WaitToZoomOut()
    {
        yield return new WaitForSeconds(_WaitingTimeToZoomOut);

        ChangeState(State.ShowText);
    }

    private void ShowText()
    {
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().OnBoardingTextPopUp.Show();
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().OnBoardingTextPopUp.SetUpText(cTapToMoveTag);
        CalletorSingleton<PlayerGlobals>.Get.MoveHandler.EnableMovement();
        // Set last, so Update can finish the onboarding only once the text is showing.
        mIsTextIn = true;
    }

    private void HideText()
    {
        CalletorSingleton<UserSaveDataManager>.Get.OnBoardingFinished();
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().OnBoardingTextPopUp.Hide();
    }

    public void OnStartOnBoarding()
    {
        if (!CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsUserFinishHubOnBoarding)
        {
            ChangeState(State.ZoomInCamera);
        }
    }

    public void OnFinishOnBoarding()
    {
        HideText();
        // Clearing the flag stops Update from finishing again on later frames.
        mIsTextIn = false;
        if (CalletorSingleton<CinemachineHubManager>.Get != null)
        {
            CalletorSingleton<CinemachineHubManager>.Get.HubFrontEndHandler.TurnOnHudButtons(true);
        }
    }

    public GameContextId GetOnBoardingId()
    {
        return GameContextId.Hub;
    }
}
