// Stands in for the prefab assets of Unity's asset database (not Unity API): the start says what a prefab at a Resources path carries.
using System;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>
        /// Builds the prefab at a Resources path or at an asset path in a bundle (its components and children, as the prefab
        /// asset holds them), or gives null for a path it does not know; Resources.Load and AssetBundle.LoadAsset then give a
        /// blank placeholder.
        /// </summary>
        public static Func<string, GameObject> PrefabBuilder;

        internal static Object BuiltPrefab(string path, Type type)
        {
            if (PrefabBuilder == null || !(type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))) return null;
            var prefab = PrefabBuilder(path);
            if (prefab == null) return null;
            return typeof(Component).IsAssignableFrom(type) ? prefab.GetComponent(type) : prefab;
        }
    }
}
