using UnityEngine;

/// <summary>
/// Shows the realm-tagged objects under it that belong to the current realm and hides the other
/// tagged ones; untagged objects are left alone.
/// </summary>
public class RealmSpecificUiLoader : CalletorSingleton<RealmSpecificUiLoader>
{
    private void Start()
    {
        // RealmManager starts on its serialized realm without going through the setter.
        if (CalletorSingleton<RealmManager>.Get)
        {
            OnChangeRealm(CalletorSingleton<RealmManager>.Get.CurrentRealm);
        }
    }

    public void OnChangeRealm(RealmID realm)
    {
        foreach (RealmTag tag in GetComponentsInChildren<RealmTag>(true))
        {
            tag.gameObject.SetActive(tag.RealmId == realm);
        }

        DebugUtils.Log(MessageFilter.Gui, "Realm specific UI loaded for " + realm);
    }
}
