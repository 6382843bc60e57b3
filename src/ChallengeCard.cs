/*
 * Turns a UI card into a touchable answer option for a challenge: Set stores the owner object, id,
 * sprite and mode flags, and OnPointerDown reports each touch to that owner through SendMessage. A
 * touch follows one of three modes, checked in order: two-touch confirmation, sound-only, or
 * immediate correct/incorrect feedback. That feedback goes through the Animator's touch_correct
 * and touch_incorrect bools, which ResetAnimator clears 0.1 s later. The owner can also drive the
 * feedback itself with AnimateCorrect, AnimateIncorrect, ResetTween and Pin.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ChallengeCard : MonoBehaviour, IPointerDownHandler
{
    public string i18id; //stores card texts
    public Image icon; //stores card image
    public GameObject checkmark;
    Animator m_animator;
    bool correct; //card that is correct
    bool soundOnly; // card only plays its sound
    bool confirmation; //two phases, confirmacion for emparejar
    bool done; //the card when the student ansewred correctly
    /// <summary>
    /// Starts at 1 in Set. Phase 1 waits for the first touch and phase 2 for the confirming one;
    /// ResetTween puts it back to 1.
    /// </summary>
    int confirmationPhase;
    GameObject instance;
    //boton interactivo hasta que se responde correctamente
    public bool interaction;
    [HideInInspector]
    public bool sendCard;

    Vector3 initialScale;
    bool animatorStateBeforePin;


    void Awake()
    {
        m_animator = GetComponent<Animator>();
        checkmark.SetActive(false);
    }

    public void Set(GameObject originClass, string id, Sprite image, bool correctOption = false, bool isSoundOnly = false, bool requiresConfirmation = false)
    {
        instance = originClass;
        sendCard = false;
        i18id = id;
        icon.sprite = image;
        correct = correctOption;
        soundOnly = isSoundOnly;
        confirmation = requiresConfirmation;
        confirmationPhase = 1;
        interaction = true;
        // Captured here so every grow-and-shrink tween returns to the size the card had when it
        // was set up.
        initialScale = transform.localScale;
        done = false;
    }

    // Set using VFS
    public void Set(GameObject originClass, string id, VFS vfs, bool correctOption = false, bool isSoundOnly = false)
    {
        // Only the sprite lookup uses the stripped id; the original id, suffix included, is still
        // stored as i18id. For example, "sun_cl" looks up "sun_1" and then "sun_01". Confirmation
        // stays off because this overload passes no requiresConfirmation.
        string normalizedId = id;
        if (normalizedId.Contains("_cl"))
            normalizedId = normalizedId.Replace("_cl", "");
        if (normalizedId.Contains("_pelota"))
            normalizedId = normalizedId.Replace("_pelota", "");

        Sprite s = vfs.Get<Sprite>(normalizedId + "_1", true);
        if (s == null)
            s = vfs.Get<Sprite>(normalizedId + "_01", true);

        Set(originClass, id, s, correctOption, isSoundOnly);
    }

    public void Animate()
    {
        LeanTween.scale(gameObject, initialScale * 1.05f, 0.2f).setEaseInOutCirc();
        LeanTween.scale(gameObject, initialScale, 0.2f).setEaseInOutCirc().setDelay(0.2f);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (!interaction)
        {
            return;
        }

        // Moves the card to the end of its parent's children so it draws over its siblings while
        // it animates.
        gameObject.transform.SetAsLastSibling();

        if (confirmation)
        {
            // Unity's bool conversion treats a destroyed owner as false, so no message is sent in
            // that case.
            if (instance)
            {
                if (confirmationPhase == 1)
                {
                    // The Animator is turned off so it doesn't overwrite the scale of the looping
                    // 5% pulse that marks the selected card.
                    m_animator.enabled = false;
                    instance.SendMessage("OnFirstTouchCard", this);
                    LeanTween.scale(gameObject, initialScale * 1.05f, 0.5f).setEaseInOutSine().setLoopPingPong();
                    confirmationPhase = 2;
                }
                else
                {
                    m_animator.enabled = false;
                    // LeanTween.reset clears every running tween, which stops the pulse loop
                    // started in phase 1.
                    LeanTween.reset(); //reset the tween animation
                    transform.localScale = Vector3.one;
                    instance.SendMessage("OnSecondTouchCard", this);
                    confirmationPhase = 1;
                }
            }
        }
        else if (soundOnly)
        {
            if (instance)
            {
                m_animator.enabled = false;
                LeanTween.scale(gameObject, initialScale * 1.05f, 0.2f).setEaseInOutCirc();
                LeanTween.scale(gameObject, initialScale, 0.2f).setEaseInOutCirc().setDelay(0.2f);
                instance.SendMessage("OnTouchCard", i18id);
            }
        }
        else
        {
            if (correct)
            {
                // A correct card locks itself, so later touches return at the top of this method.
                interaction = false;
                done = true;
                checkmark.SetActive(true);
                m_animator.SetBool("touch_correct", true);

                if (instance)
                {
                    if (sendCard)
                    {
                        instance.SendMessage("OnTouchCorrectCard", this);
                    }
                    else
                    {
                        instance.SendMessage("OnTouchCorrectCard", i18id);
                    }
                }
            }
            else
            {
                m_animator.SetBool("touch_incorrect", true);

                if (instance)
                {
                    if (sendCard)
                    {
                        instance.SendMessage("OnTouchIncorrectCard", this);
                    }
                    else
                    {
                        instance.SendMessage("OnTouchIncorrectCard", i18id);
                    }
                }
            }

            // Keeps the Animator bool true for 0.1 s so its transition can fire, then
            // ResetAnimator clears it for the next touch.
            Invoke("ResetAnimator", 0.1f);
        }
    }

    void ResetAnimator()
    {
        m_animator.SetBool("touch_incorrect", false);
        m_animator.SetBool("touch_correct", false);
    }

    public void ResetTween()
    {
        LeanTween.reset(); //reset the tween animation
        transform.localScale = Vector3.one;
        confirmationPhase = 1;
    }

    public void SetAnimatorEnabled(bool enabled = false)
    {
        m_animator.enabled = enabled;
    }

    public void Pin()
    {
        // Saved so EndPin can restore the Animator after the 0.4 s grow-and-shrink finishes.
        animatorStateBeforePin = m_animator.enabled;
        m_animator.enabled = false;
        LeanTween.scale(gameObject, initialScale * 1.05f, 0.2f).setEaseInOutCirc();
        LeanTween.scale(gameObject, initialScale, 0.2f).setEaseInOutCirc().setDelay(0.2f).setOnComplete(EndPin);
    }

    void EndPin()
    {
        m_animator.enabled = animatorStateBeforePin;
    }

    public void AnimateCorrect()
    {
        done = true;
        interaction = false;
        // Clears any pulse and resets the confirmation phase before the Animator is turned back on
        // to play the correct animation.
        ResetTween();
        SetAnimatorEnabled(true);
        checkmark.SetActive(true);
        m_animator.SetBool("touch_correct", true);
        Invoke("ResetAnimator", 0.1f);
    }

    // incorrect
    public void AnimateIncorrect()
    {
        ResetTween();
        SetAnimatorEnabled(true);
        m_animator.SetBool("touch_incorrect", true);
        Invoke("ResetAnimator", 0.1f);
    }

    public bool IsCorrect()
    {
        return correct;
    }

    public bool IsDone()
    {
        return done;
    }
}
