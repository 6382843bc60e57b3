/*
 * Draggable card for an ordering exercise. Pointer down and up call the onDrag and onRelease
 * callbacks and toggle a dragging flag, dragging moves the card to the pointer, and once released
 * it eases back to its parent's origin each physics step. All three pointer handlers do nothing
 * while enableDrag is false.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System;

public class UICardOrderSequence : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler
{	
	[Header ("Background")]
	public Image background;
	
	[Header ("Colours")]
	public Color green;
	public Color red;
    [HideInInspector]
    public bool enableDrag = true;

    [Header("Data")]
	public Text text;
	public int numOrderSequence;

    public UIOptionOrderSequence option;
    public RectTransform referenceSlot;

    bool dragging;
    bool started;

    //info
    public bool took;

    public Action onDrag;
    public Action onRelease;

    public AudioSource audioSource;

    public void SetNormal()
	{
		background.color = green;
	}
	
	public void SetCorrect()
	{
		background.color = green;
	}
	
	public void SetIncorrect()
	{
		background.color = red;
	}

    public void OnPointerDown(PointerEventData eventData)
    {
        if ( !enableDrag )
        {
            return;
        }
        if (onDrag != null)
        {
            onDrag();
        }
        dragging = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if ( !enableDrag )
        {
            return;
        }
        if (onRelease != null)
        {
            onRelease();
        }
        dragging = false;
    }

    private void FixedUpdate()
    {
        if ( !started )
        {
            started = true;
        }

        if (!dragging)
        {
            // Scaling the local position by 0.9 closes 10% of the gap each fixed step: an offset
            // of 100 becomes 90, then 81, tending toward zero without reaching it exactly.
            transform.localPosition *= 0.9f;
        }
    }

    private void Start()
    {
        if( !referenceSlot )
        {
            // When no slot is assigned in the Inspector, the parent's RectTransform is used.
            referenceSlot = transform.parent.GetComponent<RectTransform>();
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        if ( !enableDrag )
        {
            return;
        }
        transform.position = eventData.position;
    }
    
}
