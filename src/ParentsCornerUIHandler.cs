/*
 * Singleton for the parents corner screen. On Awake it collects every section under it, and it
 * calls each section's OnActive whenever it is enabled. Its back button returns to the hub.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParentsCornerUIHandler : CalletorSingleton<ParentsCornerUIHandler> 
{
	private ParentsCornerSectionBase[] mParentsCornerSections;

	private void Awake()
	{
		base.Awake();
		InitializeParentCornerSections();
	}

	private void OnEnable()
	{
		Active();
	}
	
	public void Active()
	{
		foreach (ParentsCornerSectionBase section in mParentsCornerSections)
		{
			section.OnActive();
		}
	}

	private void InitializeParentCornerSections()
	{
		// Awake runs before OnEnable, which iterates this array. Sections on inactive children are
		// left out, because GetComponentsInChildren skips them by default.
		mParentsCornerSections = GetComponentsInChildren<ParentsCornerSectionBase>();
	}

	public void OnClickBack()
	{
		CalletorSingleton<GameContextManager>.Get.ChangeContext(GameContextId.Hub);
	}
}
