// Stands in for UnityEngine.Resources: reads the Resources/ folder at the repository root (Host.ResourcesPath).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public partial class Resources
    {
        static readonly string[] TextExtensions = { ".txt", ".json", ".csv", ".xml", ".bytes", ".html", ".htm", ".yaml", ".md" };

        static string Root
        {
            get
            {
                if (Host.ResourcesPath != null) return Host.ResourcesPath;
                foreach (var start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                    for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    {
                        string candidate = Path.Combine(dir.FullName, "Resources");
                        if (Directory.Exists(candidate)) return Host.ResourcesPath = candidate;
                    }
                return null;
            }
        }

        static IEnumerable<string> FilesAt(string path)
        {
            string root = Root;
            if (root == null) return Enumerable.Empty<string>();
            string full = Path.Combine(root, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full), stem = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return Enumerable.Empty<string>();
            return Directory.GetFiles(dir).Where(f => Path.GetFileNameWithoutExtension(f) == stem && !f.EndsWith(".meta")).OrderBy(f => f);
        }

        public static Object Load(string path) => Load(path, typeof(Object));
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path, Type systemTypeInstance)
        {
            var files = FilesAt(path).ToList();
            string name = Path.GetFileName(path);
            string text = files.FirstOrDefault(f => TextExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()));
            if (systemTypeInstance == typeof(Object) || systemTypeInstance == typeof(TextAsset))
            {
                if (text != null) return new TextAsset(File.ReadAllBytes(text)) { name = name };
                if (systemTypeInstance == typeof(TextAsset)) return null;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(systemTypeInstance))
            {
                string json = files.FirstOrDefault(f => f.EndsWith(".json") || f.EndsWith(".asset"));
                if (json == null) return null;
                var so = ScriptableObject.CreateInstance(systemTypeInstance);
                JsonUtility.FromJsonOverwrite(File.ReadAllText(json), so);
                so.name = name;
                return so;
            }
            // Asked for no type, a sound file, or a path in a Sounds folder, is an audio clip (the project keeps its clips
            // there); any other a prefab that the start builds, else nothing is at the path (null, as Unity gives).
            if (systemTypeInstance == typeof(Object) && (files.Any(f => Path.GetExtension(f) == ".wav")
                || path.Replace('\\', '/').Split('/').Any(f => f.Equals("Sounds", StringComparison.OrdinalIgnoreCase))))
                return Placeholder(typeof(AudioClip), name);
            // Unity returns null for a path with nothing at it. Here, a request for most specific
            // types yields a blank placeholder of that type instead; only an untyped, TextAsset or
            // ScriptableObject request comes back null.
            return Host.BuiltPrefab(path, systemTypeInstance) ?? (systemTypeInstance == typeof(Object) ? null : Placeholder(systemTypeInstance, name));
        }

        // Art, sound and prefabs are blank placeholders named after the path.
        static Object Placeholder(Type type, string name)
        {
            if (type == typeof(GameObject)) return new GameObject(name, asset: true);
            if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, asset: true).AddComponent(type);
            if (type.IsAbstract) return null;
            var o = (Object)Activator.CreateInstance(type, true);
            o.name = name;
            return o;
        }

        public static T[] LoadAll<T>(string path) where T : Object => LoadAll(path, typeof(T)).Cast<T>().ToArray();
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string root = Root;
            if (root == null) return new Object[0];
            string dir = Path.Combine(root, path);
            var result = new List<Object>();
            if (Directory.Exists(dir))
            {
                foreach (var f in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).Where(f => !f.EndsWith(".meta")).OrderBy(f => f))
                {
                    string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                    rel = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length);
                    // Every file is loaded as the requested type, so a file of another kind still
                    // comes back as a placeholder of that type, whereas Unity's LoadAll returns
                    // only assets of that type.
                    var o = Load(rel, systemTypeInstance);
                    if (o != null) result.Add(o);
                }
            }
            else
            {
                var single = Load(path, systemTypeInstance);
                if (single != null) result.Add(single);
            }
            return result.ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            // The operation is already done and nothing is freed; in Unity the unload finishes on
            // a later frame.
            var op = new AsyncOperation();
            op.isDone = true;
            return op;
        }
        public static void UnloadAsset(Object assetToUnload) { }
    }
}
