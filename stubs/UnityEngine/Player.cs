// Stand-in-only player loop (UnityEngine): the host part (the example, the tests) runs the game
// frame by frame. A frame: scene loads finish, pending Starts, Update, coroutines and Invoke,
// navigation agents, LateUpdate, OnGUI, end-of-frame coroutines, then the destroys that are due.
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Player
    {
        // Destroys everything and starts over in a single boot scene at time zero.
        public static void Reset(string bootScene = "Boot")
        {
            foreach (GameObject go in Lifecycle.LiveObjects())
            {
                if (go.transform.parent == null) Lifecycle.DestroyNow(go);
            }
            Lifecycle.Reset();
            Coroutines.Reset();
            Resources.Reset();
            Input.Reset();
            Purchasing.TestStore.Reset();
            SceneManager.Reset(bootScene);
            Time.time = 0f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
        }

        public static void RunFrame(float deltaTime = 1f / 60f)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            SceneManager.FinishLoads();
            Lifecycle.RunStarts();
            Lifecycle.Broadcast("Update");
            Coroutines.Resume(false);
            NavMeshAgent.StepAll(deltaTime);
            Lifecycle.Broadcast("LateUpdate");
            Lifecycle.Broadcast("OnGUI");
            Coroutines.Resume(true);
            Lifecycle.RunDestroys();
            Input.EndFrame();
        }

        public static void RunFrames(int count, float deltaTime = 1f / 60f)
        {
            for (int i = 0; i < count; i++) RunFrame(deltaTime);
        }
    }
}
