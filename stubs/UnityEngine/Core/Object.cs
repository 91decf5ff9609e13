// Stand-in for UnityEngine.Object (Unity engine): names, Unity's null rule for destroyed objects,
// Instantiate (deep copy of a GameObject hierarchy and its components), Destroy at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        /// <summary>
        /// Uses the short type name, so a GameObject prints as "Cube (GameObject)"; Unity uses the
        /// full type name, as in "Cube (UnityEngine.GameObject)".
        /// </summary>
        public override string ToString() { return objectName + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)CloneObject(original, null, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return (T)CloneObject(original, parent, false);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T clone = (T)CloneObject(original, null, true, position, rotation);
            return clone;
        }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            EngineLoop.QueueDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            EngineLoop.DestroyNow(obj);
        }

        /// <summary>
        /// An object anywhere in a hierarchy marks its root to survive loads in this stub, unlike
        /// Unity, which accepts only root GameObjects or their components and otherwise warns and
        /// does nothing.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                if (typeof(T) == typeof(GameObject)) return go as T;
                foreach (Component c in go.components)
                    if (c is T t && (!(c is Behaviour b) || b.enabled)) return t;
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (GameObject go in EngineLoop.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is T t) list.Add(t);
            }
            return list.ToArray();
        }

        // ---- cloning ----

        static Object CloneObject(Object original, Transform parent, bool placed, Vector3 position = default, Quaternion rotation = default)
        {
            if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject sourceGo = original as GameObject ?? (original as Component)?.gameObject;
            if (sourceGo == null)
            {
                Object copy = (Object)Activator.CreateInstance(original.GetType());
                CopySerializedFields(original, copy, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject cloneGo = CloneTree(sourceGo, map);
            cloneGo.name = sourceGo.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component src && !(src is Transform))
                    CopySerializedFields(src, pair.Value, map);
            Transform t = cloneGo.transform;
            if (parent != null) t.SetParent(parent, placed);
            if (placed)
            {
                t.position = position;
                t.rotation = rotation;
            }
            EngineLoop.Activate(cloneGo);
            return original is GameObject ? cloneGo : map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(source.name, true);
            go.activeSelfValue = source.activeSelf;
            go.tagValue = source.tagValue;
            go.layer = source.layer;
            map[source] = go;
            map[source.transform] = go.transform;
            Transform st = source.transform;
            go.transform.localPosition = st.localPosition;
            go.transform.localRotation = st.localRotation;
            go.transform.localScale = st.localScale;
            if (st is RectTransform sr && go.transform is RectTransform dr)
            {
                dr.anchoredPosition3D = sr.anchoredPosition3D;
                dr.sizeDelta = sr.sizeDelta;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)Activator.CreateInstance(c.GetType());
                copy.name = go.name;
                if (c is Behaviour b) ((Behaviour)copy).enabledValue = b.enabledValue;
                go.AttachComponent(copy);
                map[c] = copy;
            }
            for (int i = 0; i < st.childCount; i++)
            {
                GameObject child = CloneTree(st.GetChild(i).gameObject, map);
                child.transform.SetParentRaw(go.transform);
            }
            return go;
        }

        internal static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral) return false;
            if (f.IsDefined(typeof(NonSerializedAttribute), true)) return false;
            return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (IsSerialized(f)) yield return f;
        }

        static void CopySerializedFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, CopyValue(f.GetValue(src), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o)
                return map != null && map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type type = value.GetType();
            if (value is Events.UnityEvent e)
            {
                // Each inspector call goes to the clone's own copy of its target.
                Events.UnityEvent copy = (Events.UnityEvent)Activator.CreateInstance(type);
                foreach (Events.UnityAction call in e.persistentCalls)
                    copy.persistentCalls.Add(call.Target is Object target && map != null && map.TryGetValue(target, out Object mapped)
                        ? (Events.UnityAction)Delegate.CreateDelegate(typeof(Events.UnityAction), mapped, call.Method) : call);
                return copy;
            }
            if (type.IsArray)
            {
                Array a = (Array)value;
                Array copy = Array.CreateInstance(type.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList list = (IList)value;
                IList copy = (IList)Activator.CreateInstance(type);
                foreach (object item in list) copy.Add(CopyValue(item, map));
                return copy;
            }
            // Any other class value, including objects of [Serializable] classes and dictionaries,
            // is shared by reference with the original here, unlike Unity, which deep-copies
            // serializable classes and does not serialize types such as dictionaries at all.
            return value;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
