// Stand-in for the engine's scene management (UnityEngine.SceneManagement). Scenes are the host's
// data: a scene here is a name and its root objects. A load finishes on the next frame and raises
// sceneLoaded, in whose handlers the host builds the scene's objects; an unload destroys them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    internal sealed class SceneData
    {
        internal static int sNextHandle;
        internal readonly int Handle = ++sNextHandle;
        internal string Name;
        internal bool Loaded;
        internal readonly List<GameObject> Roots = new List<GameObject>();
    }

    public struct Scene
    {
        readonly SceneData mData;

        internal Scene(SceneData data) { mData = data; }

        public string name => mData?.Name;
        public bool isLoaded => mData != null && mData.Loaded;
    }

    public static class SceneManager
    {
        static readonly List<SceneData> sScenes = new List<SceneData>();
        static readonly List<(SceneData scene, LoadSceneMode mode, AsyncOperation op)> sPendingLoads = new List<(SceneData, LoadSceneMode, AsyncOperation)>();
        static SceneData sActive;
        static SceneData sBuilding;      // the scene whose sceneLoaded handlers are running

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static event Action<Scene> sceneUnloaded;

        // New root objects go to the scene being loaded while its handlers run, else to the active one.
        internal static SceneData SceneForNewObjects => sBuilding ?? sActive;

        // Starts over with one loaded scene, the boot scene, and no handlers.
        internal static void Reset(string bootScene)
        {
            sScenes.Clear();
            sPendingLoads.Clear();
            sceneLoaded = null;
            sceneUnloaded = null;
            sActive = new SceneData { Name = bootScene, Loaded = true };
            sScenes.Add(sActive);
            sBuilding = null;
        }

        public static Scene GetActiveScene() => new Scene(sActive);

        public static bool SetActiveScene(Scene scene)
        {
            SceneData data = sScenes.FirstOrDefault(s => s.Name == scene.name);
            if (data == null) return false;
            sActive = data;
            return true;
        }

        public static Scene GetSceneByName(string name) => new Scene(sScenes.FirstOrDefault(s => s.Name == name));

        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);

        public static void LoadScene(string sceneName, LoadSceneMode mode) => LoadSceneAsync(sceneName, mode);

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            var op = new AsyncOperation();
            sPendingLoads.Add((new SceneData { Name = sceneName }, mode, op));
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName)
        {
            SceneData scene = sScenes.FirstOrDefault(s => s.Name == sceneName);
            if (scene == null) throw new ArgumentException("Scene to unload is invalid");
            Unload(scene);
            return new AsyncOperation { isDone = true };
        }

        static void Unload(SceneData scene)
        {
            foreach (GameObject root in scene.Roots.ToArray()) Lifecycle.DestroyNow(root);
            scene.Loaded = false;
            sScenes.Remove(scene);
            if (sActive == scene) sActive = sScenes.FirstOrDefault();
            sceneUnloaded?.Invoke(new Scene(scene));
        }

        // Player loop: the loads asked for in the last frame finish now.
        internal static void FinishLoads()
        {
            var loads = sPendingLoads.ToArray();
            sPendingLoads.Clear();
            foreach (var (scene, mode, op) in loads)
            {
                if (mode == LoadSceneMode.Single)
                {
                    foreach (SceneData other in sScenes.ToArray()) Unload(other);
                }
                scene.Loaded = true;
                sScenes.Add(scene);
                if (mode == LoadSceneMode.Single || sActive == null) sActive = scene;
                sBuilding = scene;
                try
                {
                    sceneLoaded?.Invoke(new Scene(scene), mode);
                }
                finally
                {
                    sBuilding = null;
                }
                op.isDone = true;
            }
        }
    }
}
