/*
 * Parents corner section for restoring purchases. A coroutine started in Start checks for a
 * network connection about every five seconds and keeps the result in mConnectionActive.
 * RestorePurchase shows a nothing-to-restore popup when both the Belle and Frozen realms are
 * owned. It shows a fail popup when the last check found no connection, and otherwise hands over
 * to IapManager.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ParentsCornerRestorePurchase : ParentsCornerSectionBase
{
    /// <summary>
    /// Starts true, so a restore tried before the first check finishes goes ahead.
    /// </summary>
    private bool mConnectionActive = true;

	/// <summary>
	/// The section stays shown while the connection check coroutine keeps a result ready for
	/// RestorePurchase.
	/// </summary>
	private void Start()
	{
		StartCoroutine(checkInternetConnection());
    }

	public void RestorePurchase()
	{
		RestorePurchasesPopup lRestorePurchasePopup = CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().RestorePurchasesPopup;

		if (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Belle] && CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.PurchaseHistory.RealmPurchased[RealmID.Frozen])
		{
			lRestorePurchasePopup.UpdateText(RestorePurchasesPopup.eRestorePurchaseState.NothingToRestore);
			lRestorePurchasePopup.Show();
		}
		else
		{
            if (!mConnectionActive)
            {
                lRestorePurchasePopup.UpdateText(RestorePurchasesPopup.eRestorePurchaseState.Fail);
                lRestorePurchasePopup.Show();
            }
            else
            {
                CalletorSingleton<IapManager>.Get.RestorePurchases();
            }

		}
	}

    IEnumerator checkInternetConnection()
    {
        WWW www = new WWW("http://google.com");
        yield return www;
        if (www.error != null)
        {
            mConnectionActive = false;
        }
        else
        {
            mConnectionActive = true;
        }
        yield return new WaitForSeconds(5f);
        // Starting itself again after the wait repeats the check about every five seconds plus the
        // request time.
        StartCoroutine(checkInternetConnection());
    }
}
