// Stand-in for Unity (part: UnityEngine.SceneManagement). Not the real engine: scenes are builder
// callbacks the host registers (EngineHost.RegisterScene); loading runs at the end of the frame.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public struct Scene
    {
        readonly string _name; readonly int _index;
        internal Scene(string name, int index) { _name = name; _index = index; }
        public string name => _name;
        public int buildIndex => _name == null ? -1 : _index;
        public string path => _name == null ? "" : "Assets/Scenes/" + _name + ".unity";
        public bool isLoaded => _name != null && _name == SceneManager.s_active._name;
        public bool IsValid() => _name != null;
        public GameObject[] GetRootGameObjects() => new List<GameObject>(EngineHost.SceneObjects).ToArray();
        public static bool operator ==(Scene a, Scene b) => a._name == b._name;
        public static bool operator !=(Scene a, Scene b) => a._name != b._name;
        public override bool Equals(object o) => o is Scene s && s == this;
        public override int GetHashCode() => _name?.GetHashCode() ?? 0;
    }

    public static class SceneManager
    {
        internal static Scene s_active;
        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
        public static int sceneCount => s_active.IsValid() ? 1 : 0;
        public static int sceneCountInBuildSettings => Engine.buildOrder.Count;
        public static Scene GetActiveScene() => s_active;
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode)
        {
            Engine.pendingScene = sceneName;
            Engine.pendingMode = mode;
        }
        public static void LoadScene(int sceneBuildIndex) => LoadScene(sceneBuildIndex, LoadSceneMode.Single);
        public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= Engine.buildOrder.Count) { Debug.LogError($"Scene with build index {sceneBuildIndex} couldn't be loaded"); return; }
            LoadScene(Engine.buildOrder[sceneBuildIndex], mode);
        }
        internal static void RaiseLoaded(Scene scene, LoadSceneMode mode)
        {
            var h = sceneLoaded;
            if (h == null) return;
            foreach (UnityAction<Scene, LoadSceneMode> d in h.GetInvocationList())
            {
                try { d(scene, mode); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }
        internal static void Reset() { sceneLoaded = null; s_active = default; }
    }
}
