/*
 * Shows the hub's event objects that the daily-reward tracker lists as unlocked, and reveals the
 * rest one at a time as rewards are won. Start enables the promotion floor collider when the
 * promotion is running, then activates already-unlocked objects and drops them from _Objects, so
 * the list holds only hidden ones. UnlockReward finds the object whose ObjectId matches the
 * current reward id, plays a smoke effect at its particle point, shows it and removes it from the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public class HubEventAreaManager : MonoBehaviour
{
    [SerializeField] GameObject _ChristmasFloorCollider;
    [SerializeField] List<GameObject> _Objects;

    void Start()
    {
        CheckIfPromoStart();
        ShowUnlockedObjects();
    }

    public GameObject GetRewardedObject()
    {
        string rewardId = CalletorSingleton<DailyRewardManager>.Get.GetRewardId();
        foreach (GameObject eventObject in _Objects)
        {
            // Linear search; returns null when no hidden object has the current reward id.
            if (eventObject.GetComponent<EventObjectHandler>().ObjectId == rewardId) 
            { 
                return eventObject; 
            }
        }
        return null;
    }

    public void UnlockReward(RewardType type)
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.PUFF_OF_SMOKE);
        GameObject smokePrefab = Resources.Load<GameObject>("Particles/Smoke");
        Instantiate(smokePrefab, GetRewardedObject().GetComponent<EventObjectHandler>().ParticlesTransform.position, Quaternion.identity);
        GetRewardedObject().SetActive(true);
        _Objects.Remove(GetRewardedObject());
    }

	private void CheckIfPromoStart()
    {
        _ChristmasFloorCollider.SetActive(CalletorSingleton<DailyRewardManager>.Get.CheckIfPromo());
    }

    private void ShowUnlockedObjects()
    {
        List<string> unlockedObjectIds = CalletorSingleton<DailyRewardManager>.Get.DailyRewardTracker.ObjectsData;
        
        // Iterating backwards keeps the indices not yet visited valid while entries are removed.
        for (int i = _Objects.Count - 1; i > -1; i--)
        {
            string objectId = _Objects[i].GetComponent<EventObjectHandler>().ObjectId;
            
            if (unlockedObjectIds.Contains(objectId))
            {
                _Objects[i].SetActive(true);
                _Objects.Remove(_Objects[i]);
            }
        }
        
        if (CalletorSingleton<UserSaveDataManager>.Get.UserSaveData.IsPromoStarted)
        {
            CalletorSingleton<CinemachineHubManager>.Get.SetUpDoors(!CalletorSingleton<DailyRewardManager>.Get.CheckIfPromo());
        }   
    }
}
