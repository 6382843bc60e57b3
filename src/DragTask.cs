/*
 * Provides generic drag and drop without judging answers. Pointer down on a source starts a drag,
 * and Update moves it under the mouse while highlighting the DragTarget beneath. On release over a
 * target, it passes the source object and target to onDrop, and in every case returns the source
 * to its start. The owner, such as DragTextCompletionDynamic, decides in onDrop whether the drop
 * was right.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class DragTask : MonoBehaviour
{
    public DragTarget[] targets;
    public GameObject[] sources;
    /// <summary>
    /// Invoked without a null check, so it must be assigned before the first drop onto a target.
    /// </summary>
    public System.Action<GameObject, DragTarget> onDrop;

    DragTarget currentSelection;
    Vector3 dragPos;
    MaskableGraphic currentDrag;
    /// <summary>
    /// Listeners are bound to each source object, so reordering the sources array afterwards, as
    /// DragTextCompletionDynamic does, keeps them working.
    /// </summary>
    void Start()
    {
        foreach (var source in sources)
        {
            // A per-iteration copy is captured, so each listener refers to its own source.
            var src = source;
            source.GetComponent<EventTrigger>().AddListener(EventTriggerType.PointerDown, (d) =>
            {
                currentDrag = src.GetComponent<MaskableGraphic>();
                dragPos = currentDrag.transform.position;
                // Disabling raycasts on the dragged graphic lets the raycast in Update find the
                // target underneath it.
                currentDrag.raycastTarget = false;
                src.GetComponent<AudioSource>()?.Play();
            });
        }
    }

    void Update()
    {
        if (currentDrag)
        {
            currentDrag.transform.position = Input.mousePosition;

            DragTarget newSelected = null;

            PointerEventData pData = new PointerEventData(EventSystem.current);
            pData.pointerId = -1;
            pData.position = Input.mousePosition;

            List<RaycastResult> rayCasts = new List<RaycastResult>();
            EventSystem.current.RaycastAll(pData, rayCasts);
        
            foreach (RaycastResult result in rayCasts)
            {
                newSelected = result.gameObject.GetComponent<DragTarget>();
                if (newSelected)
                {
                    break;
                }
            }

            // Only a change of hovered target toggles borders, so at most one stays lit.
            if (currentSelection != newSelected)
            {
                if (currentSelection)
                {
                    currentSelection.border.SetActive(false);
                }

                currentSelection = newSelected;

                if (currentSelection)
                {
                    currentSelection.border.SetActive(true);
                }
            }

            // Release restores position and raycasts, and clears currentDrag, whether or not a
            // target was hit.
            if (Input.GetMouseButtonUp(0))
            {
                if (currentSelection)
                {
                    currentSelection.border.SetActive(false);
                    onDrop.Invoke(currentDrag.gameObject, currentSelection);
                }
                currentDrag.transform.position = dragPos;
                currentDrag.raycastTarget = true;
                currentDrag = null;
            }
        }
    }
}
