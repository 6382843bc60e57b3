// Stands in for UnityEngine.GameObject.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public sealed partial class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_IsAsset;          // prefab/asset: outside every scene, runs nothing until instantiated
        internal bool m_ActiveState;      // activeInHierarchy as last dispatched (Awake/OnEnable/OnDisable)
        internal int m_SceneHandle;
        string m_Tag = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }

        internal GameObject(string name, bool asset, bool withTransform = true)
        {
            this.name = name;
            m_IsAsset = asset;
            if (withTransform)
            {
                var t = new Transform();
                t.m_GameObject = this;
                m_Components.Add(t);
            }
            if (!asset) { Host.Register(this); m_ActiveState = true; }
        }

        public Transform transform => m_Components.Count > 0 ? m_Components[0] as Transform : null;
        public GameObject gameObject => this;
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy
        {
            get
            {
                if (m_IsAsset || m_Destroyed || !m_ActiveSelf) return false;
                var p = transform.m_Parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }
        /// <summary>
        /// Any int is kept here, while Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is stored as the tag here, so CompareTag can match it too, while Unity throws
        /// a UnityException for a tag that is not defined.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value) return;
            m_ActiveSelf = value;
            Host.RefreshActive(this);
        }

        public bool CompareTag(string tag) => m_Tag == tag;

        // Components
        public Component AddComponent(Type componentType) => Host.AddComponent(this, componentType);
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (c.GetType().Name == type || c.GetType().FullName == type) return c;
            return null;
        }
        public T[] GetComponents<T>() => m_Components.Where(c => c is T).Cast<T>().ToArray();

        IEnumerable<GameObject> SelfAndDescendants(bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) yield break;
            yield return this;
            foreach (var child in transform.m_Children.ToArray())
                foreach (var g in child.gameObject.SelfAndDescendants(includeInactive))
                    yield return g;
        }
        IEnumerable<GameObject> SelfAndAncestors(bool includeInactive)
        {
            for (var t = transform; (object)t != null; t = t.m_Parent)
                if (includeInactive || t.gameObject.activeInHierarchy) yield return t.gameObject;
        }

        public Component GetComponentInChildren(Type type, bool includeInactive) =>
            SelfAndDescendants(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => SelfAndDescendants(includeInactive).SelectMany(g => g.GetComponents<T>()).ToArray();

        public Component GetComponentInParent(Type type, bool includeInactive) =>
            SelfAndAncestors(includeInactive).Select(g => g.GetComponent(type)).FirstOrDefault(c => c != null);
        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);

        // Messages
        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (!Host.SendMessage(this, methodName, value) && options == SendMessageOptions.RequireReceiver)
                Debug.LogError($"SendMessage {methodName} has no receiver!");
        }

        // Finding
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains("/"))
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string rootName = slash < 0 ? path : path.Substring(0, slash);
                foreach (var g in Host.SceneObjects())
                {
                    if ((object)g.transform.m_Parent != null || g.name != rootName) continue;
                    var found = slash < 0 ? g.transform : g.transform.Find(path.Substring(slash + 1));
                    if ((object)found != null && found.gameObject.activeInHierarchy) return found.gameObject;
                }
                return null;
            }
            foreach (var g in Host.SceneObjects())
                if (g.name == name && g.activeInHierarchy) return g;
            return null;
        }
        public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
        /// <summary>
        /// A tag that is not defined finds nothing here, null from this method and an empty array
        /// from the next, while Unity throws a UnityException for such a tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.SceneObjects().FirstOrDefault(g => g.m_Tag == tag && g.activeInHierarchy);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Host.SceneObjects().Where(g => g.m_Tag == tag && g.activeInHierarchy).ToArray();
    }
}
