// Stands in for Unity's player loop (not Unity API): frames, messages by reflection, coroutines, Invoke, Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static partial class Host
    {
        /// <summary>Builds a scene's root objects; LoadScene calls it with the scene name after clearing the old scene.</summary>
        public static Action<string> SceneBuilder;
        /// <summary>Folder that Resources.Load reads; found by walking up from the working directory when null.</summary>
        public static string ResourcesPath;
        /// <summary>Seconds a frame lasts (Time.unscaledDeltaTime).</summary>
        public static float FrameStep = 1f / 30f;
        /// <summary>Set by Application.Quit; Run and RunUntil stop.</summary>
        public static bool QuitRequested;

        static readonly List<GameObject> s_GameObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, float time)> s_DestroyQueue = new List<(Object, float)>();
        static readonly List<Action> s_NextFrame = new List<Action>();

        class InvokeEntry { public MonoBehaviour owner; public string method; public float time; public float repeat; }

        /// <summary>Opens the app with a deep link, as the system would.</summary>
        public static void OpenDeepLink(string url) => Application.RaiseDeepLink(url);

        // ---- the loop ----

        public static void Run(int frames)
        {
            for (int i = 0; i < frames && !QuitRequested; i++) Frame();
        }

        public static bool RunUntil(Func<bool> condition, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !QuitRequested; i++)
            {
                if (condition()) return true;
                Frame();
            }
            return condition();
        }

        public static void Frame()
        {
            foreach (var action in s_NextFrame.ToArray()) { s_NextFrame.Remove(action); action(); }
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_Awoken && !b.m_Started && b.m_OnEnableCalled)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
            // FixedUpdate, and the coroutines waiting for it, run exactly once per frame whatever
            // FrameStep is, while Unity runs its fixed step zero or more times a frame so that it
            // keeps to Time.fixedDeltaTime.
            Each("FixedUpdate");
            Rigidbody.Fall(Time.deltaTime);
            Resume(fixedPhase: true);
            SendMouseEvents();
            Each("Update");
            RunInvokes();
            Resume(fixedPhase: false);
            Each("LateUpdate");
            // end of frame
            foreach (var c in s_Coroutines.ToArray())
                if (c.m_AtEndOfFrame && !c.m_Finished) { c.m_AtEndOfFrame = false; Step(c); }
            foreach (var entry in s_DestroyQueue.ToArray())
                if (entry.time <= Time.time) { s_DestroyQueue.Remove(entry); DestroyNow(entry.obj); }
            SceneManager.ApplyPendingLoads();
            // Every frame lasts exactly FrameStep, while Unity's frame time is the real time the
            // frame took.
            Time.Advance(FrameStep);
        }

        /// <summary>Calls a message on every live behaviour of an active object (e.g. OnApplicationQuit).</summary>
        internal static void SendToAll(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_GameObject.m_ActiveState) Call(b, message);
        }

        /// <summary>Calls a message with that argument on every live behaviour of an active object (e.g. OnApplicationPause).</summary>
        internal static void SendToAll(string message, object value)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (!b.m_Destroyed && b.m_GameObject.m_ActiveState) CallNamed(b, message, value);
        }

        /// <summary>Runs an action at the start of the next frame (the system giving the app back after a dialog).</summary>
        internal static void AtNextFrame(Action action) => s_NextFrame.Add(action);

        /// <summary>
        /// Behaviours get each message in the order they joined s_Behaviours, and no script
        /// execution order (such as DefaultExecutionOrder) is applied, while Unity sorts scripts by
        /// their execution order.
        /// </summary>
        static void Each(string message)
        {
            foreach (var b in s_Behaviours.ToArray())
                if (b.m_Started && !b.m_Destroyed && b.m_OnEnableCalled && Find(b.GetType(), message) != null)
                    Call(b, message);
        }

        // ---- objects ----

        internal static void Register(GameObject go)
        {
            go.m_SceneHandle = SceneManager.s_LoadingHandle != 0 ? SceneManager.s_LoadingHandle : SceneManager.s_ActiveHandle;
            s_GameObjects.Add(go);
            go.m_ActiveState = false;
        }

        internal static IEnumerable<GameObject> SceneObjects() => s_GameObjects.Where(g => !g.m_Destroyed).ToArray();

        internal static IEnumerable<Object> FindObjects(Type type, bool includeInactive)
        {
            foreach (var g in SceneObjects())
            {
                if (!includeInactive && !g.activeInHierarchy) continue;
                if (type.IsInstanceOfType(g)) yield return g;
                foreach (var c in g.m_Components.ToArray())
                    if (type.IsInstanceOfType(c) && (includeInactive || !(c is Behaviour b) || b.enabled)) yield return c;
            }
            foreach (var so in ScriptableObject.s_Instances.ToArray())
                if (!so.m_Destroyed && type.IsInstanceOfType(so)) yield return so;
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
            {
                Debug.LogError($"AddComponent: '{type}' is not a component type");
                return null;
            }
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
                    if (t != null && go.GetComponent(t) == null) AddComponent(go, t);
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type.IsInstanceOfType(go.transform)) return go.transform;
                return ReplaceTransform(go, type);
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c.m_GameObject = go;
            go.m_Components.Add(c);
            if (c is MonoBehaviour mb && !go.m_IsAsset)
            {
                s_Behaviours.Add(mb);
                if (go.m_ActiveState) Activate(mb);
            }
            return c;
        }

        static Transform ReplaceTransform(GameObject go, Type type)
        {
            var old = go.transform;
            var t = (Transform)Activator.CreateInstance(type, true);
            t.m_GameObject = go;
            t.m_LocalPosition = old.m_LocalPosition;
            t.m_LocalRotation = old.m_LocalRotation;
            t.m_LocalScale = old.m_LocalScale;
            t.m_Children = old.m_Children;
            foreach (var child in t.m_Children) child.m_Parent = t;
            t.m_Parent = old.m_Parent;
            if ((object)old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = t;
            go.m_Components[0] = t;
            old.m_Destroyed = true;
            t.LocalPositionChanged();
            return t;
        }

        /// <summary>Dispatches Awake/OnEnable or OnDisable on every object below go whose activeInHierarchy changed.</summary>
        internal static void RefreshActive(GameObject go)
        {
            if (go.m_Destroyed || go.m_IsAsset) return;
            bool now = go.activeInHierarchy;
            if (now != go.m_ActiveState)
            {
                go.m_ActiveState = now;
                foreach (var c in go.m_Components.ToArray())
                    if (c is MonoBehaviour mb && !mb.m_Destroyed)
                    {
                        if (now) Activate(mb);
                        else Deactivate(mb);
                    }
            }
            foreach (var child in go.transform.m_Children.ToArray()) RefreshActive(child.gameObject);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (!mb.m_Awoken)
            {
                mb.m_Awoken = true;
                Call(mb, "Awake");
            }
            if (mb.m_Enabled && !mb.m_OnEnableCalled && !mb.m_Destroyed && mb.m_GameObject.m_ActiveState)
            {
                mb.m_OnEnableCalled = true;
                Call(mb, "OnEnable");
            }
        }

        static void Deactivate(MonoBehaviour mb)
        {
            if (mb.m_OnEnableCalled)
            {
                mb.m_OnEnableCalled = false;
                Call(mb, "OnDisable");
            }
            StopCoroutines(mb, c => true);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_Destroyed || (object)mb.m_GameObject == null || !mb.m_GameObject.m_ActiveState || !mb.m_Awoken) return;
            if (mb.m_Enabled && !mb.m_OnEnableCalled) { mb.m_OnEnableCalled = true; Call(mb, "OnEnable"); }
            else if (!mb.m_Enabled && mb.m_OnEnableCalled) { mb.m_OnEnableCalled = false; Call(mb, "OnDisable"); }
        }

        internal static void QueueDestroy(Object obj, float t)
        {
            if ((object)obj == null) return;
            s_DestroyQueue.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.m_Destroyed) return;
            if (obj is GameObject go)
            {
                var tree = new List<GameObject>();
                Collect(go, tree);
                foreach (var g in tree)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb) Deactivate(mb);
                foreach (var g in tree)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour mb && mb.m_Awoken && !mb.m_Destroyed) Call(mb, "OnDestroy");
                foreach (var g in tree)
                {
                    foreach (var c in g.m_Components) Forget(c);
                    g.m_Destroyed = true;
                    g.m_ActiveState = false;
                    s_GameObjects.Remove(g);
                }
                var parent = go.transform.m_Parent;
                if ((object)parent != null) parent.m_Children.Remove(go.transform);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed; destroy the GameObject instead.");
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    Deactivate(mb);
                    if (mb.m_Awoken) Call(mb, "OnDestroy");
                }
                Forget(c);
                c.m_GameObject?.m_Components.Remove(c);
            }
            else
            {
                if (obj is ScriptableObject so)
                {
                    Call(so, "OnDisable");
                    Call(so, "OnDestroy");
                    ScriptableObject.s_Instances.Remove(so);
                }
                obj.m_Destroyed = true;
            }
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.m_Children) Collect(child.gameObject, into);
        }

        static void Forget(Component c)
        {
            c.m_Destroyed = true;
            if (c is MonoBehaviour mb)
            {
                s_Behaviours.Remove(mb);
                StopCoroutines(mb, x => true);
                s_Invokes.RemoveAll(i => i.owner == mb);
            }
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            if ((object)go == null) return;
            if ((object)go.transform.m_Parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
                return;
            }
            go.m_SceneHandle = SceneManager.DontDestroyOnLoadHandle;
        }

        /// <summary>Destroys every object (no messages), clears the loop, scene and input state and resets Time; for tests.</summary>
        public static void Reset() => Reset("Start");

        public static void Reset(string firstSceneName)
        {
            foreach (var g in s_GameObjects.ToArray())
            {
                foreach (var c in g.m_Components) c.m_Destroyed = true;
                g.m_Destroyed = true;
            }
            foreach (var so in ScriptableObject.s_Instances) so.m_Destroyed = true;
            ScriptableObject.s_Instances.Clear();
            s_GameObjects.Clear();
            s_Behaviours.Clear();
            foreach (var c in s_Coroutines) c.m_Finished = true;
            s_Coroutines.Clear();
            s_Invokes.Clear();
            s_DestroyQueue.Clear();
            s_NextFrame.Clear();
            QuitRequested = false;
            Time.Reset();
            Input.Reset();
            s_MousePressed[0] = s_MousePressed[1] = null;
            EventSystems.EventSystem.current = null;
            SceneManager.Reset(firstSceneName);
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is GameObject go) return CloneTree(go, parent, worldSpace, hasPose, position, rotation);
            if (original is Component comp)
            {
                var cloneGo = CloneTree(comp.gameObject, parent, worldSpace, hasPose, position, rotation);
                return cloneGo.m_Components[comp.gameObject.m_Components.IndexOf(comp)];
            }
            var clone = original.CloneObject();
            clone.name = original.name + "(Clone)";
            if (clone is ScriptableObject so) ScriptableObject.s_Instances.Add(so);
            return clone;
        }

        static GameObject CloneTree(GameObject original, Transform parent, bool worldSpace, bool hasPose, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var root = CloneShell(original, map);
            root.name = original.name + "(Clone)";
            foreach (var pair in map.ToArray())
                if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
            var t = root.transform;
            if ((object)parent != null)
            {
                t.m_Parent = parent;
                parent.m_Children.Add(t);
                if (worldSpace && !hasPose)
                {
                    t.position = original.transform.position;
                    t.rotation = original.transform.rotation;
                }
            }
            else if (!hasPose && (object)original.transform.m_Parent != null)
            {
                t.position = original.transform.position;
                t.rotation = original.transform.rotation;
                t.m_LocalScale = original.transform.lossyScale;
            }
            if (hasPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            t.LocalPositionChanged();
            var all = new List<GameObject>();
            Collect(root, all);
            foreach (var g in all) Register(g);
            if ((object)parent != null) root.m_SceneHandle = parent.root.gameObject.m_SceneHandle;
            foreach (var g in all)
                foreach (var c in g.m_Components)
                    if (c is MonoBehaviour mb) s_Behaviours.Add(mb);
            RefreshActive(root);
            return root;
        }

        static GameObject CloneShell(GameObject src, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, asset: true, withTransform: false);
            go.m_IsAsset = false;
            go.tag = src.tag;
            go.layer = src.layer;
            go.m_ActiveSelf = src.m_ActiveSelf;
            map[src] = go;
            foreach (var c in src.m_Components)
            {
                var clone = (Component)c.CloneObject();
                clone.m_GameObject = go;
                if (clone is MonoBehaviour mb) { mb.m_Awoken = false; mb.m_Started = false; mb.m_OnEnableCalled = false; }
                if (clone is Transform tr) { tr.m_Parent = null; tr.m_Children = new List<Transform>(); }
                go.m_Components.Add(clone);
                map[c] = clone;
            }
            foreach (var child in src.transform.m_Children)
            {
                var childClone = CloneShell(child.gameObject, map);
                childClone.transform.m_Parent = go.transform;
                go.transform.m_Children.Add(childClone.transform);
            }
            return go;
        }

        static readonly Dictionary<Type, FieldInfo[]> s_FieldCache = new Dictionary<Type, FieldInfo[]>();

        static FieldInfo[] FieldsOf(Type type)
        {
            if (s_FieldCache.TryGetValue(type, out var fields)) return fields;
            var list = new List<FieldInfo>();
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return s_FieldCache[type] = list.ToArray();
        }

        static readonly Dictionary<Type, bool[]> s_SerializedCache = new Dictionary<Type, bool[]>();

        // Which of FieldsOf(type) Unity's serializer keeps: public or [SerializeField], not [NonSerialized], readonly or const.
        static bool[] SerializedOf(Type type)
        {
            if (s_SerializedCache.TryGetValue(type, out var serialized)) return serialized;
            return s_SerializedCache[type] = FieldsOf(type).Select(f => !f.IsInitOnly && !f.IsLiteral && !f.IsDefined(typeof(NonSerializedAttribute))
                && (f.IsPublic || f.IsDefined(typeof(SerializeField)))).ToArray();
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            var fields = FieldsOf(c.GetType());
            var serialized = SerializedOf(c.GetType());
            for (int k = 0; k < fields.Length; k++)
            {
                var f = fields[k];
                var value = f.GetValue(c);
                // A reference to an object of the copied tree is redirected to its copy in every
                // field, serialized or not, while Unity copies only serialized fields when it
                // instantiates.
                if (value is Object o)
                {
                    if (map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                }
                else if (value is Events.UnityEventBase unityEvent)
                    f.SetValue(c, CopyEvent(unityEvent, map));
                else if (serialized[k])
                {
                    var copy = CopySerialized(value, map, 0);
                    if (!ReferenceEquals(copy, value)) f.SetValue(c, copy);
                }
                else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                {
                    var copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        if (copy.GetValue(i) is Object e && map.TryGetValue(e, out var m)) copy.SetValue(m, i);
                    f.SetValue(c, copy);
                }
                else if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>)
                         && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
                {
                    var copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var e in list) copy.Add(e is Object eo && map.TryGetValue(eo, out var m) ? m : e);
                    f.SetValue(c, copy);
                }
            }
        }

        // The clone gets its own event with the original's listeners, a listener on an object of the copied tree calling that
        // object's copy.
        static Events.UnityEventBase CopyEvent(Events.UnityEventBase unityEvent, Dictionary<Object, Object> map)
        {
            var copy = (Events.UnityEventBase)Activator.CreateInstance(unityEvent.GetType());
            foreach (var d in unityEvent.m_Listeners)
                copy.m_Listeners.Add(d.Target is Object t && map.TryGetValue(t, out var to) ? Delegate.CreateDelegate(d.GetType(), to, d.Method) : d);
            foreach (var d in unityEvent.m_Persistent)
                copy.m_Persistent.Add(d.Target is Object t && map.TryGetValue(t, out var to) ? (Events.UnityAction)Delegate.CreateDelegate(d.GetType(), to, d.Method) : d);
            return copy;
        }

        // Unity's serializer goes no deeper than this into plain objects; below it a copy keeps the original's values.
        const int SerializationDepth = 10;

        static readonly Func<object, object> s_MemberwiseClone = (Func<object, object>)Delegate.CreateDelegate(typeof(Func<object, object>),
            typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic));

        /// <summary>
        /// A serialized value as Instantiate copies it: an Object of the copied tree is its copy (one outside stays), a UnityEvent
        /// gets its own copy, a list, an array and a [Serializable] object get their own copies of what they hold; plain values stay.
        /// </summary>
        static object CopySerialized(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || value is string) return value;
            if (value is Object o) return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (value is Events.UnityEventBase unityEvent) return CopyEvent(unityEvent, map);
            var type = value.GetType();
            if (Kept(type) || depth >= SerializationDepth) return value;
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                if (array.Rank == 1 && !Kept(type.GetElementType()))
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopySerialized(copy.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                if (Kept(type.GetGenericArguments()[0])) return Activator.CreateInstance(type, list);
                var copy = (IList)Activator.CreateInstance(type, list.Count);
                foreach (var e in list) copy.Add(CopySerialized(e, map, depth + 1));
                return copy;
            }
            // Unity serializes no type of the system's (a dictionary) nor a delegate: that value stays the original's.
            if (!type.IsDefined(typeof(SerializableAttribute), false) || (type.Namespace ?? "").StartsWith("System") || value is Delegate) return value;
            var clone = s_MemberwiseClone(value);
            var fields = FieldsOf(type);
            var serialized = SerializedOf(type);
            for (int i = 0; i < fields.Length; i++)
                if (serialized[i])
                {
                    var field = fields[i].GetValue(clone);
                    var copied = CopySerialized(field, map, depth + 1);
                    if (!ReferenceEquals(copied, field)) fields[i].SetValue(clone, copied);
                }
            return clone;
        }

        static readonly Dictionary<Type, bool> s_KeptCache = new Dictionary<Type, bool>();

        // A value of that type is copied as it is: a primitive, an enum, a string, a struct of such values (a vector, a colour).
        static bool Kept(Type type)
        {
            if (s_KeptCache.TryGetValue(type, out var kept)) return kept;
            kept = type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                   || (type.IsValueType && FieldsOf(type).All(f => Kept(f.FieldType)));
            return s_KeptCache[type] = kept;
        }

        // ---- messages by reflection ----

        static readonly Dictionary<(Type, string), MethodInfo> s_MethodCache = new Dictionary<(Type, string), MethodInfo>();

        static MethodInfo Find(Type type, string name)
        {
            if (s_MethodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0 && !x.IsGenericMethodDefinition);
            return s_MethodCache[(type, name)] = m;
        }

        /// <summary>Calls a parameterless message (any access); an IEnumerator result runs as a coroutine.</summary>
        internal static void Call(object target, string name)
        {
            var m = Find(target.GetType(), name);
            if (m == null) return;
            object result = Invoke(m, target, null);
            // Any message that returns an IEnumerator is started as a coroutine here, Awake and
            // Update included, while Unity runs Start that way but not Awake.
            if (result is IEnumerator routine && target is MonoBehaviour mb) StartCoroutine(mb, routine, name);
        }

        static object Invoke(MethodInfo m, object target, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        /// <summary>Calls methodName with no argument or with value, whatever its access.</summary>
        internal static object CallNamed(object target, string methodName, object value)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != methodName || m.IsGenericMethodDefinition) continue;
                    var ps = m.GetParameters();
                    if (ps.Length == 0) return Invoke(m, target, null);
                    if (ps.Length == 1 && (value == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(value)))
                        return Invoke(m, target, new[] { value });
                }
            return null;
        }

        static bool HasMethod(object target, string methodName)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
                if (t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Any(m => m.Name == methodName))
                    return true;
            return false;
        }

        internal static bool SendMessage(GameObject go, string methodName, object value)
        {
            bool any = false;
            // Every live behaviour with a method of that name gets the message even when its
            // object is inactive, while Unity sends no message to an inactive object.
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && HasMethod(mb, methodName))
                {
                    any = true;
                    var result = CallNamed(mb, methodName, value);
                    if (result is IEnumerator routine) StartCoroutine(mb, routine, methodName);
                }
            return any;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if ((object)owner.m_GameObject == null || !owner.m_GameObject.activeInHierarchy || owner.m_Destroyed)
            {
                Debug.LogError($"Coroutine couldn't be started because the the game object '{owner.name}' is inactive!");
                return null;
            }
            var c = new Coroutine { m_Owner = owner, m_Routine = routine, m_MethodName = methodName };
            c.m_Stack.Push(routine);
            s_Coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in s_Coroutines.ToArray())
                if (c.m_Owner == (object)owner && which(c)) { c.m_Finished = true; s_Coroutines.Remove(c); }
        }

        static void Resume(bool fixedPhase)
        {
            foreach (var c in s_Coroutines.ToArray())
            {
                if (c.m_Finished || c.m_AtEndOfFrame || c.m_ResumeFrame > Time.frameCount) continue;
                if (fixedPhase != (c.m_Ready == s_FixedUpdate)) continue;
                if (c.m_Ready != null && c.m_Ready != s_FixedUpdate && !c.m_Ready()) continue;
                c.m_Ready = null;
                Step(c);
            }
        }

        static readonly Func<bool> s_FixedUpdate = () => true;

        static void Step(Coroutine c)
        {
            while (!c.m_Finished)
            {
                if (c.m_Stack.Count == 0) { Finish(c); return; }
                var top = c.m_Stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(c); return; }
                if (c.m_Finished) return;
                if (!moved) { c.m_Stack.Pop(); continue; }
                // Coroutines due in the same frame go on in the order they yielded, as Unity's do: the one that yields
                // goes to the end of the list.
                if (!(top.Current is IEnumerator)) { s_Coroutines.Remove(c); s_Coroutines.Add(c); }
                switch (top.Current)
                {
                    case null:
                        c.m_ResumeFrame = Time.frameCount + 1;
                        return;
                    case WaitForSeconds w:
                        float until = Time.time + w.m_Seconds;
                        c.m_ResumeFrame = Time.frameCount + 1;
                        c.m_Ready = () => Time.time >= until;
                        return;
                    case WaitForEndOfFrame _:
                        c.m_AtEndOfFrame = true;
                        return;
                    case WaitForFixedUpdate _:
                        c.m_ResumeFrame = Time.frameCount + 1;
                        c.m_Ready = s_FixedUpdate;
                        return;
                    case Coroutine inner:
                        if (inner.m_Finished) continue;
                        c.m_WaitingFor = inner;
                        c.m_ResumeFrame = int.MaxValue;
                        return;
                    case AsyncOperation op:
                        if (op.isDone) continue;
                        c.m_ResumeFrame = Time.frameCount + 1;
                        c.m_Ready = () => op.isDone;
                        return;
                    case IEnumerator nested:
                        c.m_Stack.Push(nested);
                        continue;
                    default:
                        c.m_ResumeFrame = Time.frameCount + 1;
                        return;
                }
            }
        }

        // A coroutine waiting on another one goes on as soon as that one ends.
        static void Finish(Coroutine c)
        {
            c.m_Finished = true;
            s_Coroutines.Remove(c);
            foreach (var waiting in s_Coroutines.ToArray())
                if (waiting.m_WaitingFor == c && !waiting.m_Finished)
                {
                    waiting.m_WaitingFor = null;
                    waiting.m_ResumeFrame = 0;
                    Step(waiting);
                }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat) =>
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, time = Time.time + time, repeat = repeat });

        static void RunInvokes()
        {
            foreach (var i in s_Invokes.ToArray())
            {
                if (i.time > Time.time || !s_Invokes.Contains(i)) continue;
                if (i.owner.m_Destroyed) { s_Invokes.Remove(i); continue; }
                if (i.repeat > 0f) i.time += i.repeat;
                else s_Invokes.Remove(i);
                if (!i.owner.m_GameObject.activeInHierarchy) continue;
                var result = CallNamed(i.owner, i.method, null);
                if (result is IEnumerator routine) StartCoroutine(i.owner, routine, i.method);
            }
        }
    }
}
