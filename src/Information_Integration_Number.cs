/*
 * Implements a draggable number card that shows a value, plays its number sound when pressed, and
 * snaps back to where the layout put it when released. Trigger callbacks track whether the card is
 * over the drop zone named after the challenge's current gameMode. A right card released there
 * reports OptionRight and removes itself; any other release reports OptionWrong. Handlers act only
 * while interactable, which the challenge sets.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Information_Integration_Number : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler
{
    public int number;
    public Text numberText;
    public Image m_border;
    public Image m_background;

    private RectTransform m_rect;
    private BoxCollider2D m_boxc;
    private Shadow m_shad;
    private bool correctOption;
    private bool correctAndDropped;

    public bool interactable;

    //texto
    RectTransform m_textRect;

    void Awake()
    {
        m_rect = GetComponent<RectTransform>();
        m_boxc = GetComponent<BoxCollider2D>();
        m_shad = m_background.GetComponent<Shadow>();
        m_textRect = numberText.GetComponent<RectTransform>();
    }

    /// <summary>
    /// Colours border and shadow with the phase colour. Position and collider size are read a
    /// second later in InitDelayed, after the grid has placed the card.
    /// </summary>
    public void Set(int numb, Color32 col, bool correct)
    {
        number = numb;
        numberText.text = numb.ToString();
        m_border.color = col;
        m_shad.effectColor = col;
        correctOption = correct;
        interactable = true;
        Invoke("InitDelayed", 1);
    }

    private Vector2 initialPosition;

    private void InitDelayed()
    {
        initialPosition = m_rect.position;
        // The collider matches the card's rect so triggers fire over its whole area.
        m_boxc.size = new Vector2(m_rect.rect.width, m_rect.rect.height);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!interactable)
            return;

        // The pulse runs only when the number sound actually started.
        if (Challenge_LIN_VIS_Information_Integration_Cards_1.instance.PlayNumberSound(number))
        {
            LeanTween.scale(this.gameObject, Vector2.one * 1.1f, 0.3f).setLoopPingPong(1);
        }
    }

    private Vector2 lastMousePosition;

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (!interactable)
            return;

        lastMousePosition = eventData.position;
        // Drawn above the other cards while dragged.
        this.transform.SetAsLastSibling();
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (!interactable)
            return;

        Vector2 currentMousePosition = eventData.position;
        // Moves by the pointer's change since the last event, so the card keeps its offset under
        // the pointer.
        Vector2 diff = currentMousePosition - lastMousePosition;
        Vector3 newPosition = m_rect.position + new Vector3(diff.x, diff.y, transform.position.z);

        m_rect.position = newPosition;
        lastMousePosition = currentMousePosition;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!interactable)
            return;
        gameObject.transform.localScale = Vector3.one;
        m_rect.position = initialPosition;
        // The flag is set on entering the zone and cleared on leaving it, so only a right card
        // released over the zone counts as dropped.
        if (correctAndDropped)
        {
            Challenge_LIN_VIS_Information_Integration_Cards_1.instance.OptionRight(number);
            Destroy(this.gameObject);
        }
        else
        {
            Challenge_LIN_VIS_Information_Integration_Cards_1.instance.OptionWrong();
        }
    }

    private void OnTriggerEnter2D(Collider2D col)
    {
        if (!interactable)
            return;

        // Entering any other collider clears the flag, so only the zone of the current phase can
        // accept the card.
        if (col.transform.name == Challenge_LIN_VIS_Information_Integration_Cards_1.instance.gameMode.ToString())
        {
            if (correctOption)
            {
                correctAndDropped = true;//corect!
            }
            else
            {
                correctAndDropped = false;
            }
        }
        else
        {
            correctAndDropped = false;
        }
    }

    private void OnTriggerExit2D(Collider2D col)
    {
        // Leaving the zone clears the flag even while the card is locked.
        if (col.transform.name == Challenge_LIN_VIS_Information_Integration_Cards_1.instance.gameMode.ToString())
        {
            correctAndDropped = false;
        }
    }
}
