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
        foreach (GameObject gObj in _Objects)
        {
            string gObjRewardId = gObj.GetComponent<EventObjectHandler>().ObjectId;
            if (gObjRewardId == rewardId) 
            { 
                return gObj; 
            }
        }
        return null;
    }

    public void UnlockReward(RewardType type)
    {
        CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayFX(GameSFX.SFX.PUFF_OF_SMOKE);
        GameObject p = Resources.Load<GameObject>("Particles/Smoke");
        Instantiate(p, GetRewardedObject().GetComponent<EventObjectHandler>().ParticlesTransform.position, Quaternion.identity);
        GetRewardedObject().SetActive(true);
        _Objects.Remove(GetRewardedObject());
    }

	private void CheckIfPromoStart()
    {
        _ChristmasFloorCollider.SetActive(CalletorSingleton<DailyRewardManager>.Get.CheckIfPromo());
    }

    private void ShowUnlockedObjects()
    {
        List<string> savedDataString = CalletorSingleton<DailyRewardManager>.Get.DailyRewardTracker.ObjectsData;
        
        for (int i = _Objects.Count - 1; i > -1; i--)
        {
            string databaseId = _Objects[i].GetComponent<EventObjectHandler>().ObjectId;
            
            if (savedDataString.Contains(databaseId))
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
