// Stands in for the Unity engine: assets by path; XML and PNG files from Resources/ beside the program, prefabs the host registers.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        internal static readonly Dictionary<string, Object> registry = new Dictionary<string, Object>();

        public static void Register(string path, Object asset) { registry[path] = asset; }

        public static T Load<T>(string path) where T : Object
        {
            if (registry.TryGetValue(path, out var asset)) return asset as T;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (typeof(T) == typeof(TextAsset) && File.Exists(file + ".xml")) return new TextAsset(File.ReadAllText(file + ".xml")) as T;
            if (typeof(T) == typeof(Sprite) && File.Exists(file + ".png")) return new Sprite { name = path } as T;
            return null;
        }
    }
}
