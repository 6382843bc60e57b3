/*
 * Switches a next-step button between two looks: enabled (blue background, pop-up animation
 * running, touches received) and disabled (grey, animation stopped, touches blocked).
 */
using UnityEngine;
using UnityEngine.UI;

public class UIButtonNextStory : MonoBehaviour
{
    [Header("Colours")]
    public Color blue;
    public Color grey;

    [Header("Image")]
    public Image background;
    public Image arrow;

    [Header("Anim")]
    public AnimateScalePopUp anim;
    public CanvasGroup canvas;

    [Header("Data")]
    public bool enabledTouch;
    public caseQuestionStory currentCase;

    public void Start()
    {
        // The animation starts stopped, so the button stays still until SetEnable is called.
        anim.stop = true;
    }

    public void Touch()
    {
    }

    public void SetEnable()
    {
        enabledTouch = true;
        background.color = blue;
        anim.stop = false;
        SetInteraction(true);
    }

    public void SetDisable()
    {
        enabledTouch = false;
        background.color = grey;
        anim.stop = true;
        SetInteraction(false);
    }

    /// <summary>
    /// Only blocksRaycasts changes; the group's alpha and interactable flag are left as they are.
    /// </summary>
    public void SetInteraction(bool isEnabled)
    {
        canvas.blocksRaycasts = isEnabled;
    }

    public void DisplayCheckmark()
    {
    }

}
