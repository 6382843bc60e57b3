// Stands in for Unity's yield instructions: YieldInstruction, WaitForSeconds, WaitUntil/WaitWhile, WaitForEndOfFrame, WaitForFixedUpdate, CustomYieldInstruction, Coroutine, AsyncOperation.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class YieldInstruction { }

    public sealed partial class WaitForSeconds : YieldInstruction
    {
        internal float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed partial class WaitForEndOfFrame : YieldInstruction { }
    public sealed partial class WaitForFixedUpdate : YieldInstruction { }

    public abstract partial class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed partial class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => !m_Predicate();
    }

    public sealed partial class WaitWhile : CustomYieldInstruction
    {
        readonly Func<bool> m_Predicate;
        public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
        public override bool keepWaiting => m_Predicate();
    }

    public sealed partial class Coroutine : YieldInstruction
    {
        internal MonoBehaviour m_Owner;
        internal IEnumerator m_Routine;
        internal string m_MethodName;
        internal readonly Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
        internal bool m_Finished;
        internal int m_ResumeFrame;
        internal Func<bool> m_Ready;
        internal bool m_AtEndOfFrame;
        internal Coroutine m_WaitingFor;
        internal Coroutine() { }
    }

    public partial class AsyncOperation : YieldInstruction
    {
        volatile bool m_IsDone;

        // May be set from a worker thread.
        public bool isDone
        {
            get => m_IsDone;
            // Unity's AsyncOperation has read-only isDone and progress, which only the engine
            // fills; here code can set them, and setting isDone true also sets progress to 1.
            internal set
            {
                if (value) progress = 1f;
                m_IsDone = value;
            }
        }
        public float progress { get; internal set; }
    }
}
