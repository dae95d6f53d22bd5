// Stand-in for the engine's UnityEngine.SceneManagement: Scene, LoadSceneMode and SceneManager.
// Loads and unloads are queued and carried out at the start of the next frame by Engine.Frame; a
// scene is built by the builder the player registered for its name (Engine.RegisterScene).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    internal sealed class SceneRecord
    {
        internal readonly string name;
        internal readonly List<GameObject> roots = new List<GameObject>();
        internal readonly List<GameObject> keptOnLoad = new List<GameObject>();
        internal bool loaded;

        internal SceneRecord(string name) { this.name = name; }
    }

    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        internal readonly SceneRecord record;

        internal Scene(SceneRecord record) { this.record = record; }

        public string name { get { return record?.name; } }
        public bool isLoaded { get { return record != null && record.loaded; } }
        /// <summary>
        /// An invalid Scene, such as the default one GetSceneByName returns when no loaded scene
        /// has the name, gives an empty array in this stub, while the engine throws an
        /// ArgumentException for an invalid scene.
        /// </summary>
        public GameObject[] GetRootGameObjects() { return record == null ? new GameObject[0] : record.roots.ToArray(); }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }

        public static void LoadScene(string sceneName, LoadSceneMode mode) { Engine.QueueLoad(sceneName, mode, null); }

        public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
        {
            AsyncOperation op = new AsyncOperation();
            Engine.QueueLoad(sceneName, mode, op);
            return op;
        }

        public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

        public static AsyncOperation UnloadSceneAsync(Scene scene)
        {
            if (!scene.isLoaded)
            {
                Debug.LogError("Scene to unload is invalid");
                return null;
            }
            AsyncOperation op = new AsyncOperation();
            Engine.QueueUnload(scene.record, op);
            return op;
        }

        public static Scene GetSceneByName(string name)
        {
            foreach (SceneRecord s in Engine.loadedScenes)
                if (s.name == name) return new Scene(s);
            return default(Scene);
        }

        internal static void RaiseSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            if (sceneLoaded == null) return;
            foreach (Action<Scene, LoadSceneMode> handler in sceneLoaded.GetInvocationList())
            {
                try { handler(scene, mode); }
                catch (Exception e) { Engine.LogException(e); }
            }
        }

        internal static void ClearEvents() { sceneLoaded = null; }
    }
}
