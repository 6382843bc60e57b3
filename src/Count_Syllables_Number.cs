/*
 * A tappable number card for a syllable-counting challenge: Set fills its label, colour and answer
 * flag; a press reports the number to the challenge singleton as good or bad and raises an
 * animator bool, which Update clears once the matching state plays.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class Count_Syllables_Number : MonoBehaviour, IPointerDownHandler
{
    /** Texto a mostrar */
    public Text m_text;
    public Image m_image;

    private bool isCorrect = true;

    private bool firstCardTouch   = false;

    private Animator anim;
    /// <summary>
    /// Full-path hashes, so the layer name "Card State" must match the animator's layer for
    /// Update's comparisons to succeed.
    /// </summary>
    int cardIdle        = Animator.StringToHash("Card State.card_idle");
    int cardCorrect     = Animator.StringToHash("Card State.card_correct");
    int cardIncorrect   = Animator.StringToHash("Card State.card_incorrect");
    AnimatorStateInfo   stateInfoCardState;

    private int number;

    void Awake () { 
        anim = GetComponent<Animator>();
    }

    private void Update()
    {
        // Only animator layer 0 is read.
        stateInfoCardState = anim.GetCurrentAnimatorStateInfo(0);

        if(stateInfoCardState.fullPathHash == cardCorrect && firstCardTouch)
        {
            anim.SetBool("touch_correct", false);
            firstCardTouch = false;
        }

        if (stateInfoCardState.fullPathHash == cardIncorrect && firstCardTouch)
        {
            anim.SetBool("touch_incorrect", false);
            firstCardTouch = false;
        }
    }

    /**
     * Establecer texto a mostrar en la carta
     * @param n     Texto a mostrar
     */
    public void Set(int n, Color col, bool correct = false)
    {
        m_text.text = n.ToString();
        m_image.color = col;
        isCorrect = correct;
        number = n;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        // Taps do nothing while the challenge blocks interaction.
        if (Challenge_LIN_MAT_Count_Syllables.instance.blockInteraction)
            return;

        // Moving the card last among its siblings draws it above them.
        transform.gameObject.transform.SetAsLastSibling();

        if (isCorrect)
        {
            transform.Find("CardCheckmark").gameObject.SetActive(true);
            Challenge_LIN_MAT_Count_Syllables.instance.OptionGood(number);
            anim.SetBool("touch_correct", true);
        }
        else
        {
            Challenge_LIN_MAT_Count_Syllables.instance.OptionBad(number);
            anim.SetBool("touch_incorrect", true);
        }

        // This flag arms Update to reset the touch bool once.
        if(firstCardTouch == false)
            firstCardTouch = true;
    }
}
