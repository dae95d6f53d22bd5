// Stand-in for the engine's GameObject: a named node of the scene tree holding components, with
// SetActive and the engine messages that follow it, component lookups and the static Find calls.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal SceneRecord sceneRecord;   // kept on root objects; null for a prefab (an asset)
        internal bool activeInTree;
        bool isActive = true;

        public GameObject(string name) : this(Engine.SceneForNewObject(), name) { }

        internal GameObject(SceneRecord scene, string name)
        {
            this.name = name;
            // Each new object gets a RectTransform as its first component in this stub, where
            // Unity gives a new GameObject a plain Transform.
            components.Add(new RectTransform { gameObject = this });
            sceneRecord = scene;
            activeInTree = true;
            if (scene != null) scene.roots.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public GameObject gameObject { get { return this; } }

        public string tag { get; set; } = "Untagged";

        public bool activeSelf { get { return isActive; } internal set { isActive = value; } }

        public bool activeInHierarchy { get { return activeInTree; } }

        public Scene scene { get { return new Scene(transform.root.gameObject.sceneRecord); } }

        public void SetActive(bool value)
        {
            if (isActive == value) return;
            isActive = value;
            Engine.RefreshActive(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type componentType)
        {
            Component c = AddComponentInternal(componentType);
            if (c is Behaviour b && Engine.IsLive(this)) Engine.Wake(b);
            return c;
        }

        internal Component AddComponentInternal(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            return c;
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T t) found.Add(t);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            foreach (Component c in go.components)
                if (c is T t) found.Add(t);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, includeInactive, found);
        }

        // Active objects of loaded scenes only.
        public static GameObject Find(string name)
        {
            // Only an exact name match is found here, while Unity's GameObject.Find also accepts a
            // hierarchy path with '/' separators.
            foreach (GameObject go in Engine.LiveObjects())
                if (go.name == name) return go;
            return null;
        }
    }
}
