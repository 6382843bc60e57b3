// Stands in for UnityEngine.SceneManagement: Scene, SceneManager, LoadSceneMode; loads apply at the end of the frame and call Host.SceneBuilder.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single = 0, Additive = 1 }

    public partial struct Scene : IEquatable<Scene>
    {
        readonly int m_Handle;
        internal Scene(int handle) { m_Handle = handle; }

        public string name => SceneManager.s_Scenes.TryGetValue(m_Handle, out var s) ? s.name : null;

        public GameObject[] GetRootGameObjects()
        {
            int h = m_Handle;
            return Host.SceneObjects().Where(g => (object)g.transform.parent == null && g.m_SceneHandle == h).ToArray();
        }

        public bool Equals(Scene other) => m_Handle == other.m_Handle;
        public override bool Equals(object other) => other is Scene s && Equals(s);
        public override int GetHashCode() => m_Handle;
    }

    public static partial class SceneManager
    {
        internal class SceneData { public string name; public bool loaded; }

        internal const int DontDestroyOnLoadHandle = -1;
        internal static readonly Dictionary<int, SceneData> s_Scenes = new Dictionary<int, SceneData>();
        internal static int s_ActiveHandle, s_LoadingHandle, s_NextHandle;
        static readonly List<(string name, LoadSceneMode mode)> s_Pending = new List<(string, LoadSceneMode)>();

        public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

        static SceneManager() { Reset("Start"); }

        internal static void Reset(string firstSceneName)
        {
            s_Scenes.Clear();
            s_Pending.Clear();
            s_NextHandle = 0;
            s_LoadingHandle = 0;
            s_Scenes[DontDestroyOnLoadHandle] = new SceneData { name = "DontDestroyOnLoad", loaded = true };
            s_ActiveHandle = NewScene(firstSceneName);
        }

        static int NewScene(string name)
        {
            int h = ++s_NextHandle;
            s_Scenes[h] = new SceneData { name = name, loaded = true };
            return h;
        }

        public static Scene GetActiveScene() => new Scene(s_ActiveHandle);
        public static void LoadScene(string sceneName) => LoadScene(sceneName, LoadSceneMode.Single);
        public static void LoadScene(string sceneName, LoadSceneMode mode) => s_Pending.Add((sceneName, mode));

        /// <summary>Called by the Host at the end of each frame.</summary>
        internal static void ApplyPendingLoads()
        {
            foreach (var p in s_Pending.ToArray())
            {
                s_Pending.Remove(p);
                Load(p.name, p.mode);
            }
        }

        static void Unload(int handle)
        {
            if (!s_Scenes.TryGetValue(handle, out var data) || !data.loaded) return;
            foreach (var g in new Scene(handle).GetRootGameObjects()) Host.DestroyNow(g);
            s_Scenes.Remove(handle);
        }

        static void Load(string name, LoadSceneMode mode)
        {
            if (mode == LoadSceneMode.Single)
                foreach (var h in s_Scenes.Keys.Where(k => k != DontDestroyOnLoadHandle).ToArray()) Unload(h);
            // Any name makes a new loaded scene, even when no builder is set or the builder
            // throws, and sceneLoaded still fires. For a scene missing from the build, Unity
            // instead logs an error and loads nothing.
            int handle = NewScene(name);
            if (mode == LoadSceneMode.Single) s_ActiveHandle = handle;
            s_LoadingHandle = handle;
            try
            {
                if (Host.SceneBuilder != null) Host.SceneBuilder(name);
                else Debug.LogWarning($"Scene '{name}' loaded with no scene builder set");
            }
            catch (Exception e) { Debug.LogException(e); }
            finally { s_LoadingHandle = 0; }
            sceneLoaded?.Invoke(new Scene(handle), mode);
            Host.SendToAll("OnLevelWasLoaded");
        }
    }
}
