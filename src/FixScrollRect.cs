using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Sits on a scroll view and marks while it is being dragged, so the items in it can tell a tap
/// from the end of a scroll.
/// </summary>
public class FixScrollRect : MonoBehaviour, IBeginDragHandler, IEndDragHandler
{
    public static bool dragged;

    public void OnBeginDrag(PointerEventData eventData)
    {
        dragged = true;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        dragged = false;
    }

    void OnDisable()
    {
        dragged = false;
    }
}
