// Not an engine type: the host's hooks into this stand-in engine, used by the player and the tests.
// It registers scene builders, runs the frame loop on the simulated clock (Frame, Run), sends
// the application focus/pause messages, makes prefabs (GameObjects in no scene) and resets all.
// Internally it keeps the scenes, the script registry, invokes and deferred destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        // ---- Host hooks ----

        public static void RegisterScene(string name, Action build) { builders[name] = build; }

        // The loaded scenes, in load order (the DontDestroyOnLoad scene included once used).
        public static Scene[] Scenes { get { return loadedScenes.ConvertAll(s => new Scene(s)).ToArray(); } }

        // A GameObject that belongs to no scene (an asset): it gets no messages and is never found.
        // Give a parent to make a child of a prefab, asset-side from the start.
        public static GameObject CreatePrefab(string name, Transform parent = null)
        {
            GameObject go = new GameObject(null, name);
            if (parent != null) go.transform.SetParentInternal(parent);
            return go;
        }

        public static void Frame(float dt = 1f / 30f)
        {
            ProcessPending();
            Time.Advance(dt);
            RunStarts();
            MouseEvents.Send();
            RunUpdates();
            RunInvokes();
            Coroutine.RunPhase(false);
            atEndOfFrame = true;
            Coroutine.RunPhase(true);
            atEndOfFrame = false;
            // An object queued by DestroyLater, even with no delay, stays alive through this
            // frame's WaitForEndOfFrame phase, so those coroutines still run and see it. The
            // engine completes a zero-delay destroy after the Update loop and before rendering,
            // which is ahead of that phase.
            RunDestroys();
            Input.EndFrame();
        }

        // Frames until that much simulated (unscaled) time has passed.
        public static void Run(float seconds, float dt = 1f / 30f)
        {
            double end = Time.unscaledNow + seconds;
            while (Time.unscaledNow < end - 1e-6)
                Frame((float)Math.Min(dt, end - Time.unscaledNow));
        }

        public static void ApplicationFocus(bool focus) { SendToAll("OnApplicationFocus", focus); }

        public static void ApplicationPause(bool pause) { SendToAll("OnApplicationPause", pause); }

        // Destroys everything without messages and clears scenes, queues and the clock; builders stay.
        public static void Reset()
        {
            foreach (SceneRecord s in loadedScenes)
                foreach (GameObject root in s.roots)
                    foreach (GameObject go in Subtree(root)) MarkDestroyed(go);
            loadedScenes.Clear();
            activeScene = building = dontDestroyScene = null;
            pending.Clear();
            invokes.Clear();
            destroyQueue.Clear();
            Coroutine.running.Clear();
            updaters.Clear();
            toStart.Clear();
            awake.Clear();
            Time.Reset();
            Input.Reset();
            Application.quitRequested = false;
            MouseEvents.Reset();
            SceneManager.ClearEvents();
        }

        // ---- Messages ----

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // An instance method of that name, of any visibility, on the type or a base type.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.ContainsGenericParameters) { found = m; break; }
            methods[(type, name)] = found;
            return found;
        }

        internal static void Send(Behaviour b, string message, params object[] args)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null) return;
            try
            {
                object result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
                // Any message whose method returns IEnumerator is started as a coroutine here,
                // Awake and Update included; an Update written that way goes through Send each
                // frame and starts a new coroutine every time. The engine allows this only for
                // Start and some event messages, and it logs an error for Awake or Update written
                // as coroutines.
                if (result is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
            catch (Exception e) { LogException(e); }
        }

        // Like the engine's console: the fault is printed and the loop goes on.
        internal static void LogException(Exception e)
        {
            string at = e.TargetSite == null ? "" : " (at " + e.TargetSite.DeclaringType?.Name + "." + e.TargetSite.Name + ")";
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + at);
        }

        static Action MakeAction(Behaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null) return null;
            if (m.ReturnType == typeof(void) && m.GetParameters().Length == 0)
                return (Action)m.CreateDelegate(typeof(Action), b);
            return () => Send(b, message);
        }

        static void SendToAll(string message, params object[] value)
        {
            foreach (Behaviour b in awake.ToArray())
                if (!b.destroyed && b.isActiveAndEnabled) Send(b, message, value);
        }

        // ---- Scripts: Awake / OnEnable / Start / Update ----

        static readonly List<Behaviour> awake = new List<Behaviour>(), toStart = new List<Behaviour>();
        static readonly List<Behaviour> updaters = new List<Behaviour>();
        static Behaviour[] snapshot = new Behaviour[64];

        internal static bool IsLive(GameObject go)
        {
            SceneRecord s = go.transform.root.gameObject.sceneRecord;
            return go.activeInTree && s != null && s.loaded;
        }

        // Awake, then OnEnable if enabled; the script is then registered for Start and the loop.
        internal static void Wake(Behaviour b)
        {
            if (b.awoken || b.destroyed) return;
            b.awoken = true;
            awake.Add(b);
            toStart.Add(b);
            if ((b.update = MakeAction(b, "Update")) != null) updaters.Add(b);
            Send(b, "Awake");
            if (b.enabledSelf && !b.destroyed && b.gameObject.activeInTree) Send(b, "OnEnable");
        }

        // Recomputes activeInHierarchy under go, then (in a loaded scene) wakes scripts that became
        // active for the first time, sends OnEnable to the others that became active and OnDisable
        // to those that went inactive (their coroutines stop).
        internal static void RefreshActive(GameObject go)
        {
            Transform p = go.transform.parent;
            HashSet<GameObject> changed = new HashSet<GameObject>();
            Recompute(go, p == null || p.gameObject.activeInTree, changed);
            SceneRecord s = go.transform.root.gameObject.sceneRecord;
            if (s == null || !s.loaded) return;
            foreach (GameObject node in Subtree(go))
            {
                bool became = changed.Contains(node);
                foreach (Component c in node.components.ToArray())
                {
                    if (!(c is Behaviour b) || b.destroyed) continue;
                    if (node.activeInTree)
                    {
                        if (!b.awoken) Wake(b);
                        else if (became && b.enabledSelf) Send(b, "OnEnable");
                    }
                    else if (became && b.awoken)
                    {
                        if (b.enabledSelf) Send(b, "OnDisable");
                        if (b is MonoBehaviour mb) mb.StopAllCoroutines();
                    }
                }
            }
        }

        static void Recompute(GameObject go, bool parentActive, HashSet<GameObject> changed)
        {
            bool now = parentActive && go.activeSelf;
            if (now != go.activeInTree) changed.Add(go);
            go.activeInTree = now;
            foreach (Transform child in go.transform.children)
                Recompute(child.gameObject, now, changed);
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go, list);
            return list;
        }

        static void AddSubtree(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform child in go.transform.children) AddSubtree(child.gameObject, list);
        }

        // Active objects of loaded scenes, each tree in order.
        internal static IEnumerable<GameObject> LiveObjects()
        {
            foreach (SceneRecord s in loadedScenes.ToArray())
                if (s.loaded)
                    foreach (GameObject root in s.roots.ToArray())
                        foreach (GameObject go in Subtree(root))
                            if (go.activeInTree) yield return go;
        }

        static void RunStarts()
        {
            for (int i = 0; i < toStart.Count; i++)
            {
                Behaviour b = toStart[i];
                if (b.destroyed || b.started || !b.enabledSelf || !b.gameObject.activeInTree) continue;
                b.started = true;
                Send(b, "Start");
            }
            toStart.RemoveAll(b => b.started || b.destroyed);
        }

        static void RunUpdates()
        {
            int n = updaters.Count;
            if (snapshot.Length < n) snapshot = new Behaviour[n * 2];
            updaters.CopyTo(snapshot);
            for (int i = 0; i < n; i++)
            {
                Behaviour b = snapshot[i];
                snapshot[i] = null;
                if (b.destroyed || !b.started || !b.enabledSelf || !b.gameObject.activeInTree) continue;
                try { b.update(); }
                catch (Exception e) { LogException(e); }
            }
        }

        // ---- Invoke / InvokeRepeating ----

        sealed class Invocation
        {
            internal MonoBehaviour target;
            internal string method;
            internal double due;
            internal float rate;
            internal bool cancelled;
        }

        static readonly List<Invocation> invokes = new List<Invocation>();

        internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
        {
            invokes.Add(new Invocation { target = target, method = method, due = Time.now + time, rate = rate });
        }

        internal static void CancelInvokes(MonoBehaviour target, string method)
        {
            foreach (Invocation i in invokes)
                if (ReferenceEquals(i.target, target) && i.method == method) i.cancelled = true;
        }

        static void RunInvokes()
        {
            int n = invokes.Count;
            for (int k = 0; k < n; k++)
            {
                Invocation i = invokes[k];
                if (i.target.destroyed) i.cancelled = true;
                if (i.cancelled || Time.now + 1e-4 < i.due) continue;
                if (i.rate < 0) i.cancelled = true;
                else i.due += i.rate;
                MethodInfo m = FindMethod(i.target.GetType(), i.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
                else
                {
                    try { m.Invoke(i.target, null); }
                    catch (TargetInvocationException e) { LogException(e.InnerException); }
                    catch (Exception e) { LogException(e); }
                }
            }
            invokes.RemoveAll(i => i.cancelled);
        }

        // ---- Destroy ----

        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        internal static bool atEndOfFrame;
        static bool anyDestroyed;

        internal static void DestroyLater(Object obj, float t) { destroyQueue.Add((obj, Time.now + t)); }

        static void RunDestroys()
        {
            if (destroyQueue.Count > 0)
            {
                List<(Object obj, double due)> due = destroyQueue.FindAll(d => d.due <= Time.now + 1e-4);
                destroyQueue.RemoveAll(d => d.due <= Time.now + 1e-4);
                foreach ((Object obj, double _) in due) DestroyNow(obj);
            }
            if (!anyDestroyed) return;
            anyDestroyed = false;
            Predicate<Behaviour> gone = b => b.destroyed;
            awake.RemoveAll(gone);
            toStart.RemoveAll(gone);
            updaters.RemoveAll(gone);
        }

        // OnDisable (if it was enabled and active) for each script of the object and its children;
        // then they are all destroyed and leave the tree.
        internal static void DestroyNow(Object obj)
        {
            // Only OnDisable is sent and no script ever gets OnDestroy here, whereas the engine
            // calls OnDestroy on each awoken script of a destroyed object or component, including
            // when its scene unloads.
            if ((object)obj == null || obj.destroyed) return;
            if (obj is GameObject go)
            {
                List<GameObject> nodes = Subtree(go);
                foreach (GameObject node in nodes)
                    foreach (Component c in node.components.ToArray())
                        if (c is Behaviour b && b.awoken && b.enabledSelf && node.activeInTree && !b.destroyed) Send(b, "OnDisable");
                GameObject root = go.transform.root.gameObject;
                if (root == go) go.sceneRecord?.roots.Remove(go);
                go.transform.SetParentInternal(null);
                foreach (GameObject node in nodes) MarkDestroyed(node);
            }
            else if (obj is Transform)
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
            else if (obj is Component comp)
            {
                if (comp is Behaviour b && b.awoken && b.enabledSelf && comp.gameObject.activeInTree) Send(b, "OnDisable");
                comp.gameObject.components.Remove(comp);
                comp.destroyed = anyDestroyed = true;
            }
            else obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = anyDestroyed = true;
            foreach (Component c in go.components) c.destroyed = true;
        }

        // ---- Scenes ----

        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly List<SceneRecord> loadedScenes = new List<SceneRecord>();
        internal static SceneRecord activeScene, building, dontDestroyScene;

        sealed class PendingScene
        {
            internal string name;
            internal LoadSceneMode mode;
            internal AsyncOperation op;
            internal SceneRecord unload;
        }

        static readonly List<PendingScene> pending = new List<PendingScene>();

        internal static void QueueLoad(string name, LoadSceneMode mode, AsyncOperation op) { pending.Add(new PendingScene { name = name, mode = mode, op = op }); }

        internal static void QueueUnload(SceneRecord scene, AsyncOperation op) { pending.Add(new PendingScene { unload = scene, op = op }); }

        // Where a new GameObject goes: the scene being built, else the active scene.
        internal static SceneRecord SceneForNewObject()
        {
            if (building != null) return building;
            if (activeScene == null)
            {
                activeScene = new SceneRecord("Untitled") { loaded = true };
                loadedScenes.Add(activeScene);
            }
            return activeScene;
        }

        // Puts an Instantiate copy under its parent, or as a root of the current scene.
        internal static void Place(GameObject copy, Transform parent)
        {
            if (parent != null) copy.transform.SetParentInternal(parent);
            else
            {
                copy.sceneRecord = SceneForNewObject();
                copy.sceneRecord.roots.Add(copy);
            }
        }

        // After a reparent: keeps the scenes' root lists right.
        internal static void Reroot(GameObject go, SceneRecord oldScene)
        {
            oldScene?.roots.Remove(go);
            if (go.transform.parent == null) go.sceneRecord?.roots.Add(go);
        }

        internal static void KeepOnLoad(GameObject root)
        {
            if (dontDestroyScene == null)
            {
                dontDestroyScene = new SceneRecord("DontDestroyOnLoad") { loaded = true };
                loadedScenes.Add(dontDestroyScene);
            }
            SceneRecord old = root.sceneRecord;
            if (old == null || old == dontDestroyScene) return;
            old.roots.Remove(root);
            root.sceneRecord = dontDestroyScene;
            dontDestroyScene.roots.Add(root);
            if (!old.loaded) old.keptOnLoad.Add(root);
        }

        // Loads and unloads queued since the last frame, in order; an async load waits at 0.9
        // until allowSceneActivation, holding back the ones queued after it.
        static void ProcessPending()
        {
            int n = pending.Count, done = 0;
            for (; done < n; done++)
            {
                PendingScene p = pending[done];
                if (p.unload != null) Unload(p.unload);
                else if (p.op != null && (p.op.progress < 0.9f || !p.op.allowSceneActivation))
                {
                    // Progress climbs by a fixed 0.3 a frame whatever the scene holds: 0.3, 0.6,
                    // then 0.9 on the third frame. If activation is allowed, the scene is built on
                    // the fourth. The engine's progress follows the real loading instead.
                    p.op.progress = Math.Min(0.9f, p.op.progress + 0.3f);
                    break;
                }
                else Build(p.name, p.mode);
                if (p.op != null)
                {
                    p.op.progress = 1f;
                    p.op.isDone = true;
                }
            }
            pending.RemoveRange(0, done);
        }

        static void Build(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
            {
                foreach (SceneRecord s in loadedScenes.ToArray())
                    if (s != dontDestroyScene) Unload(s);
                activeScene = null;
            }
            SceneRecord scene = new SceneRecord(name);
            loadedScenes.Add(scene);
            if (activeScene == null) activeScene = scene;
            builders.TryGetValue(name, out Action build);
            // The engine refuses a scene name it does not have, logging an error and loading
            // nothing. Here, such a name still unloads the other scenes in Single mode and then
            // loads an empty scene.
            if (build == null) Console.WriteLine("Engine: no builder registered for scene '" + name + "'; it loads empty.");
            SceneRecord outer = building;
            building = scene;
            try { build?.Invoke(); }
            catch (Exception e) { LogException(e); }
            finally { building = outer; }
            scene.loaded = true;
            List<GameObject> roots = new List<GameObject>(scene.roots);
            roots.AddRange(scene.keptOnLoad);
            foreach (GameObject root in roots)
                if (!root.destroyed) RefreshActive(root);
            SceneManager.RaiseSceneLoaded(new Scene(scene), mode);
        }

        static void Unload(SceneRecord scene)
        {
            if (!loadedScenes.Contains(scene)) return;
            foreach (GameObject root in scene.roots.ToArray()) DestroyNow(root);
            scene.loaded = false;
            loadedScenes.Remove(scene);
            if (activeScene == scene) activeScene = loadedScenes.FindLast(s => s != dontDestroyScene);
        }
    }
}
