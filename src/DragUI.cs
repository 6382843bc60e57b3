/*
 * Lets a UI element follow the pointer while dragged, then reports through one of two callbacks
 * whether it was released over the named object, and snaps it back. OnBeginDrag stores the offset
 * between element and pointer, which OnDrag reuses on every move; OnEndDrag saves the drop point,
 * finds any missing event system or raycaster, and picks the callback. Awake captures the start
 * position unless forcedInitialPosition is set, and SetInitialPosition overwrites it at any time.
 * A clip, if set, plays at each drag start.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A UI element the child drags. On release it raycasts the UI under the pointer: a hit on the
/// object named gameObjectName calls actionDroppedOnTarget, anything else calls
/// actionDroppedOnWrongTarget. Either way it then goes back to its initial position;
/// lastPosition keeps where it was dropped.
/// </summary>
public class DragUI : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public string id;
    public string gameObjectName;
    public AudioClip audioClip;

    public EventSystem m_EventSystem;
    public GraphicRaycaster m_Raycaster;

    public Action<DragUI> actionDroppedOnTarget;
    public Action<DragUI> actionDroppedOnWrongTarget;

    [HideInInspector]
    public Vector3 lastPosition;

    /// <summary>
    /// Set when the initial position is given through SetInitialPosition, so Awake keeps it.
    /// </summary>
    [HideInInspector]
    public bool forcedInitialPosition;

    private Vector3 initialPosition;
    private Vector3 offset;
    private AudioSource audioSource;

    void Awake()
    {
        if (!forcedInitialPosition)
        {
            initialPosition = transform.position;
        }
    }

    public void SetInitialPosition(Vector3 position)
    {
        initialPosition = position;
    }

    public void ResetPosition()
    {
        transform.position = initialPosition;
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Keeps the grab point under the pointer: element at (100,50) and pointer at (90,40) give
        // offset (10,10), so OnDrag places it at pointer + (10,10) rather than jumping.
        offset = transform.position - (Vector3)eventData.position;
        // Draws it above its sibling UI elements while dragged.
        transform.SetAsLastSibling();

        if (audioClip != null)
        {
            // The source is looked up or added once, then cached.
            if (audioSource == null)
            {
                audioSource = GetComponent<AudioSource>();
                if (audioSource == null)
                {
                    audioSource = gameObject.AddComponent<AudioSource>();
                    audioSource.playOnAwake = false;
                }
            }
            audioSource.clip = audioClip;
            audioSource.Play();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        transform.position = (Vector3)eventData.position + offset;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        // Saved before ResetPosition moves the element back, so callbacks can read the drop point.
        lastPosition = transform.position;

        if (m_EventSystem == null)
        {
            m_EventSystem = EventSystem.current;
        }
        if (m_Raycaster == null)
        {
            m_Raycaster = GetComponentInParent<GraphicRaycaster>();
        }

        bool onTarget = false;
        // Without a raycaster, onTarget stays false and the drop counts as wrong.
        if (m_Raycaster != null)
        {
            PointerEventData pointer = new PointerEventData(m_EventSystem);
            pointer.position = eventData.position;
            List<RaycastResult> results = new List<RaycastResult>();
            m_Raycaster.Raycast(pointer, results);

            foreach (RaycastResult result in results)
            {
                // Exact name match; the first hit ends the search.
                if (result.gameObject.name == gameObjectName)
                {
                    onTarget = true;
                    break;
                }
            }
        }

        if (onTarget)
        {
            if (actionDroppedOnTarget != null) actionDroppedOnTarget(this);
        }
        else
        {
            if (actionDroppedOnWrongTarget != null) actionDroppedOnWrongTarget(this);
        }

        // Runs after the callbacks, so any position a callback sets is overwritten.
        ResetPosition();
    }
}
