/*
 * Sets the RealmManager's current realm to the inspector-chosen realm or back to the hub,
 * whichever public method is called.
 */
using UnityEngine;

public class TriggerChangeRealm : MonoBehaviour
{

	#region Inspector Fields

	[SerializeField]
	private RealmID _RealmdId;

	#endregion

	#region Public Methods

	public void ChangeRealm()
    {
        CalletorSingleton<RealmManager>.Get.CurrentRealm = _RealmdId;
    }

    public void BackToHub()
    {
        CalletorSingleton<RealmManager>.Get.CurrentRealm = RealmID.Hub;
    }

    #endregion
}
