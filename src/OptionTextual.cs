/*
 * A selectable answer card: Touch first asks the optional onSelect gate, then branches on the
 * inherited correct flag to fire an animator trigger, fade the bar, circle and text colors through
 * GoToColor, and hide or resume the hand hint. Start captures the base colors that the fade-back
 * and ResetState return to, so it must run before either of them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class OptionTextual : Option
{
    public Animator anim;
    private AnimatorStateInfo stateInfoCardState;
    /// <summary>
    /// Full-path state hashes, compared against stateInfoCardState.fullPathHash in
    /// PlayAnimationOptionTouched.
    /// </summary>
    private int cardIdle = Animator.StringToHash("Card State.option_idle");
    private int cardCorrect = Animator.StringToHash("Card State.option_correct");
    private int cardIncorrect = Animator.StringToHash("Card State.option_incorrect");
    private bool firstOptionTouch;
    public Text text;
    public Text letterOption;
    public Image imageBar;
    public Image imageCircle;
    public CanvasGroup checkmark;
    public Color colorTextNormal, colorCorrect, colorWrong;
    public float colorVelocity = 2;
    private Color colorBase;
    public AudioSource audioSource;
    public float timeClipOption;
    public float timeClipEffect;
    public bool hideBanner = true;
    [HideInInspector]
    public UIHandMove handHint;

    Color imageBarBase, imageCircleBase, textBase;

    internal AudioClip audioClip;

    private void Awake()
    {    
    }

    // Use this for initialization
    void Start()
    {
        imageBarBase = imageBar.color;
        imageCircleBase = imageCircle.color;
        textBase = text.color;
    }

    void Update()
    {

    }

    /// <summary>
    /// A null gate lets every touch through; a gate returning false makes Touch return with no
    /// change.
    /// </summary>
    public System.Func<bool> onSelect = null;

    IEnumerator GoToColor(Color bg, Color tx, bool ret)
    {
        // Snapshots the current colors so a fade begins from wherever a previous fade left them;
        // bar and circle share the bg target.
        Color sbgc = imageBar.color, sbgcc = imageCircle.color, stxc = text.color;
        float t = 0;
        while (t < 1)
        {
            // Clamping t to 1 makes the last frame land exactly on the target; with colorVelocity
            // 2 each fade lasts about 1/2 = 0.5 seconds.
            t = Mathf.Min(1, t + Time.deltaTime * colorVelocity);
            text.color      = Color.Lerp(stxc, tx, t);
            imageBar.color  = Color.Lerp(sbgc, bg, t);
            imageCircle.color = Color.Lerp(sbgcc, bg, t);
            yield return null;
        }

        // The second pass fades from the target colors back to the bases captured in Start.
        if (ret)
        {
            t = 0;
            while (t < 1)
            {
                t = Mathf.Min(1, t + Time.deltaTime * colorVelocity);
                text.color      = Color.Lerp(tx, textBase, t);
                imageBar.color  = Color.Lerp(bg, imageBarBase, t);
                imageCircle.color = Color.Lerp(bg, imageCircleBase, t);
                yield return null;
            }
        }

        yield return null;
    }

    public void Touch()
    {
        // custom condition to Touch
        if(onSelect != null && onSelect() == false) { return; }

        if (correct)
        {                    
            Debug.Log("<story> - CORRECT");

            if (hideBanner)
            {
                StartCoroutine(HideBannerCompanion());
            }

            // The checkmark shows at once while the colors fade over the following frames.
            anim.SetTrigger("touch_correct");
            checkmark.alpha = 1;

            // ret is false, so a correct card keeps the correct color.
            StartCoroutine(GoToColor(colorCorrect, Color.white, false));

            if (handHint != null)
            {
                // Deactivate hand indicator
                handHint.HideHand();
            }
        }
        else
        {
            Debug.Log("<story> - INCORRECT");

            anim.SetTrigger("touch_incorrect");

            // ret is true, so a wrong card flashes colorWrong and then fades back to its base
            // colors.
            StartCoroutine(GoToColor(colorWrong, Color.white, true));

            if (handHint != null)
            {
                // Resume again the animation of hand indicator
                handHint.EnableAgainHint();
            }
        }
    }

    IEnumerator HideBannerCompanion()
    {
        yield return new WaitForSeconds(0.5f);
    }

    public void SetOptionTouched()
    {
    }

    public void PlayAnimationOptionTouched()
    {
        // SetAsLastSibling moves the card to the end of its parent's children, so it draws over
        // its siblings.
        if (stateInfoCardState.fullPathHash == cardIdle)
        {
            // Change the index of the hierarchy in the screen
            gameObject.transform.SetAsLastSibling();

            if (firstOptionTouch == false)
            {
                firstOptionTouch = true;
            }
        }
    }

    public void PlayEffectOption()
    {
        // Stores the effect clip's length in seconds before playback starts.
        timeClipEffect = audioSource.clip.length;
        audioSource.Play();
    }

    public void PlayAudioOption()
    {
    }

    void SetUIOptionCorrect()
    {
        // Show checkmark
        checkmark.alpha = 1;
        // Change color to white
        text.color = Color.white;
    }

    void SetUIOptionIncorrect()
    {
        // Change color to white
        text.color = Color.white;
    }

    /// <summary>
    /// Uses the inspector colorTextNormal and plain white, not the bases captured in Start.
    /// </summary>
    public void SetUIOptionNormal()
    {
        text.color = colorTextNormal;
        imageBar.color = Color.white;
    }

    // Coroutine which restores state when the audio concludes
    IEnumerator SetUINormal()
    {
        // Wait the seconds indicated	
        yield return new WaitForSeconds(audioSource.clip.length);
        // Return the UI to normal state
        SetUIOptionNormal();
    }

    /// <summary>
    /// Restores the colors captured in Start; the checkmark alpha is left as it is.
    /// </summary>
    internal void ResetState()
    {
        text.color = textBase;
        imageBar.color = imageBarBase;
        imageCircle.color = imageCircleBase;
    }
}
