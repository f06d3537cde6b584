/*
 * Completion popup that locks movement while active, plays a congratulations sound, and shows its
 * play button two seconds after it is enabled.
 */
using System.Collections;
using UnityEngine;

public class GameCompletePopup : AnimatedCalletorPopup
{
	[SerializeField] private GameObject		_PlayButton;
	private System.Action					OnClickPlayAgainAction;

	private void OnEnable()
	{
		if(PlayerGlobals.Get)
		{
			PlayerGlobals.Get.MoveHandler.DisableMovement();
		}

		StartCoroutine( PlayAgain() );
	}

	/// <summary>
	/// Hiding the button on disable makes each new showing wait the two seconds again.
	/// </summary>
	private void OnDisable()
	{
		if(PlayerGlobals.Get)
		{
			PlayerGlobals.Get.MoveHandler.EnableMovement();
		}
		_PlayButton.SetActive(false);
	}

	/// <summary>
	/// Must be called before the play button can be pressed, because OnClickPlayAgain invokes this
	/// action with no null check.
	/// </summary>
	public void InitialisePlayAgainButton(System.Action onClickPlayAgain)
	{
		OnClickPlayAgainAction = onClickPlayAgain;
	}

	private IEnumerator PlayAgain()
	{
		if(AudioController.Get)
		{
			AudioController.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.CONGRATULATIONS);
		}
		yield return new WaitForSeconds(2.0f);
		_PlayButton.SetActive(true);
	}

	public void OnClickPlayAgain()
	{
		Hide();
		OnClickPlayAgainAction.Invoke();
	}
}
