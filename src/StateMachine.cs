using System.Collections.Generic;

/// <summary>
/// A stack of states for plain classes, with the same rules as OWS: PushState pauses the current
/// state and starts the new one, PopState ends the top state and resumes the one below, and
/// ChangeState ends the current state and starts its replacement. Update runs the top state.
/// </summary>
public class StateMachine
{
    private Stack<State> stateStack = new Stack<State>();
    protected State state = null;

    public void PushState(State s)
    {
        if (state != null)
        {
            stateStack.Push(state);
            state.Pause();
        }
        state = s;
        s.Start();
    }

    public void PopState()
    {
        if (state != null)
        {
            state.End();
            state = null;
            if (stateStack.Count > 0)
            {
                state = stateStack.Pop();
                state.Resume();
            }
        }
    }

    public void ChangeState(State s)
    {
        if (state != null)
            state.End();
        s.Start();
        state = s;
    }

    /// <summary>
    /// Ends the current state and every stacked one, top first, and leaves the machine empty.
    /// </summary>
    public void Clear()
    {
        if (state != null)
        {
            State current = state;
            state = null;
            current.End();
        }
        while (stateStack.Count > 0)
            stateStack.Pop().End();
    }

    public void Update()
    {
        if (state != null)
            state.Update();
    }

    public class State
    {
        public virtual void Start()
        {
        }

        public virtual void Update()
        {
        }

        public virtual void End()
        {
        }

        public virtual void Pause()
        {
        }

        /// <summary>
        /// Runs each time this state is on top again after the state above it was popped.
        /// </summary>
        public virtual void Resume()
        {
        }
    }
}
