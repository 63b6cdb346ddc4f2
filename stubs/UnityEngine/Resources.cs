// Stand-in for UnityEngine.Resources: loads files from the Resources folder beside the program.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            string dir = FindDirectory(Path.GetDirectoryName(path));
            if (dir == null) return null;
            string stem = Path.GetFileName(path);
            foreach (string file in Files(dir))
                if (string.Equals(Path.GetFileNameWithoutExtension(file), stem, StringComparison.OrdinalIgnoreCase) && FromFile(file, typeof(T)) is T found)
                    return found;
            return null;
        }

        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = FindDirectory(path);
            if (dir == null) return Array.Empty<T>();
            return Files(dir).Select(f => FromFile(f, typeof(T))).OfType<T>().ToArray();
        }

        private static IEnumerable<string> Files(string dir) => Directory.GetFiles(dir).OrderBy(f => f, StringComparer.OrdinalIgnoreCase);

        // Finds the folder, matching each part without regard to case as Unity does.
        private static string FindDirectory(string relative)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            foreach (string part in (relative ?? "").Split('/', '\\').Where(p => p.Length > 0))
            {
                if (!Directory.Exists(dir)) return null;
                dir = Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), part, StringComparison.OrdinalIgnoreCase));
                if (dir == null) return null;
            }
            return Directory.Exists(dir) ? dir : null;
        }

        // A PNG is a Sprite or a Texture2D; any other file is a TextAsset.
        private static Object FromFile(string file, Type type)
        {
            string stem = Path.GetFileNameWithoutExtension(file);
            if (string.Equals(Path.GetExtension(file), ".png", StringComparison.OrdinalIgnoreCase))
            {
                bool sprite = type == typeof(Sprite);
                if (!sprite && !type.IsAssignableFrom(typeof(Texture2D))) return null;
                var tex = new Texture2D(2, 2) { name = stem };
                if (!tex.LoadImage(File.ReadAllBytes(file))) return null;
                return sprite ? new Sprite { name = stem, texture = tex } : tex;
            }
            return type.IsAssignableFrom(typeof(TextAsset)) ? new TextAsset(File.ReadAllText(file)) { name = stem } : null;
        }
    }
}
