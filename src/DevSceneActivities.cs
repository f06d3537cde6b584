using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Uses the drop down UI elements to allow the dev to pick an activity to load.
/// </summary>
public class DevSceneActivities : MonoBehaviour
{
    [SerializeField] private Dropdown _ActivityDropdown;
    [SerializeField] private Dropdown _RealmDropdown;

    private void Start()
    {
        string[] enumNames = System.Enum.GetNames(typeof(ActivityID));
        _ActivityDropdown.options = new List<Dropdown.OptionData>();
        _ActivityDropdown.AddOptions(new List<string>(enumNames));

        enumNames = System.Enum.GetNames(typeof(RealmID));
        List<string> realmNames = new List<string>(enumNames);
        // Cinderella is removed from the list, so dropdown indexes from this point on sit one
        // below the enum values.
        realmNames.Remove("Cinderella");
        _RealmDropdown.options = new List<Dropdown.OptionData>();
        _RealmDropdown.AddOptions(realmNames);
    }

    public void OnClickSubmit()
    {
        int realmDropdownValue = _RealmDropdown.value;
        // Every index from Cinderella's place on is shifted up by one to skip the removed realm.
        if (realmDropdownValue >= (int)RealmID.Cinderella)
        {
            realmDropdownValue++;
        }

        // Activity index is cast straight to ActivityID, which relies on the enum having no gaps.
        DevSceneHandler.Get.OnClickActivityButton((ActivityID) _ActivityDropdown.value, (RealmID) realmDropdownValue);
    }
}
