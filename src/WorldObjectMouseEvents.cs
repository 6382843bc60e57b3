using System;
using UnityEngine;

/// <summary>
/// Hands a touch on a world object (one with a collider) to whoever set ActionMouseDown.
/// </summary>
public class WorldObjectMouseEvents : MonoBehaviour
{
    public Action ActionMouseDown;

    void OnMouseDown()
    {
        if (ActionMouseDown != null)
            ActionMouseDown();
    }
}
