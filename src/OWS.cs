/*
 * Runs a stack of nested states, and Update forwards each frame to the current state only.
 * PushState pauses and stacks the current one, PopState ends it and resumes the one below, and
 * ChangeState replaces it without touching the stack. WaitState pops itself after a delay and then
 * calls its callback.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

public class OWS : MonoBehaviour
{
	public delegate void FloatCallback (float p);
	public delegate void VoidCallback ();

	private Stack<State> state_stack = new Stack<State> ();
	protected State state = null;

	public void PushState (State s)
	{
		if (state != null) {
			this.state_stack.Push (state);
			state.Pause ();
		}
		state = s;
		// The parent is set before Start so the state can reach this machine from its own methods.
		s.parent = this;
		s.Start ();
	}

	public void PopState ()
	{
		if (state != null) {
			state.End ();
			state = null;
			if (state_stack.Count > 0) {
				state = state_stack.Pop ();
				state.Resume ();
			}
		}
	}

	public void ChangeState (State s)
	{
		s.parent = this;
		if (state != null)
			state.End ();
		s.Start ();
		state = s;
	}

	void Start ()
	{
	}

	void Update ()
	{
		if (state != null)
			state.Update ();
	}

	public class State
	{
		public OWS parent;
		public State ()
		{
		}

		public virtual void Update ()
		{
		}

		public virtual void FixedUpdate ()
		{
		}

		public virtual void Start ()
		{
		}

		public virtual void End ()
		{
		}

		public virtual void Pause ()
		{
		}

		public virtual void Resume ()
		{
		}
	}

	public class WaitState : State
	{
		float t;
		VoidCallback c;

		public WaitState (float wt, VoidCallback cb)
		{
			this.c = cb;
			this.t = wt;
		}

		public override void Start ()
		{
		}

		public override void Update ()
		{
			// Counts down by frame time, so a wait of 0 ends on its first Update.
			this.t -= Time.deltaTime;
			if (this.t < 0) {
				// The callback runs after the pop, so it sees the resumed state.
				parent.PopState ();
				if (c != null)
					c ();
			}
		}
	}
}
