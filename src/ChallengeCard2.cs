/*
 * Handles touches the same way as the confirmation-free paths of ChallengeCard. A sound-only card
 * pulses and sends OnTouchCard. Any other card plays its correct or incorrect Animator bool and
 * sends OnTouchCorrectCard or OnTouchIncorrectCard with its i18id to the owner given to Set.
 */
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

public class ChallengeCard2 : MonoBehaviour, IPointerDownHandler
{
    public string i18id;
    public Image icon;
    public GameObject checkmark;
    bool correct; //carta asociada que es la correcta
    bool soundOnly;
    Animator m_animator;
    GameObject instance;
    public bool interaction; //boton interactivo hasta que se responde correctamente
    Vector3 initialScale;    

    void Awake()
    {
        m_animator = GetComponent<Animator>();
        // Hides the checkmark on creation; Set never hides it, so a reused card needs Reset to
        // clear an earlier correct answer.
        Reset();
    }

    public void Reset()
    {
        checkmark.SetActive(false);
    }

    public void Set(GameObject originClass, string id, Sprite image, bool correctOption = false, bool isSoundOnly = false)
    {
        instance = originClass;
        i18id = id;
        icon.sprite = image;
        correct = correctOption;
        soundOnly = isSoundOnly;
        interaction = true;
        initialScale = transform.localScale;
    }

    public void OnPointerDown(PointerEventData eventData)
    {    
        if (!interaction)
        {
            return;
        }

        gameObject.transform.SetAsLastSibling();

        if (soundOnly)
        {
            m_animator.enabled = false;
            LeanTween.scale(gameObject, initialScale * 1.05f, 0.2f).setEaseInOutCirc();
            LeanTween.scale(gameObject, initialScale, 0.2f).setEaseInOutCirc().setDelay(0.2f);
            // instance is used without a check, so Set must have run before any touch.
            instance.SendMessage("OnTouchCard", i18id);
            return;
        }      

        if (correct)
        {
            // Only a correct touch turns interaction off; wrong cards stay touchable.
            interaction = false;
            checkmark.SetActive(true);
            m_animator.SetBool("touch_correct", true);
            instance.SendMessage("OnTouchCorrectCard", i18id);
        }
        else
            {
            m_animator.SetBool("touch_incorrect", true);
            instance.SendMessage("OnTouchIncorrectCard", i18id);
        }

        Invoke("ResetAnimator", 0.1f);
    }

    void ResetAnimator()
    {
        m_animator.SetBool("touch_incorrect", false);
        m_animator.SetBool("touch_correct", false);
    }

    public void SetAnimatorEnabled(bool enabled = false)
    {
        m_animator.enabled = enabled;
    }
}
