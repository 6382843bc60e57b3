/*
 * A number card in the option bar. It can be dragged only after the challenge calls EnableDrag.
 * Once released over a hole, OnTriggerStay2D compares numbers. A match completes the hole, reports
 * OptionGood and destroys the card; a mismatch reports OptionBad and sends the card back.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Seq_Option : MonoBehaviour, IDragHandler, IEndDragHandler, IPointerDownHandler
{
    public Image uiBackground;
    public Text uiNumber;
    public int number;
    private Canvas canvas;
    bool done;
    private BoxCollider2D bc2d;
    Vector2 startPoint;

    bool drag;

    bool canDrag;

    void Awake()
    {
        canvas = GetComponent<Canvas>();
        bc2d = GetComponent<BoxCollider2D>();
    }

    public void SetData(int n, Color c)
    {
        number = n;
        uiNumber.text = number.ToString();
        uiBackground.color = c;
    }

    public void EnableDrag()
    {
        canDrag = true;
        if (transform != null)
        {
            startPoint = transform.position;
        }
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Challenge_MAT_VIS_1_Sequence._instance.blockInteraction)
        {
            return;
        }
        Challenge_MAT_VIS_1_Sequence._instance.PlayNumberSound(number);
    }

    public void OnDrag(PointerEventData eventData)
    {
        if (Challenge_MAT_VIS_1_Sequence._instance.blockInteraction)
        {
            return;
        }
        if (!canDrag) return;
        // Drawn above the other cards while dragged.
        canvas.sortingOrder = 101;
        drag = true;
        transform.position = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {

        if (Challenge_MAT_VIS_1_Sequence._instance.blockInteraction)
        {
            return;
        }
        if (!canDrag) return;
        canvas.sortingOrder = 100;
        drag = false;
        // The 0.1 s delay lets OnTriggerStay2D fire, with drag false, while the card rests over a
        // hole. A matched card is destroyed before it returns.
        if (!done)
            Invoke("PlaceOnStartPoint", .1f);
    }

    private void PlaceOnStartPoint()
    {
        transform.position = startPoint;
        bc2d.enabled = true;
    }

    private void SetWrong()
    {
        // Stops the trigger from reporting the same wrong hole on every physics step.
        // PlaceOnStartPoint turns the collider back on.
        bc2d.enabled = false;
        Challenge_MAT_VIS_1_Sequence._instance.OptionBad(number);
        Invoke("PlaceOnStartPoint", .1f);
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        if (drag != true)
        {
            Challenge_MAT_VIS_1_Hole hole = collision.GetComponent<Challenge_MAT_VIS_1_Hole>();
            if(hole != null)
            {
                if (hole.GetNumber() == number)
                {
                    done = true;
                    hole.Complete(uiBackground.color);
                    Challenge_MAT_VIS_1_Sequence._instance.OptionGood(number);
                    Destroy(gameObject);
                }
                else
                {
                    SetWrong();
                }
            }
        }
    }
}
