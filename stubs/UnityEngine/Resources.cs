// Stand-in for the engine's Resources: a blank Sprite for any sprite path; other assets come from
// the player's provider (prefabs) or from .csv files of the Resources folder (TextAsset); a missing
// asset is null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Resources
    {
        // The player's hook: (path, requested type) -> a prefab GameObject or other asset, or null.
        public static Func<string, Type, Object> provider;

        static string rootFolder;
        static readonly Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

        // The folder of text assets: the "Resources" folder found by walking up from the program's
        // folder, then from the current directory.
        static string root
        {
            get { return rootFolder ?? (rootFolder = FindRoot(AppContext.BaseDirectory) ?? FindRoot(Directory.GetCurrentDirectory())); }
        }

        static string FindRoot(string start)
        {
            for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
            {
                string candidate = Path.Combine(d.FullName, "Resources");
                if (Directory.Exists(candidate)) return candidate;
            }
            return null;
        }

        public static Object Load(string path) { return Load(path, typeof(Object)); }

        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (systemTypeInstance == typeof(Sprite))
            {
                if (!sprites.TryGetValue(path, out Sprite s))
                    sprites[path] = s = new Sprite { name = path.Substring(path.LastIndexOf('/') + 1) };
                return s;
            }
            Object found = provider?.Invoke(path, systemTypeInstance);
            if (found != null && systemTypeInstance.IsInstanceOfType(found)) return found;
            string file = root == null ? null : Path.Combine(root, path + ".csv");
            if (systemTypeInstance.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file))
                return new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            return null;
        }
    }
}
