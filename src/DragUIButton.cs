using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// An answer button the child drags onto a ValidateDraggedAnswer. On release over one it asks
/// that target to validate this button; the button then goes back to its place, unless it was
/// the right answer, which the target removes through DestroyButton.
/// </summary>
public class DragUIButton : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    private Vector3 initialPosition;
    private Vector3 offset;

    public void OnBeginDrag(PointerEventData eventData)
    {
        initialPosition = transform.position;
        offset = transform.position - (Vector3)eventData.position;
        transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = (Vector3)eventData.position + offset;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        transform.position = initialPosition;

        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventData, results);
        foreach (RaycastResult result in results)
        {
            ValidateDraggedAnswer target = result.gameObject.GetComponentInParent<ValidateDraggedAnswer>();
            if (target != null)
            {
                target.ValidateAnswer(gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// Called on every option once an answer is right; only the button that was that answer goes.
    /// </summary>
    public void DestroyButton(GameObject answer)
    {
        if (answer == gameObject)
        {
            Destroy(gameObject);
        }
    }
}
