/*
 * Makes a number card that the player can tap to hear its number and drag onto a drop zone.
 * Dragging moves the card by pointer deltas. Trigger callbacks on its 2D collider set
 * correctAndDropped while the card sits on a zone whose name equals its type. On release the card
 * snaps back and either reports a right answer to the challenge and destroys itself, or reports a
 * miss.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.UI.ProceduralImage;

public class Sound_Consonantal_Card_Number : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler
{
	public int number;
	public Text numberText;
	public Image m_border;
	public Image m_background;
	RectTransform m_rect;
	BoxCollider2D m_boxc;
	Shadow m_shad;
	public string type;
	/// <summary>
	/// True while the card overlaps its matching zone; OnEndDrag reads it.
	/// </summary>
	bool correctAndDropped;
	public bool interactable;
	RectTransform m_textRect;
	ProceduralImage m_pimageBorders;
	Vector2 lastMousePosition;
	Vector2 initialPosition;

	private void Awake()
	{
		m_rect = GetComponent<RectTransform>();
		m_boxc = GetComponent<BoxCollider2D>();
		m_shad = m_background.GetComponent<Shadow>();
		m_textRect = numberText.GetComponent<RectTransform>();
		// Takes the first child named Borders; Set writes its border width.
		foreach (Transform child in transform)
		{
			if (child.name == "Borders")
			{
				m_pimageBorders = child.GetComponent<ProceduralImage>();
				return;
			}
		}
	}

	public void Set(int numb, string t = "", int border = 1)
	{
		number = numb;
		numberText.text = numb.ToString();
		type = t;
		interactable = true;
		m_pimageBorders.BorderWidth = border;
		// Delayed one second to give the parent layout time to place and size the card before its
		// resting position and collider size are taken.
		Invoke("InitDelayed", 1f);
	}

	void InitDelayed()
	{
		initialPosition = m_rect.position;
		// The collider matches the rect, so triggers fire over the whole card.
		m_boxc.size = new Vector2(m_rect.rect.width, m_rect.rect.height);
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (!interactable)
			return;
		if (Challenge_LIN_VIS_Sound_Consonantal_Cards_1.instance.PlayNumberSound(number))
		{
			// Pulses to 1.1 and back only when the number sound actually started.
			LeanTween.scale(gameObject, Vector2.one * 1.1f, 0.3f).setLoopPingPong(1);
		}
	}

	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!interactable)
			return;
		lastMousePosition = eventData.position;
		// Keeps the dragged card drawn above its sibling cards.
		transform.SetAsLastSibling();
	}

	public void OnDrag(PointerEventData eventData)
	{
		if (!interactable)
			return;
		Vector2 currentMousePosition = eventData.position;
		Vector2 diff = currentMousePosition - lastMousePosition;
		Vector3 newPosition = m_rect.position + new Vector3(diff.x, diff.y, transform.position.z);
		m_rect.position = newPosition;
		lastMousePosition = currentMousePosition;
	}

	public void OnEndDrag(PointerEventData eventData)
	{
		if (!interactable)
			return;
		// The card always returns to its recorded position; a right card is then removed.
		gameObject.transform.localScale = Vector3.one;
		m_rect.position = initialPosition;
		if (correctAndDropped)
		{
			Challenge_LIN_VIS_Sound_Consonantal_Cards_1.instance.OptionRight(number, type);
			Destroy(gameObject);
		}
		else
		{
			Challenge_LIN_VIS_Sound_Consonantal_Cards_1.instance.OptionWrong();
		}
	}

	/// <summary>
	/// Only the last zone entered counts; a zone name equal to type marks the drop right, any other
	/// zone, or leaving that one, clears it.
	/// </summary>
	void OnTriggerEnter2D(Collider2D col)
	{
		if (!interactable)
			return;
		if (col.transform.name == type)
			correctAndDropped = true;
		else
			correctAndDropped = false;
	}

	void OnTriggerExit2D(Collider2D col)
	{
		if (col.transform.name == type)
			correctAndDropped = false;
	}
}
