/*
 * Drives a draggable number card for a sum challenge. Set gives the card its number, font size and
 * a callback object, and a second later InitDelayed records its home position and fits the
 * collider. While interactable, a drag moves the card by the pointer's change in position, and 2D
 * triggers record the collider under it and whether that collider's name matches the number. On
 * drop the card snaps home and sends OptionRight (then destroys itself) or OptionWrong to the
 * callback, and OnEndDragCallback when requested and over a collider.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class ChallengeNumberCardDrag : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler 
{
	public Challenge_MAT_VIS_1_Sum_Sets mainScript;

	private Vector2 lastMousePosition;

	private bool correctAndDropped;
	public bool interactable;
	private bool callbackToCol;

	public Text uiText;
	public int value;
	
	public RectTransform bg;
	public RectTransform borders;
	
	private GameObject callbackAction;
    private GameObject callbackActionCollider;
	
	private RectTransform m_rect;
	private BoxCollider2D m_boxc;
	private Vector2 initialPosition;
		
	private void Awake()
	{
		m_rect = GetComponent<RectTransform>();
		m_boxc = GetComponent<BoxCollider2D>();
	}
		
	public void Set(int number, float fontSize = 10, GameObject callback = null, bool sendCallbackToCollider = false)
	{
		value = number;
        uiText.text = value.ToString();
		uiText.fontSize = Mathf.RoundToInt(fontSize);
		
		callbackAction = callback;
		// Set leaves the card non-interactable; interactable must be switched on from outside
		// before touches and drags have any effect.
		interactable = false;
        callbackToCol = sendCallbackToCollider;
		
		//Delay for better coordinates
		Invoke("InitDelayed", 1);
	}
	
	void InitDelayed()
	{
		// Taken after the one-second delay so layout has placed the card; OnEndDrag returns the
		// card to this position.
		initialPosition = m_rect.position;
		m_boxc.size = new Vector2(m_rect.rect.width, m_rect.rect.height);
		
		bg.offsetMin = new Vector2(0f,1); //left, bottom 
		bg.offsetMax = new Vector2(0f, 0f); //-right, -top
		
		borders.offsetMin = new Vector2(0f,0); //left, bottom 
		borders.offsetMax = new Vector2(0f, 0f);
	}
		
	public void OnPointerDown(PointerEventData eventData) 
	{
		if(!interactable)
			return;
		
		if(callbackAction != null)
			callbackAction.SendMessage("OnTouch", value);
	}

	public void OnBeginDrag(PointerEventData eventData) 
	{
		if(!interactable)
			return;
		lastMousePosition = eventData.position;

		// Moving the card to the end of its siblings draws it above the other cards while it is
		// dragged.
		this.transform.SetAsLastSibling();
	}

	public void OnDrag(PointerEventData eventData) 
	{
		if(!interactable)
			return;
		Vector2 currentMousePosition = eventData.position;
		// The card follows the pointer by the difference from the last event, so it keeps the
		// offset between pointer and card from where the drag began.
		Vector2 diff = currentMousePosition - lastMousePosition;

		Vector3 newPosition = m_rect.position + new Vector3(diff.x, diff.y, this.transform.position.z);

		m_rect.position = newPosition;
		lastMousePosition = currentMousePosition;
	}

	public void OnEndDrag(PointerEventData eventData) 
	{
		if(!interactable)
			return;
            
        if(mainScript != null)
        	mainScript.numCard = value;
		
		//Restore size and position
		this.gameObject.transform.localScale = Vector3.one;
		m_rect.position = initialPosition;
		
		// The receivers get the card's value and the collider it is over.
		object[] parameters = new object[2]{value, callbackActionCollider};
		
		if(correctAndDropped)
		{
			if(callbackAction != null)
				callbackAction.SendMessage("OptionRight", parameters);
			
			// Destroy takes effect at the end of the frame, so the code below still runs for this
			// card.
			Destroy(this.gameObject);
		}
		else
		{
			if(callbackAction != null)
				callbackAction.SendMessage("OptionWrong", parameters);
        }
        
        // OnEndDragCallback is sent only when the card ended over a collider and Set asked for it.
        if(callbackActionCollider != null && callbackToCol)
        {
        	//Send the event to our action
        	if(callbackAction != null)
				callbackAction.SendMessage("OnEndDragCallback", value);
        }
	}
	
	void OnTriggerEnter2D(Collider2D col) {
        if(!interactable)
			return;
			
            callbackActionCollider = col.gameObject;
        
			Debug.Log("<challenge> Card Value: " + col.name);
		
			// A drop counts as correct when the collider's object name equals the card's number,
			// e.g. "7". Only the most recent trigger counts, until the card leaves it.
			if(col.transform.name == value.ToString())
				correctAndDropped = true;
			else
			    correctAndDropped = false;
	}

	void OnTriggerExit2D(Collider2D col) {
		// Leaving any other collider does not clear the state, so only exiting the recorded one
		// resets the match.
		if(col.gameObject == callbackActionCollider) {
			callbackActionCollider = null;
			correctAndDropped = false;
		}
	}
}
