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
        System.Array enumArray = System.Enum.GetNames(typeof(ActivityID));
        _ActivityDropdown.options = new List<Dropdown.OptionData>();
        _ActivityDropdown.AddOptions(new List<string>((string[])enumArray));

        enumArray = System.Enum.GetNames(typeof(RealmID));
        List<string> enumList = new List<string>((string[])enumArray);
        // Cinderella is removed from the list, so dropdown indexes from this point on sit one
        // below the enum values.
        enumList.Remove("Cinderella");
        _RealmDropdown.options = new List<Dropdown.OptionData>();
        _RealmDropdown.AddOptions(enumList);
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
