// Stand-in for Unity's player loop (Unity engine): object registry, lifecycle messages (Awake, OnEnable,
// Start, Update, LateUpdate, OnDisable, OnDestroy), coroutines, Invoke timers, end-of-frame destroys and
// scene loads, and the serialized-field placeholders that a scene file would otherwise fill.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>Game time one frame advances before timeScale.</summary>
        public static float FrameTime = 1f / 30f;

        /// <summary>Exceptions printed from callbacks since the last Reset (Unity's console would show them).</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Fires once a frame after the Updates (the tween engine runs here).</summary>
        public static event Action TweenTick;

        /// <summary>Fires when the engine is reset for a fresh start.</summary>
        public static event Action Resetting;

        internal static bool BuildingAsset;
        static bool buildingScene;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
        static readonly List<MonoBehaviour> pendingStart = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<Action> posted = new List<Action>();
        static readonly Dictionary<GameObject, GameObject> placeholders = new Dictionary<GameObject, GameObject>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        internal static void Register(GameObject go) { objects.Add(go); }

        /// <summary>Every object of the loaded scenes, active or not, in the order they were made.</summary>
        public static IEnumerable<GameObject> SceneObjects()
        {
            foreach (GameObject go in objects.ToArray())
                if (!go.destroyed && !go.isAsset) yield return go;
        }

        /// <summary>Clears every object, routine and timer, as a fresh start of the program.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects)
            {
                go.destroyed = true;
                foreach (Component c in go.components) c.destroyed = true;
            }
            objects.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingStart.Clear();
            pendingDestroy.Clear();
            posted.Clear();
            placeholders.Clear();
            Exceptions.Clear();
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            Resources.Reset();
            PlayerPrefs.Reload();
            Resetting?.Invoke();
        }

        /// <summary>Runs an action on the frame loop at the start of the next frame (messages from native code).</summary>
        public static void Post(Action action)
        {
            lock (posted) posted.Add(action);
        }

        /// <summary>Builds prefab assets: objects made inside are not in any scene and get no messages.</summary>
        public static GameObject BuildAsset(Func<GameObject> build)
        {
            bool was = BuildingAsset;
            BuildingAsset = true;
            try
            {
                GameObject go = build();
                FillFields(go);
                return go;
            }
            finally { BuildingAsset = was; }
        }

        /// <summary>Builds a scene: its objects are made first, fields are filled, then all wake up.</summary>
        internal static void BuildScene(Action build)
        {
            int first = objects.Count;
            buildingScene = true;
            try { build(); }
            catch (Exception e) { Report(e); }
            finally { buildingScene = false; }
            List<GameObject> made = objects.GetRange(first, objects.Count - first);
            foreach (GameObject go in made) FillFields(go, made);
            foreach (GameObject go in objects.GetRange(first, objects.Count - first))
                if (go.transform.parent == null && !go.destroyed) Activate(go);
        }

        internal static void UnloadScene()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.isAsset || go.transform.parent != null) continue;
                if (go.dontDestroy) continue;
                if (placeholders.TryGetValue(go, out GameObject owner) && !owner.destroyed && owner.transform.root.gameObject.dontDestroy) continue;
                DestroyNow(go);
            }
        }

        // ---- serialized fields ----

        static readonly Assembly engineAssembly = typeof(GameObject).Assembly;

        internal static void FillFields(GameObject root) { FillFields(root, null); }

        /// <summary>
        /// Unity leaves an unassigned object reference null; here each null reference field of a
        /// game-assembly MonoBehaviour, and each null entry of an object array, is filled through
        /// Placeholder. Null strings, arrays and lists become empty, as Unity's deserializer makes
        /// them. Children are filled recursively, so one call covers a whole hierarchy.
        /// </summary>
        static void FillFields(GameObject go, List<GameObject> scene)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour) || c.GetType().Assembly == engineAssembly) continue;
                foreach (FieldInfo f in Object.SerializedFields(c.GetType()))
                {
                    object value = f.GetValue(c);
                    Type t = f.FieldType;
                    if (value == null)
                    {
                        if (t == typeof(string)) f.SetValue(c, "");
                        else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                        else if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
                        else f.SetValue(c, Placeholder(t, f.Name, go, scene));
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(t.GetElementType()))
                    {
                        for (int i = 0; i < array.Length; i++)
                            if (array.GetValue(i) == null)
                                array.SetValue(Placeholder(t.GetElementType(), f.Name + i, go, scene), i);
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) FillFields(child.gameObject, scene);
        }

        /// <summary>
        /// Unity would give null for all of these. Here a game-assembly component type gets the
        /// first matching component among the scene's new objects, or null when building an asset.
        /// An engine component or GameObject gets a fresh blank object named after the field. Any
        /// other engine asset type with a parameterless constructor gets a new instance.
        /// </summary>
        static object Placeholder(Type t, string name, GameObject owner, List<GameObject> scene)
        {
            if (!typeof(Object).IsAssignableFrom(t))
                return t.IsClass && !t.IsAbstract && t.IsDefined(typeof(SerializableAttribute), false) && t.GetConstructor(Type.EmptyTypes) != null
                    ? Activator.CreateInstance(t) : null;
            if (t.Assembly != engineAssembly)
            {
                if (!typeof(Component).IsAssignableFrom(t) || scene == null) return null;
                foreach (GameObject go in scene)
                {
                    Component found = go.GetComponent(t);
                    if (found != null) return found;
                }
                return null;
            }
            if (t == typeof(TextAsset) || t == typeof(Object)) return null;
            if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
            {
                GameObject blank = new GameObject(name, true);
                if (owner.isAsset) blank.isAsset = true;
                else placeholders[blank] = owner;
                if (t == typeof(GameObject)) return blank;
                return blank.AddComponent(t);
            }
            if (t.IsAbstract || t.GetConstructor(Type.EmptyTypes) == null) return null;
            Object asset = (Object)Activator.CreateInstance(t);
            asset.name = name;
            return asset;
        }

        // ---- lifecycle ----

        internal static void Activate(GameObject go)
        {
            if (buildingScene || go.isAsset || go.destroyed) return;
            bool active = go.activeInHierarchy;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
                if (active)
                {
                    if (!mb.awoken)
                    {
                        mb.awoken = true;
                        Call(mb, "Awake");
                        if (go.destroyed || !go.activeInHierarchy) return;
                    }
                    if (mb.enabledValue && !mb.enabledCalled)
                    {
                        mb.enabledCalled = true;
                        Call(mb, "OnEnable");
                        if (!mb.started && !pendingStart.Contains(mb)) pendingStart.Add(mb);
                    }
                    else if (!mb.enabledValue && mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        Call(mb, "OnDisable");
                    }
                }
                else
                {
                    if (mb.enabledCalled)
                    {
                        mb.enabledCalled = false;
                        Call(mb, "OnDisable");
                    }
                    if (go.wasActive) StopCoroutines(mb, co => true);
                }
            }
            go.wasActive = active;
            foreach (Transform child in go.transform.children.ToArray())
                if (!child.gameObject.destroyed) Activate(child.gameObject);
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            // A Transform passed here destroys its whole GameObject, while Unity refuses to
            // destroy a Transform component and logs an error instead.
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToArray()) DestroyComponent(c);
                go.destroyed = true;
                go.transform.SetParentRaw(null);
            }
            else if (obj is Transform t) DestroyNow(t.gameObject);
            else if (obj is Component c)
            {
                DestroyComponent(c);
                c.owner.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.enabledCalled)
                {
                    mb.enabledCalled = false;
                    Call(mb, "OnDisable");
                }
                if (mb.awoken) Call(mb, "OnDestroy");
                StopCoroutines(mb, co => true);
                invokes.RemoveAll(i => i.owner == mb);
            }
            c.destroyed = true;
        }

        /// <summary>Runs one frame: posted messages, Start, Update, timers, coroutines, tweens, LateUpdate, end of frame.</summary>
        public static void Step()
        {
            Time.Advance(FrameTime);
            Action[] messages;
            lock (posted)
            {
                messages = posted.ToArray();
                posted.Clear();
            }
            foreach (Action a in messages) Guard(a);
            RunStarts();
            // FixedUpdate runs exactly once per frame here, before Update; Unity runs it on a
            // fixed timestep, so zero, one or several times in a frame depending on elapsed time.
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started) Call(mb, "FixedUpdate");
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started) Call(mb, "Update");
            RunInvokes();
            RunCoroutines(false);
            if (TweenTick != null) Guard(TweenTick);
            foreach (MonoBehaviour mb in Behaviours()) if (mb.started) Call(mb, "LateUpdate");
            RunCoroutines(true);
            EndFrame();
        }

        /// <summary>Runs frames for that much game time (unscaled).</summary>
        public static void Run(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / FrameTime);
            for (int i = 0; i < frames; i++) Step();
        }

        static void RunStarts()
        {
            while (pendingStart.Count > 0)
            {
                MonoBehaviour[] starting = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (MonoBehaviour mb in starting)
                {
                    if (mb.destroyed || mb.started) continue;
                    if (!mb.isActiveAndEnabled) continue;
                    mb.started = true;
                    object result = Call(mb, "Start");
                    if (result is IEnumerator routine) mb.StartCoroutine(routine);
                }
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in objects.ToArray())
            {
                if (go.destroyed || go.isAsset || !go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && mb.enabledValue && !mb.destroyed) list.Add(mb);
            }
            return list;
        }

        static void EndFrame()
        {
            for (int i = 0; i < pendingDestroy.Count; i++)
            {
                KeyValuePair<Object, float> d = pendingDestroy[i];
                if (d.Value > Time.time) continue;
                pendingDestroy.RemoveAt(i--);
                DestroyNow(d.Key);
            }
            SceneManagement.SceneManager.EndFrame();
            objects.RemoveAll(go => go.destroyed);
            foreach (GameObject go in new List<GameObject>(placeholders.Keys))
                if (go.destroyed) placeholders.Remove(go);
            Input.EndFrame();
            PlayerPrefs.Flush();
        }

        // ---- messages by name ----

        static MethodInfo FindMethod(Type type, string name, int maxArgs)
        {
            string key = type.FullName + "." + name + "/" + maxArgs;
            lock (methods)
            {
                if (methods.TryGetValue(key, out MethodInfo cached)) return cached;
                MethodInfo found = null;
                for (Type t = type; t != null && found == null; t = t.BaseType)
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (m.Name == name && m.GetParameters().Length <= maxArgs && !m.IsGenericMethod)
                        {
                            if (found == null || m.GetParameters().Length > found.GetParameters().Length) found = m;
                        }
                methods[key] = found;
                return found;
            }
        }

        static object Call(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (Exception e) { Report(e); return null; }
        }

        internal static bool CallByName(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 1);
            if (m == null) return false;
            try { m.Invoke(mb, m.GetParameters().Length == 0 ? null : new object[] { value }); }
            catch (Exception e) { Report(e); }
            return true;
        }

        /// <summary>Sends a message to each MonoBehaviour of the object that has that method (no error if none does).</summary>
        public static void Message(GameObject go, string name, object value)
        {
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed && mb.enabledValue) CallByName(mb, name, value);
        }

        internal static IEnumerator CallRoutine(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            try { return m.Invoke(mb, null) as IEnumerator; }
            catch (Exception e) { Report(e); return null; }
        }

        static void Guard(Action a)
        {
            try { a(); }
            catch (Exception e) { Report(e); }
        }

        /// <summary>Prints an exception as Unity's console does; the frame goes on.</summary>
        public static void Report(Exception e)
        {
            while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            Exceptions.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
        {
            if (routine == null) return null;
            if (!mb.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine(mb, routine, methodName);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == mb && !co.done && match(co))
                {
                    co.done = true;
                    coroutines.Remove(co);
                }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done || co.waitEndOfFrame != endOfFrame) continue;
                if (co.frame == Time.frameCount && !endOfFrame) continue;
                if (co.waitUntil > Time.time) continue;
                if (co.waitOperation != null && !co.waitOperation.isDone) continue;
                if (co.waitCoroutine != null && !co.waitCoroutine.done) continue;
                Advance(co);
            }
        }

        static void Advance(Coroutine co)
        {
            co.waitUntil = 0f;
            co.waitOperation = null;
            co.waitCoroutine = null;
            co.waitEndOfFrame = false;
            co.frame = Time.frameCount;
            while (!co.done)
            {
                IEnumerator top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e);
                    Finish(co);
                    return;
                }
                if (co.done) return;
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) Finish(co);
                    continue;
                }
                object current = top.Current;
                if (current is WaitForSeconds wait) co.waitUntil = Time.time + wait.seconds;
                else if (current is WaitForEndOfFrame) co.waitEndOfFrame = true;
                else if (current is AsyncOperation op) co.waitOperation = op;
                else if (current is Coroutine other) co.waitCoroutine = other;
                else if (current is IEnumerator nested)
                {
                    co.stack.Push(nested);
                    continue;
                }
                return;
            }
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        // ---- Invoke timers ----

        sealed class InvokeTimer
        {
            public MonoBehaviour owner;
            public string method;
            public float due, rate;
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time, float rate)
        {
            invokes.Add(new InvokeTimer { owner = mb, method = method, due = Time.time + time, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour mb, string method)
        {
            invokes.RemoveAll(i => i.owner == mb && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (InvokeTimer timer in invokes.ToArray())
            {
                if (timer.due > Time.time || !invokes.Contains(timer)) continue;
                // A negative rate makes the timer fire once, and a zero rate fires it every frame;
                // Unity's InvokeRepeating instead throws for a repeat rate of 0.00001 or less.
                if (timer.rate < 0f) invokes.Remove(timer);
                else timer.due += Mathf.Max(timer.rate, 0.0001f);
                if (!timer.owner.destroyed) CallByName(timer.owner, timer.method, null);
            }
        }
    }
}
