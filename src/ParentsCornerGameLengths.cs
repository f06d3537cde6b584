/*
 * Parents corner section with four toggles, one for each game length preset from Short to
 * UnlimitedTime. On activation it turns on the toggle that matches the saved preset. When a toggle
 * is switched on, its handler stores that preset, resets the start time to now, saves the player
 * data and logs an analytics event. Switching a toggle off does nothing.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParentsCornerGameLengths : ParentsCornerSectionBase
{
	[SerializeField] private Toggle mToggle01;
	[SerializeField] private Toggle mToggle02;
	[SerializeField] private Toggle mToggle03;
	[SerializeField] private Toggle mToggle04;

	public override void OnActive()
	{
		base.OnActive();

		UpdateToggles();
	}

	private void SetGameLength(ParentsCornerSettings.GameLengthPreset newLength)
	{
		// Any choice restarts the countdown, because IsGameTimeUp measures from this start time.
		// Picking Short, 600 seconds in GameLengthMins, times out 600 seconds from now.
		CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.ParentGameStartTime = DateTime.Now;
		CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.ParentGameLength = newLength;
		CalletorSingleton<UserSaveDataManager>.Get.SavePlayerData();
	}

	private void UpdateToggles()
	{
		CalletorSingleton<ParentsCornerManager>.Get.IsGameTimeUp();

		// With NotSet, no case matches and no toggle is turned on. Showing the saved preset runs no
		// toggle handler, so the timer keeps its start.
		switch (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.ParentGameLength)
		{
			case ParentsCornerSettings.GameLengthPreset.Short:mToggle01.SetValue(true); break;
			case ParentsCornerSettings.GameLengthPreset.Normal:mToggle02.SetValue(true); break;
			case ParentsCornerSettings.GameLengthPreset.Long:mToggle03.SetValue(true); break;
			case ParentsCornerSettings.GameLengthPreset.UnlimitedTime:mToggle04.SetValue(true); break;
		}
	}

	public void OnToggle01()
	{
		// The handler also runs when the toggle turns off. Returning early keeps that case from
		// storing a preset or logging an interaction.
		if (!mToggle01.isOn)
		{
			return;
		}

		SetGameLength(ParentsCornerSettings.GameLengthPreset.Short);
		CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerGameLengthInteractions();
	}

	public void OnToggle02()
	{
		if (!mToggle02.isOn)
		{
			return;
		}

		SetGameLength(ParentsCornerSettings.GameLengthPreset.Normal);
		CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerGameLengthInteractions();
	}

	public void OnToggle03()
	{
		if (!mToggle03.isOn)
		{
			return;
		}

		SetGameLength(ParentsCornerSettings.GameLengthPreset.Long);
		CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerGameLengthInteractions();
	}

	public void OnToggle04()
	{
		if (!mToggle04.isOn)
		{
			return;
		}

		SetGameLength(ParentsCornerSettings.GameLengthPreset.UnlimitedTime);
		CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerGameLengthInteractions();
	}
}
