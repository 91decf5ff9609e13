// Stand-in for UnityEngine.GameObject (Unity engine): components, activation, tags, Find by name, path and tag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfValue = true;
        internal string tagValue = "Untagged";
        internal bool dontDestroy;
        internal bool isAsset;
        internal bool wasActive;
        readonly Transform transformValue;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, false)
        {
            EngineLoop.Activate(this);
        }

        internal GameObject(string name, bool building)
        {
            this.name = name;
            isAsset = EngineLoop.BuildingAsset;
            // Every GameObject here gets a RectTransform, unlike Unity, where only UI objects have
            // one and all others get a plain Transform.
            transformValue = new RectTransform();
            AttachComponent(transformValue);
            EngineLoop.Register(this);
        }

        public Transform transform { get { return transformValue; } }

        public GameObject gameObject { get { return this; } }

        public int layer { get; set; }

        public string tag
        {
            get { return tagValue; }
            // Any string is stored as the tag in this stub, unlike Unity, which throws for a tag
            // that is not defined in the tag list.
            set { tagValue = value; }
        }

        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform p = transformValue.parent;
                return p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            activeSelfValue = value;
            EngineLoop.Activate(this);
        }

        internal void AttachComponent(Component c)
        {
            c.owner = this;
            c.name = name;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            if (type == typeof(Transform) || type == typeof(RectTransform)) return transformValue;
            Component c = (Component)Activator.CreateInstance(type);
            AttachComponent(c);
            EngineLoop.Activate(this);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> list = new List<T>();
            foreach (Component c in components)
                if (!c.destroyed && c is T t) list.Add(t);
            return list.ToArray();
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }

        public void SendMessage(string methodName, object value)
        {
            bool found = false;
            foreach (Component c in components.ToArray())
                if (c is MonoBehaviour mb && EngineLoop.CallByName(mb, methodName, value)) found = true;
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.Trim('/').Split('/');
                foreach (GameObject go in EngineLoop.SceneObjects())
                    if (go.activeInHierarchy && go.name == parts[parts.Length - 1] && PathEndsWith(go.transform, parts, name.StartsWith("/")))
                        return go;
                return null;
            }
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.activeInHierarchy && go.name == name) return go;
            return null;
        }

        static bool PathEndsWith(Transform t, string[] parts, bool fromRoot)
        {
            for (int i = parts.Length - 1; i >= 0; i--, t = t.parent)
                if (t == null || t.name != parts[i]) return false;
            return !fromRoot || t == null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
                if (go.activeInHierarchy && go.tagValue == tag) return go;
            return null;
        }
    }
}
