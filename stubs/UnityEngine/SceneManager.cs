// Stand-in for UnityEngine.SceneManagement: loading a scene destroys the roots that are not
// DontDestroyOnLoad and calls the builder that the start registered for it (StandInEngine.RegisterScene).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        public int buildIndex { get; internal set; }
        public string name { get; internal set; }
        public bool isLoaded { get { return buildIndex >= 0; } }
        public bool IsValid() { return buildIndex >= 0; }
        public GameObject[] GetRootGameObjects()
        {
            return GameObject.liveObjects.Where(g => g.transform.parent == null && !g.dontDestroyOnLoad && !g.destroyed).ToArray();
        }
    }

    public static class SceneManager
    {
        internal static readonly Dictionary<int, string> names = new Dictionary<int, string>();
        static Scene active = new Scene { buildIndex = -1, name = "" };
        static int pendingIndex = -1;
        static AsyncOperation pendingOperation;

        public static event Action<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCountInBuildSettings { get { return names.Count; } }
        public static Scene GetActiveScene() { return active; }

        public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
        /// <summary>
        /// The mode is ignored, so every load replaces the loaded roots as Single does and
        /// sceneLoaded always reports Single; in Unity, Additive loads the scene beside those
        /// already open.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { pendingIndex = sceneBuildIndex; }
        public static void LoadScene(string sceneName) { LoadScene(IndexOf(sceneName)); }
        /// <summary>
        /// The mode has no effect here either, unlike Unity.
        /// </summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) { LoadScene(IndexOf(sceneName)); }
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            pendingIndex = sceneBuildIndex;
            pendingOperation = new AsyncOperation();
            return pendingOperation;
        }
        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(IndexOf(sceneName)); }

        static int IndexOf(string sceneName)
        {
            if (StandInEngine.TryGetScene(sceneName, out int index)) return index;
            throw new ArgumentException("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }

        internal static void RunPendingLoad()
        {
            if (pendingIndex < 0) return;
            if (pendingOperation != null && !pendingOperation.allowSceneActivation) { pendingOperation.progressValue = 0.9f; return; }
            int index = pendingIndex;
            AsyncOperation op = pendingOperation;
            pendingIndex = -1; pendingOperation = null;
            LoadNow(index);
            op?.Complete();
        }

        internal static void LoadNow(int index)
        {
            Action build = StandInEngine.BuilderOf(index);
            if (build == null) throw new ArgumentException("Scene with build index " + index + " has no builder registered");
            foreach (GameObject go in GameObject.liveObjects.ToArray())
                if (!go.destroyed && go.transform.parent == null && !go.dontDestroyOnLoad) go.DestroyNow();
            active = new Scene { buildIndex = index, name = names.TryGetValue(index, out string n) ? n : "" };
            Time.LevelLoaded();
            Debug.Log("[scene] loading " + index + " " + active.name);
            build();
            sceneLoaded?.Invoke(active, LoadSceneMode.Single);
        }

        internal static void ResetAll()
        {
            names.Clear();
            active = new Scene { buildIndex = -1, name = "" };
            pendingIndex = -1; pendingOperation = null; sceneLoaded = null;
        }
    }
}
