/*
 * Relays Unity's mouse down and up messages for this object to two UnityEvents, skipping either
 * one if it is null.
 */
using UnityEngine;
using UnityEngine.Events;

public class MouseHandler : MonoBehaviour {

	public UnityEvent onMouseDown;
	public UnityEvent onMouseUp;

	void OnMouseDown () 
	{
		if (onMouseDown!=null) onMouseDown.Invoke ();
	}

	void OnMouseUp () 
	{
		if (onMouseUp!=null) onMouseUp.Invoke ();
	}
}
