using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// On-screen thumb stick. While pressed, the handle follows the finger up to maxMovRadius from
/// the centre, and X, Y give its offset in -1..1; on release it goes back to the centre and X, Y
/// to 0.
/// </summary>
public class Joystick : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public RectTransform handle;
    public float maxMovRadius = 100f;

    [HideInInspector]
    public float X;
    [HideInInspector]
    public float Y;

    private Vector2 center;

    public void OnPointerDown(PointerEventData eventData)
    {
        center = transform.position;
        OnDrag(eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Vector2 offset = eventData.position - center;
        if (offset.magnitude > maxMovRadius)
        {
            offset = offset.normalized * maxMovRadius;
        }
        if (handle != null)
        {
            handle.position = center + offset;
        }
        X = offset.x / maxMovRadius;
        Y = offset.y / maxMovRadius;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        X = Y = 0;
        if (handle != null)
        {
            handle.position = transform.position;
        }
    }

    void OnDisable()
    {
        X = Y = 0;
    }
}
