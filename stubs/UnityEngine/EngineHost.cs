// Stand-in for Unity (part: the host side). Not the real engine: this is what a console host or a
// test calls to do Unity's job - register scene builders, make prefab assets, step frames, reset.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        // When false, Debug.Log/LogWarning are dropped; errors and exceptions still go to stderr.
        public static bool LogToConsole = true;

        public static void RegisterScene(string name, Action build)
        {
            Engine.builders[name] = build;
        }

        // An asset GameObject: it and everything parented under it never get lifecycle messages,
        // are not found by scene searches and survive scene loads; Instantiate makes scene copies.
        public static GameObject NewPrefab(string name)
        {
            var go = new GameObject(name);
            go._isAssetRoot = true;
            return go;
        }

        public static void LoadFirstScene(string name) => Engine.LoadSceneNow(name, LoadSceneMode.Single);

        public static void Frame() => Engine.Frame();

        public static void Reset()
        {
            Engine.ResetAll();
            Time.Reset();
            Input.Reset();
            PlayerPrefs.Reset();
            Application.Reset();
            SceneManager.Reset();
            RenderSettings.Reset();
            Screen.Reset();
            Random.InitState(0);
        }

        public static IEnumerable<GameObject> SceneObjects
        {
            get
            {
                foreach (var go in Engine.gameObjects.ToArray())
                    if (!go._destroyed && go.transform.parent == null && !go._isAssetRoot) yield return go;
            }
        }

        public static bool QuitRequested => Application.s_quit;
    }
}
