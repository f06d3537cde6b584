/*
 * Plays player footstep sounds from per-surface clip lists and, on snow, drops footprints under
 * each foot. Start builds the surface-to-clips map from the inspector and selects Castle. Changing
 * CurrentFootstepType returns the used clips to the old surface's list and shuffles the new one.
 * Each step takes the head of the usable list and moves it to a used list, refilling before the
 * usable list runs low so recent clips stay apart.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Inspector pairing of a surface type with its clips; duplicate FootstepType entries make Start
/// throw on Dictionary.Add.
/// </summary>
[Serializable]
public class FootstepData
{
    public GameSFX.Footstep FootstepType;
    public List<AudioClip> _AudioClips;
}

public class FootstepHandler : MonoBehaviour
{
    //Cache
    [SerializeField] private List<FootstepData> _FootstepData;
    [SerializeField] private Transform _LeftFoot;
    [SerializeField] private Transform _RightFoot;
    
    [SerializeField] private GameObject _FootPrint;    
    [SerializeField] private Vector3 _FootstepFloorOffset = new Vector3(0f, 0.5f, 0f);
   
    private Dictionary<GameSFX.Footstep, List<AudioClip>> FootstepDictionary;
    private float mLastFootStep;
    private GameSFX.Footstep mCurrentFootstepType;
    private List<AudioClip> mUsableFootstepList;
    private List<AudioClip> mUsedFootstepList;

    public GameSFX.Footstep CurrentFootstepType
    {
        get => mCurrentFootstepType;
        set
        {
            // Assigning the current value does nothing, so the clip order and used clips survive
            // repeated assignments.
            if (mCurrentFootstepType != value)
            {
                //Restore used footsteps
                RestoreCurrentFootstepList();
               
                //Change to the new ground type
                mCurrentFootstepType = value;
                
                //Shuffle the new clips and provide a list for used sounds.
                InitialiseNewFootstepLists();
            }
        }
    }

    private void Start()
    {
        FootstepDictionary = new Dictionary<GameSFX.Footstep, List<AudioClip>>();

        foreach (FootstepData data in _FootstepData)
        {
            FootstepDictionary.Add(data.FootstepType, data._AudioClips);
        }
        
        mCurrentFootstepType = GameSFX.Footstep.Castle;
        InitialiseNewFootstepLists();
    }


    public void FootstepEvent(int force = 1)
    {
        PlayFootstepAudio();
    }

    /// <summary>
    /// Always plays a step, but spawns a print at the left foot only when the surface is Snow.
    /// </summary>
    public void LeftFootstepSnow(int force = 1)
    {
        PlayFootstepAudio();
        if (CurrentFootstepType == GameSFX.Footstep.Snow)
            SpawnLeftFootprint();
    }
    
    public void RightFootstepSnow(int force = 1)
    {
        PlayFootstepAudio();
        if (CurrentFootstepType == GameSFX.Footstep.Snow)
            SpawnRightFootprint();
    }
    
    private void PlayFootstepAudio()
    {
        // Steps closer than 0.1 s of real time are dropped, for example two animation events
        // landing together. The timestamp is taken before the surface check, so the limit applies
        // even when the surface has no clips.
        if (Time.realtimeSinceStartup - mLastFootStep < 0.1f)
            return;

        mLastFootStep = Time.realtimeSinceStartup;
        
        if (!FootstepDictionary.ContainsKey(CurrentFootstepType))
            return;
        
        AudioClip footstep = GetFootstep();
        
        if (CalletorSingleton<AudioController>.Get)
            CalletorSingleton<AudioController>.Get.GetTitleSpecificAudioHandler<CyteraSpecificAudio>().PlayerFootStep(footstep);
    }

    private AudioClip GetFootstep()
    {
        // The usable list is the same List object held in FootstepDictionary, so removing from it
        // here also changes the dictionary entry.
        AudioClip footstep = mUsableFootstepList[0];
	    mUsableFootstepList.RemoveAt(0);
        mUsedFootstepList.Add(footstep);

        // With 8 clips, after 5 steps 3 remain, and the 5 used clips are shuffled and appended
        // behind them. The clip just played therefore waits at least 3 steps before it can play
        // again.
        if (mUsableFootstepList.Count <= 3)
        {
            mUsedFootstepList.Shuffle(); //Shuffle the used list to make it fresh
            mUsableFootstepList.AddRange(mUsedFootstepList);
            mUsedFootstepList.Clear();
        }
		
        return footstep;
    }

    private void RestoreCurrentFootstepList()
    {
        // Puts used clips back so the surface's list is complete when it is selected again. Null
        // lists mean no surface has been set up yet.
        if (mUsableFootstepList != null && mUsedFootstepList != null)
        {
            mUsableFootstepList.AddRange(mUsedFootstepList);   
            FootstepDictionary[CurrentFootstepType] = mUsableFootstepList;
        }
    }

    private void InitialiseNewFootstepLists()
    {
        mUsableFootstepList = FootstepDictionary[CurrentFootstepType];
        mUsableFootstepList.Shuffle();
        // Sets capacity only; the used list starts empty.
        mUsedFootstepList = new List<AudioClip>(mUsableFootstepList.Count - 2);
    }
    
    
    #region Footprints

    private void SpawnLeftFootprint()
    {
        SpawnFootprint(_LeftFoot.position);
    }

    private void SpawnRightFootprint()
    {
        SpawnFootprint(_RightFoot.position);
    }

    private void SpawnFootprint(Vector3 position)
    {
        RaycastHit hit;
        // The ray starts 5 units above the foot and reaches 10 units, so it finds terrain from 5
        // above to 5 below the foot.
        Ray ray = new Ray(position + Vector3.up * 5f, Vector3.down);
        // Only colliders on the layer named Terrain are hit; a miss means no footprint.
        int terrainMask = 1 << LayerMask.NameToLayer("Terrain");

        if (Physics.Raycast(ray, out hit, 10f, terrainMask))
        {
            // The print is placed at the hit point plus _FootstepFloorOffset and takes the
            // rotation of the player's move handler.
            Instantiate(_FootPrint, hit.point + _FootstepFloorOffset, CalletorSingleton<PlayerGlobals>.Get.MoveHandler.transform.rotation); 
        }
    }
    
    #endregion

}
