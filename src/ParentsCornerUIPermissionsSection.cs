/*
 * Parents corner section whose toggle mirrors the Android storage permission used for photos.
 * Start and every path through the toggle handler set the toggle from ParentsCornerManager's
 * permission check. Turning the toggle on without permission asks the system for it. A grant is
 * stored in PlayerPrefs and shown on the toggle, while the deny callbacks record nothing. Every
 * toggle click is also logged to analytics.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = System.Object;

public class ParentsCornerUIPermissionsSection : ParentsCornerSectionBase
{
    [SerializeField] private Toggle _PhotoToggle;

    public const string PHOTO_PERMISSIONS = "PhotoPermissions";
    public const string REQUESTED_PERMISSION = "RequestedPermissions";

    public void Start()
    {
        CheckPhotoPermissions();
    }

    public void EnablePermissionsOnDevices()
    {
        if (_PhotoToggle.isOn)
        {
            if (!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
            {
                UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE, OnAllow, OnDeny,OnDenyAndNeverAskAgain);
                CheckPhotoPermissions();
            }
        }
        else
        {
            // Turning the toggle off does not revoke anything here; the toggle is reset to
            // whatever the system reports.
            CheckPhotoPermissions();
        }
    }

    /// <summary>
    /// Records the grant in PlayerPrefs so GetPhotoPermissions can read it later, and shows it on
    /// the toggle.
    /// </summary>
    private void OnAllow()
    {
        PlayerPrefs.SetInt(PHOTO_PERMISSIONS, 1);
        PlayerPrefs.Save();
        CheckPhotoPermissions();
    }

    private void OnDeny()
    {

    }

    private void OnDenyAndNeverAskAgain()
    {
        
    }

    private void CheckPhotoPermissions()
    {
        if (CalletorSingleton<ParentsCornerManager>.Get.HasPhotoPermissions())
        {
            _PhotoToggle.SetValue(true);
        }
        else
        {
            _PhotoToggle.SetValue(false);
        }
    }

    private void Check(object o, EventArgs e)
    {
        CheckPhotoPermissions();
        // Removing itself means Check runs once for each subscription to the popup's close event.
        CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().PhotoPermissionsPopUp.PermissionsPopUpClosed -= Check;
    }

    public void OnClickAllowPhotoStorageAccessToggle()
    {
        EnablePermissionsOnDevices();
        CalletorSingleton<EventsManager>.Get.ParentsCornerEventsManager.AnalyticsParentsCornerPermissionChanged();
    }

}
