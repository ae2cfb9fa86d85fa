// Stand-in for Unity's Resources (engine not available here). Load<T>(path) reads
// AppContext.BaseDirectory/Resources/<path>.json into a new T made by ScriptableObject.CreateInstance,
// filling its serialized fields by name (the JsonUtility rules; before its Awake) and naming it after the file.
// Assets are loaded once and shared until EngineHost.Reset.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

        static Resources()
        {
            EngineHost.OnReset += loaded.Clear;
        }

        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type type)
        {
            if (loaded.TryGetValue((path, type), out var asset) && asset != null) return asset;
            var full = Path.Combine(Root, path);
            if (!File.Exists(full + ".json")) return null;
            var json = SerializedFields.Parse(File.ReadAllText(full + ".json"));
            asset = ScriptableObject.CreateInstance(type, so => { so.name = Path.GetFileName(full); SerializedFields.Fill(so, json); });
            return loaded[(path, type)] = asset;
        }

        /// <summary>Every asset in the folder and its subfolders, in path order.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            var dir = Path.Combine(Root, path);
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories)
                .Select(f => Path.GetRelativePath(Root, f).Replace('\\', '/'))
                .Select(f => f.Substring(0, f.Length - Path.GetExtension(f).Length))
                .Distinct().OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => Load<T>(f)).Where(a => a != null).ToArray();
        }
    }
}
