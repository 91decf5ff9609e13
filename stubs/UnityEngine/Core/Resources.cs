// Stand-in for UnityEngine.Resources and TextAsset (Unity engine): text assets are read from the build's
// Resources folder; any other asset is art that is not here and comes back as a blank placeholder with
// that name, or as the host's prefab of that path.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }

        public string text { get; }

        public override string ToString() { return text; }
    }

    public static class Resources
    {
        static readonly string[] extensions = { ".txt", ".json", ".csv", ".bytes" };
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        /// <summary>Prefab builders by Resources path, supplied by the host (its prefab list).</summary>
        public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();

        /// <summary>The folder that holds the text assets.</summary>
        public static string Folder = Path.Combine(AppContext.BaseDirectory, "Resources");

        internal static void Reset() { cache.Clear(); }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        public static Object Load(string path, Type type)
        {
            string key = type.Name + ":" + path;
            if (cache.TryGetValue(key, out Object cached) && cached) return cached;
            Object asset = Find(path, type);
            if (asset != null) cache[key] = asset;
            return asset;
        }

        static Object Find(string path, Type type)
        {
            if (type == typeof(Object) || type == typeof(TextAsset))
                foreach (string ext in extensions)
                {
                    string file = Path.Combine(Folder, path + ext);
                    if (File.Exists(file)) return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
                }
            if (type == typeof(TextAsset)) return null;
            string name = Path.GetFileName(path);
            if (type == typeof(Object) || type == typeof(GameObject))
                return EngineLoop.BuildAsset(() =>
                {
                    GameObject go = Prefabs.TryGetValue(path, out Func<GameObject> build) ? build() : new GameObject(name, true);
                    go.name = name;
                    return go;
                });
            if (type.IsAbstract || type.GetConstructor(Type.EmptyTypes) == null) return null;
            Object placeholder = (Object)Activator.CreateInstance(type);
            placeholder.name = name;
            return placeholder;
        }
    }
}
