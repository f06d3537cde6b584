/*
 * Button handlers for the dev scene: one sets the hub minigame and the current realm, then
 * switches to the minigame context, while the others unlock a single realm in the save data.
 */
using UnityEngine;

public class DevSceneHandler : CalletorSingleton<DevSceneHandler>
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OnClickActivityButton(ActivityID id, RealmID realmID = RealmID.Belle)
    {
        // The activity and the realm are set before the context change.
        ActivityManager.Get.SetHubMinigame(id);
        RealmManager.Get.CurrentRealm = realmID;
        GameContextManager.Get.ChangeContext(GameContextId.Minigame);
    }

    public void OnClickUnlockBelle()
    {
        UserSaveDataManager.Get.UnlockRealm(RealmID.Belle);
    }
		
    public void OnClickUnlockFrozen()
    {
        UserSaveDataManager.Get.UnlockRealm(RealmID.Frozen);
    }
}
