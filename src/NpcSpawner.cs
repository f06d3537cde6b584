/*
 * Singleton that fills the scene with NPC prefabs loaded from Resources, choosing male or female
 * at random for each one. Every NPC gets its move handler enabled, with the ground collider as its
 * movement area. A batch of NPCs spawns in Awake. Single NPCs can spawn later at a given point
 * after a delay, and that point's object is reactivated five seconds after the NPC appears.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NpcSpawner : CalletorSingleton<NpcSpawner>
{
    #region UnityInspector
    [SerializeField] private BoxCollider _Ground;
    #endregion
    [SerializeField] private int _NumberOfNpcs = 30; //Number of Npcs spawned at start of game

    private const string mNetUsersPath = "NetUsers/";
    private const string mRandomPath = "RandomPos";
    private const string mManPath = "Man";
    private const string mWomanPath = "Woman";

    protected override void Awake()
    {
        // Base setup runs before the spawn loop.
        base.Awake();
        SpawnNpcs(_NumberOfNpcs);
    }

    public void SpawnNpcOnSpecificPositionWithDelay(Transform spawnPoint, float delay)
    {
        StartCoroutine(SpawnNpcInSpecificPos(spawnPoint,delay));
    }

    /// <summary>
    /// Spawning n Npcs [visual only] that move inside the ground area
    /// </summary>
    private void SpawnNpcs(int n )
    {
        for (int i = 0; i < n; i++)
        {
            // Integer Random.Range excludes its maximum, so this returns 0 or 1: an even choice
            // between the two prefabs.
            int rndNpc = Random.Range(0, 2);
            // Batch NPCs load from the folder, the RandomPos prefix and then Man or Woman, for
            // example NetUsers/RandomPosMan. The delayed spawn path leaves out RandomPos.
            string path = mNetUsersPath + mRandomPath;
            if (rndNpc == 0)
            {
                path += mManPath;
            }
            else
            {
                path += mWomanPath;
            }
            // New NPCs are parented under the spawner's transform.
            GameObject npc = Instantiate(Resources.Load<GameObject>(path),transform);
            npc.GetComponent<NpcMoveHandler>().enabled = true;
            npc.GetComponent<NpcMoveHandler>().MoveArea = _Ground;
           
        }
    }

    private IEnumerator SpawnNpcInSpecificPos(Transform spawnPoint,float delay)
    {
        yield return new WaitForSeconds(delay);
        int rndNpc = Random.Range(0, 2);
        string path = mNetUsersPath;
        if (rndNpc == 0)
        {
            path += mManPath;
        }
        else
        {
            path += mWomanPath;
        }

        GameObject npc = Instantiate(Resources.Load<GameObject>(path), transform);
        // The NPC keeps the spawn point's x, is placed 3 units back on z, and sits at a fixed
        // height of -3.
        npc.transform.position = new Vector3(spawnPoint.position.x, -3f, spawnPoint.position.z - 3);
        npc.GetComponent<NpcMoveHandler>().enabled = true;
        npc.GetComponent<NpcMoveHandler>().MoveArea = _Ground;

        // Five seconds after the NPC appears, the spawn point's object is set active again.
        yield return new WaitForSeconds(5f);
        spawnPoint.gameObject.SetActive(true);
    }
}
