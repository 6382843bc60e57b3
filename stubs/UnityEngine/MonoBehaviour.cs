// Stands in for UnityEngine.MonoBehaviour: coroutines and Invoke (messages are called by the Host loop).
using System;
using System.Collections;

namespace UnityEngine
{
    public partial class MonoBehaviour : Behaviour
    {
        internal bool m_Awoken, m_Started, m_OnEnableCalled;

        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var routine = Host.CallNamed(this, methodName, value) as IEnumerator;
            if (routine == null) { Debug.LogError($"Coroutine '{methodName}' couldn't be started!"); return null; }
            return Host.StartCoroutine(this, routine, methodName);
        }
        public void StopCoroutine(IEnumerator routine) => Host.StopCoroutines(this, c => routine != null && c.m_Routine == routine);
        public void StopCoroutine(Coroutine routine) => Host.StopCoroutines(this, c => c == routine);
        public void StopCoroutine(string methodName) => Host.StopCoroutines(this, c => c.m_MethodName == methodName);
        public void StopAllCoroutines() => Host.StopCoroutines(this, c => true);

        public void Invoke(string methodName, float time) => Host.AddInvoke(this, methodName, time, -1f);

        public static void print(object message) => Debug.Log(message);
    }
}
