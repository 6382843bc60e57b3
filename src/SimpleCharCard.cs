using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// Draggable letter card. A drop only counts when the card ends over the trigger named
/// dropTargetName and is the correct option.
/// </summary>
public class SimpleCharCard : MonoBehaviour, IDragHandler, IEventSystemHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler
{
    //These options should be set by the logic that instance the CharCard
    //==================================================================================
    public char            charid;//this is the character represented
    public Text            uiText;//optional component, used as reference to the text component showing the character
    public Image           m_border;//the main border/background
    public Image           m_background;//the color inside the border/background
    //==================================================================================


    //internal state/options like rectTransform and boxCollider
    //==================================================================================
    private RectTransform  m_rect;
    private BoxCollider2D  m_boxc;
    private Shadow         m_shad;
    private bool           correctOption;
    private bool           correctAndDropped;
    public  bool           interactable;
    //==================================================================================

    
    //===================================================================
    private RectTransform  m_textRect;
    private GameObject     callback;
    //===================================================================
    
    public string dropTargetName;
    private int positionIndex;
    //===================================================================

    private bool isReadyToDrag;
    //===================================================================
    private Vector2 lastMousePosition;
    private Vector2 initialPosition;


    void Awake()
    {
        m_rect       = GetComponent<RectTransform> ();
        m_boxc       = GetComponent<BoxCollider2D> ();
        m_shad       = m_background.GetComponent<Shadow> ();
        m_textRect   = uiText.GetComponent<RectTransform> ();
    }

    /// <summary>
    /// Leaves interactable false, so the caller must enable it. The reference position and collider
    /// are recorded one second later.
    /// </summary>
    public void Set(GameObject _callback, string dropTarget, char c, UnityEngine.Color32 col, bool correct, int index = -1)
    {
        //dont react to any pointer event at this time
        interactable = false;

        //isn't ready to drag, the user must be pressed the object
        isReadyToDrag = false;

        //char info
        charid              = c;
        uiText.text         = c.ToString();

        //set visual appearance, bg and border. Also Border shadow is the same color than the border
        m_border.color      = col;
        m_shad.effectColor  = col;
       
        //This char CHAR is the correct one, the one need to be dropped in the drop target
        correctOption = correct;

        //this is the target name where this object must be dropped
        dropTargetName = dropTarget;

        //this is the gameObject that will be holded the CHAR callback
        callback = _callback;

        //initialize index position
        positionIndex = index;

        //Set index position or set name of the object
        if (index >= 0)
        {
            // A non-negative index becomes the object name; otherwise the letter is used.
            transform.name = index.ToString();
        }
        else
        {
            transform.name = c.ToString();
        }

        // Delayed so layout can finish placing the card before its position and size are read.
        Invoke ("InitDelayed", 1f);
    }

    void InitDelayed()
    {
        //record initial position
        initialPosition = m_rect.position;

        //reset boxcollider
        m_boxc.size     = new Vector2(m_rect.rect.width, m_rect.rect.height);
    }

    //This callback gestures
    public void OnPointerDown(PointerEventData eventData)
    {
        if(!interactable )
            return;

        //when the object is holded the object is ready to drag only if the user realease the finger and then press again
        isReadyToDrag = true;

        // The pulse and touch message are skipped while a tween is still running on the card.
        if (callback && !LeanTween.isTweening(gameObject))
        {
            //this is a visual cue
            LeanTween.scale(gameObject, Vector2.one * 1.1f, 0.3f).setLoopPingPong(1);

            //send holded letter
            callback.SendMessage("OnTouchCharCard", charid);
        }
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if(!interactable )
            return;

        if (!isReadyToDrag)
            return;

        lastMousePosition = eventData.position;

        //Bring to front always
        transform.SetAsLastSibling();

    }

    public void OnDrag(PointerEventData eventData)
    {
        if(!interactable )
            return;

        if (!isReadyToDrag)
            return;

        //move newPos from lastmousePos to currentMousePos
        Vector2 currentMousePos = eventData.position;

        Vector2 diffToCurrentMousePos = currentMousePos - lastMousePosition;

        // Moves by the pointer change since the last frame, so the offset between card and finger
        // stays the same.
        Vector3 newPos =  m_rect.position + new Vector3(diffToCurrentMousePos.x, diffToCurrentMousePos.y, transform.position.z);

        m_rect.position = newPos;

        lastMousePosition = currentMousePos;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if(!interactable)
            return;
        
        if (!isReadyToDrag)
            return;

        //reset scale (can be modified when holded)
        gameObject.transform.localScale = Vector3.one;

        //reset to initial position when dragging end, if correct, other object will destroy this, else see GBiQUI logic
        m_rect.position = initialPosition;


        //send callback
        if (callback)
        {
            if (correctAndDropped)
            {
                callback.SendMessage("OnReleaseCharCardCorrect", charid);

                //Destroy self
                Destroy (gameObject);
            }
            else
            {
                callback.SendMessage("OnReleaseCharCardWrong", charid);
            }
        }
        
        
    }

    /// <summary>
    /// The last trigger entered decides the result, so passing over other triggers after the target
    /// cancels it.
    /// </summary>
    void OnTriggerEnter2D(Collider2D col)
    {
        if (!interactable)
            return;

        //if char is dropped under the trigger and its correct, correctAndDropped is true
        if (col.transform.name == dropTargetName && correctOption)
        {
            correctAndDropped = true;
        }
        else
        {
            correctAndDropped = false;
        }
    }

    void OnTriggerExit2D(Collider2D col)
    {
        //leaving the drop target means the card no longer ends over it
        if (col.transform.name == dropTargetName)
        {
            correctAndDropped = false;
        }
    }

}
