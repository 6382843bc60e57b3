// Stands in for UnityEngine.Events: UnityAction with 0 to 2 arguments and UnityEvent with 0 or 1.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    [Serializable]
    public abstract partial class UnityEventBase
    {
        internal readonly List<Delegate> m_Listeners = new List<Delegate>();
        // The calls the inspector wires (UnityEditor.Events.UnityEventTools), kept apart from the runtime ones.
        internal readonly List<UnityAction> m_Persistent = new List<UnityAction>();

        public void RemoveAllListeners() => m_Listeners.Clear();
        public int GetPersistentEventCount() => m_Persistent.Count;
        protected void AddDelegate(Delegate d) { if (d != null) m_Listeners.Add(d); }
        protected void RemoveDelegate(Delegate d) { int i = m_Listeners.LastIndexOf(d); if (i >= 0) m_Listeners.RemoveAt(i); }
        protected IEnumerable<T> Listeners<T>() where T : Delegate
        {
            foreach (var d in m_Listeners.ToArray()) yield return (T)d;
        }
    }

    [Serializable]
    public partial class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => AddDelegate(call);
        public void RemoveListener(UnityAction call) => RemoveDelegate(call);
        public void Invoke() { foreach (var d in m_Persistent.ToArray()) d(); foreach (var d in Listeners<UnityAction>()) d(); }
    }

    [Serializable]
    public partial class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => AddDelegate(call);
        public void Invoke(T0 arg0) { foreach (var d in m_Persistent.ToArray()) d(); foreach (var d in Listeners<UnityAction<T0>>()) d(arg0); }
    }
}

namespace UnityEditor.Events
{
    using UnityEngine.Events;

    // The editor's way to wire a method with no argument to an event in the inspector, as the scene table does.
    public static class UnityEventTools
    {
        public static void AddVoidPersistentListener(UnityEventBase unityEvent, UnityAction call) => unityEvent.m_Persistent.Add(call);
    }
}
