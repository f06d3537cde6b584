/*
 * Singleton that watches the parent-set game time and answers photo permission questions. Each
 * frame, Update shows the time-out popup while time is up, CanShowPopup is set and no loading
 * screen is active. IsGameTimeUp compares now with the saved start time plus the preset's length.
 * The permission helpers read the Android storage permission or 1/0 flags in PlayerPrefs.
 */
using System;
using UnityEngine;

public class ParentsCornerManager : CalletorSingleton<ParentsCornerManager>
{
    public const string PHOTO_PERMISSIONS = "PhotoPermissions";
    public const string REQUESTED_PERMISSION = "RequestedPermissions";

    public bool CanShowPopup;

    protected override void Awake()
    {
        base.Awake();
    }

    private void Update()
    {
        if (IsGameTimeUp() && CanShowPopup && !CalletorSingleton<LoadingScreen>.Get.IsLoading)
        {
            // CanShowPopup is not cleared here, so Show is called on every frame in which all
            // three conditions hold.
            CalletorSingleton<CalletorPopUpHandler>.Get.GetTitleSpecificPopUps<CyteraSpecificPopups>().TimeOutPopUp.Show();
        }
    }

    public bool IsGameTimeUp()
    {
        if (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.ParentGameLength == ParentsCornerSettings.GameLengthPreset.NotSet)
        {
            return false;
        }

        // The enum value indexes GameLengthMins. Short (0) gives 600, and UnlimitedTime (3) gives
        // -1, which the check below treats as never timing out.
        int presetIndex = (int)CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.ParentGameLength;
        float gameLengthSeconds = ParentsCornerSettings.GameLengthMins[presetIndex];

        if (gameLengthSeconds > 0)
        {
            var timeOutAt = CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.ParentGameStartTime.AddSeconds(gameLengthSeconds);

            if (timeOutAt < DateTime.Now)
            {
                return true;
            }
        }

        return false;
    }

    public bool HasPhotoPermissions()
    {
        return UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE);
    }

    public bool GetPhotoPermissions()
    {
        return GetPlayerPrefBool(PHOTO_PERMISSIONS);
    }

    private bool GetPlayerPrefBool(string key)
    {
        // A missing key reads as 0, so an unset flag is false.
        return PlayerPrefs.GetInt(key) == 1 ? true : false;
    }

    public bool GetRequestedPermissions()
    {
        return GetPlayerPrefBool(REQUESTED_PERMISSION);
    }

    public void SetRequestedPermissions()
    {
        PlayerPrefs.SetInt(REQUESTED_PERMISSION,1);
    }
}
