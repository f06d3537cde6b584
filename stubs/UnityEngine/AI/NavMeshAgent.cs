// Stand-in for the engine's navigation agent, obstacle and path (UnityEngine.AI): with no nav mesh, the
// agent walks its transform straight to its destination at `speed`, stepped once per frame by the
// player loop through NavMeshAgent.StepAll.
using System.Linq;

namespace UnityEngine.AI
{
    public partial class NavMeshAgent : Behaviour
    {
        [SerializeField] float m_Speed = 3.5f;
        [SerializeField] float m_Acceleration = 8f;
        [SerializeField] float m_StoppingDistance;

        // Path state; a copy made by Instantiate starts without a path.
        [System.NonSerialized] bool mHasPath;
        [System.NonSerialized] bool mStopped;
        [System.NonSerialized] Vector3 mDestination;
        [System.NonSerialized] Vector3 mVelocity;

        public float speed { get => m_Speed; set => m_Speed = value; }

        // Kept for the game to read back; the straight walk reaches full speed at once.
        public float acceleration { get => m_Acceleration; set => m_Acceleration = value; }

        public float stoppingDistance { get => m_StoppingDistance; set => m_StoppingDistance = value; }

        // Every point counts as on the nav mesh, so an enabled agent on an active object is on it.
        public bool isOnNavMesh => Active;

        // Paths are found at once.
        public bool pathPending => false;

        public bool hasPath => Active && mHasPath;

        public Vector3 velocity
        {
            get => Active ? mVelocity : Vector3.zero;
            set { if (Active) mVelocity = value; }
        }

        // With no path the engine reports the agent's own position.
        public Vector3 destination
        {
            get => hasPath ? mDestination : (transform != null ? transform.position : Vector3.zero);
            set => SetDestination(value);
        }

        public float remainingDistance
        {
            get
            {
                if (!Check("GetRemainingDistance")) return float.PositiveInfinity;
                return mHasPath ? Vector3.Distance(transform.position, mDestination) : 0f;
            }
        }

        public bool isStopped
        {
            get => Check("isStopped") && mStopped;
            set { if (Check("isStopped")) mStopped = value; }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!Check("SetDestination")) return false;
            mDestination = target;
            mHasPath = true;
            return true;
        }

        public void ResetPath()
        {
            if (!Check("ResetPath")) return;
            mHasPath = false;
        }

        // Moves the agent to the point and drops its path; an inactive agent stays where it is.
        public bool Warp(Vector3 newPosition)
        {
            if (!Active) return false;
            transform.position = newPosition;
            mHasPath = false;
            mVelocity = Vector3.zero;
            return true;
        }

        bool Active => enabled && !mDestroyed && gameObject != null && gameObject.activeInHierarchy;

        bool Check(string member)
        {
            if (Active) return true;
            Debug.LogError("\"" + member + "\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        // One frame of movement for every agent. An inactive agent loses its path, as a disabled
        // agent leaves the crowd in the engine.
        internal static void StepAll(float deltaTime)
        {
            foreach (GameObject go in Lifecycle.LiveObjects())
            {
                foreach (NavMeshAgent agent in go.ComponentList.OfType<NavMeshAgent>().ToArray())
                {
                    if (agent.mDestroyed) continue;
                    if (!agent.Active)
                    {
                        agent.mHasPath = false;
                        agent.mVelocity = Vector3.zero;
                        continue;
                    }
                    agent.Step(deltaTime);
                }
            }
        }

        void Step(float deltaTime)
        {
            mVelocity = Vector3.zero;
            if (!mHasPath || mStopped || deltaTime <= 0f) return;
            Vector3 position = transform.position;
            Vector3 toTarget = mDestination - position;
            float distance = toTarget.magnitude;
            float travel = distance - m_StoppingDistance;
            if (travel > 0f)
            {
                float move = m_Speed * deltaTime < travel ? m_Speed * deltaTime : travel;
                Vector3 step = toTarget / distance * move;
                transform.position = position + step;
                mVelocity = step / deltaTime;
                distance -= move;
            }
            // Reaching the end point itself completes the path; stopping short of it keeps it.
            if (distance <= 1e-4f) mHasPath = false;
        }
    }

    public partial class NavMeshObstacle : Behaviour
    {
    }

    // A path the game only declares a field of.
    public partial class NavMeshPath
    {
    }
}
