using System;
using UnityEngine;

/// <summary>
/// The simplest version of the mouse click events.
/// </summary>
public class ActionOnMouseClick : MonoBehaviour
{
	/// <summary>
	/// Called only when the ray under the cursor hits something on this object's own layer.
	/// </summary>
	public Action<ActionOnMouseClick> onClick;

	[HideInInspector]
	public Vector3 lastClickedPoint;

	[HideInInspector]
	private void OnMouseDown()
	{
		// Check that it's enabled and that the onClick is assigned
		if ( !enabled || onClick == null ) return;

		RaycastHit hit;
		// The ray is limited to 100 units and to this object's layer, so other layers in front are
		// ignored.
		if ( Physics.Raycast( Camera.main.ScreenPointToRay( Input.mousePosition ), out hit, 100f, 1 << gameObject.layer ) )
		{
			lastClickedPoint = hit.point;
			onClick( this ); // Invoke action
		}
	}
}
