using System;
using UnityEngine;

/// <summary>
/// Simple class that allows Actions to be run when a 3D Object is clicked on.
/// </summary>
public class ActionOnMouseEvents3D : MonoBehaviour
{
	/// <summary>
	/// The action that will be called when the mouse is pressed on top of this object.
	/// </summary>
	public Action actionOnMouseDown;

	/// <summary>
	/// Unity calls this only for objects with a collider; nothing happens while no action is set.
	/// </summary>
	private void OnMouseDown()
	{
		if ( actionOnMouseDown != null )
		{
			actionOnMouseDown();
		}
	}
}
