using UnityEngine;
using UnityEngine.AI;

public class PlayerMoveHandler : MonoBehaviour
{
    [SerializeField] private NavMeshAgent _NavMeshAgent;
    // Update is called once per frame
    void Update()
    {
        //Moves player to location of touch/ mouseclick
        if(Input.GetMouseButton(0))
        {
            RaycastHit hit; Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // A click that hits no collider leaves the current destination unchanged.
            if(Physics.Raycast(ray,out hit, Mathf.Infinity))
            {
                _NavMeshAgent.destination = hit.point;
            }
        }
    }

    /// <summary>
    /// Control the NPCs when collided with player
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter(Collision collision)
    {
        Debug.Log("Enter" + collision.gameObject.name);
        NpcMoveHandler npc = collision.gameObject.GetComponent<NpcMoveHandler>();
        // Only objects with an NpcMoveHandler are paused; other collisions are only logged.
        if(npc)
        {
            npc.SetMovement(false);
        }
    }

    /// <summary>
    /// Control the NPCs when exit collision with player
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionExit(Collision collision)
    {
        Debug.Log("Exit"+ collision.gameObject.name);
        NpcMoveHandler npc = collision.gameObject.GetComponent<NpcMoveHandler>();
        if (npc)
        {
            npc.SetMovement(true);
        }
    }
}
