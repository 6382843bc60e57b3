using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Generic drag and drop for UI or 2D options. It follows the pointer while pressed, keeps the
/// trigger collider it is over in collider2d and raises onDown/onUp (set in the inspector) with
/// itself. It stays where it is released; ReturnToOrigin sends it back. A UniversalTrigger it
/// is released on receives it.
/// </summary>
public class UniversalDragNDrop : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    [Serializable]
    public class DragNDropEvent : UnityEvent<UniversalDragNDrop> { }

    public DragNDropEvent onDown = new DragNDropEvent();
    public DragNDropEvent onUp = new DragNDropEvent();

    [HideInInspector]
    public bool dragging;

    /// <summary>
    /// The trigger collider the option is over, or null.
    /// </summary>
    [HideInInspector]
    public Collider2D collider2d;

    private Vector3 initialPosition;
    private Vector3 offset;
    private bool nullified;

    void Awake()
    {
        SetInitialPosition();
    }

    /// <summary>
    /// The current position becomes the one ReturnToOrigin goes back to.
    /// </summary>
    public void SetInitialPosition()
    {
        initialPosition = transform.position;
    }

    /// <summary>
    /// Same as SetInitialPosition; callers use it once a layout group has placed the option.
    /// </summary>
    public void SetInitialPositionCurrent()
    {
        SetInitialPosition();
    }

    public void ReturnToOrigin()
    {
        transform.position = initialPosition;
    }

    /// <summary>
    /// Locks the option for good: it no longer drags or raises events.
    /// </summary>
    public void Nullify()
    {
        nullified = true;
        dragging = false;
        collider2d = null;
        enabled = false;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (nullified || !enabled)
            return;

        dragging = true;
        offset = transform.position - (Vector3)eventData.position;
        onDown.Invoke(this);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!dragging)
            return;

        transform.position = (Vector3)eventData.position + offset;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (!dragging)
            return;

        dragging = false;
        onUp.Invoke(this);

        if (collider2d != null)
        {
            UniversalTrigger trigger = collider2d.GetComponent<UniversalTrigger>();
            if (trigger != null)
            {
                trigger.Drop(gameObject);
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        collider2d = collision;
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collider2d == collision)
        {
            collider2d = null;
        }
    }
}
