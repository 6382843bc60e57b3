/*
 * Marks a drop target whose border object is shown while a dragged item hovers over it.
 */
using UnityEngine;

public class DragTarget : MonoBehaviour
{
    public GameObject border;

    internal bool taken;

    public virtual void SetHL(bool hl)
    {

    }

    public virtual void AcceptWord()
    {

    }
}
