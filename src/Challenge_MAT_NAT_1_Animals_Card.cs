/*
 * Drives one touchable card in an animals challenge. A touch made while the card is idle loads a
 * success or wrong clip into the second audio source and raises an animator bool. Update lowers
 * that bool once the animator reaches the matching state. The card's spoken name goes into the
 * first audio source, and SetCardTouched records the card in a static field shared with the
 * challenge.
 */
using UnityEngine;

public class Challenge_MAT_NAT_1_Animals_Card : Experience
{
    int cardIdle = Animator.StringToHash("Card State.card_idle");
    int cardCorrect = Animator.StringToHash("Card State.card_correct");
    int cardIncorrect = Animator.StringToHash("Card State.card_incorrect");

    AnimatorStateInfo stateInfoCardState;
    bool isCorrect;
    bool firstCardTouch;

    void Start()
    {
        anim = GetComponent<Animator>();
        AddSoundsCard();
    }

    void Update()
    {
        // The state is cached every frame, so PlayAnimationCardTouched judges idleness by the
        // state seen in the most recent Update.
        stateInfoCardState = anim.GetCurrentAnimatorStateInfo(0);

        // Lowering the bool once the correct or incorrect state is reached stops the transition
        // from firing again. firstCardTouch limits this to one reset per accepted touch.
        if (stateInfoCardState.fullPathHash == cardCorrect && firstCardTouch)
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
    public void SetIsCorrect(bool resp)
    {
        isCorrect = resp;
    }
    public void SetCardTouched()
    {
        Challenge_MAT_NAT_1_Animals.cardTouched = gameObject;
        gameObject.transform.SetAsLastSibling();
    }
    public void PlayAnimationCardTouched()
    {
        // Touches during an animation change no animator bool, but the name clip below is still
        // assigned.
        if (stateInfoCardState.fullPathHash == cardIdle)
        {
            if (isCorrect)
            {
                sounds[1].clip = GetAudioClip("Touch/card_success", "EN");
                SetAudioMixer(sounds[1], "Challenges", "Buttons");
                anim.SetBool("touch_correct", true);
            }
            else
            {
                sounds[1].clip = GetAudioClip("Touch/card_wrong", "EN");
                SetAudioMixer(sounds[1], "Challenges", "Buttons");
                anim.SetBool("touch_incorrect", true);
            }
            if (!firstCardTouch)
                firstCardTouch = true;
        }
        PlaySoundNameCard();
    }
    public void PlaySoundNameCard()
    {
        Debug.Log("<challenge> - Card : " + gameObject.name);
        int number;
        // A purely numeric name such as "7" takes the teacher number clip. Any other name takes
        // the experience clip with the same name.
        if (int.TryParse(gameObject.name, out number))
            sounds[0].clip = GetAudioClipTeacherNumber(gameObject.name);
        else
            sounds[0].clip = GetAudioClipTeacherExperience(gameObject.name);
        SetAudioMixer(sounds[0], "Challenges", "Voice");
    }
    void AddSoundsCard()
    {
        // Index 0 holds the name voice and index 1 holds touch feedback, as long as these are the
        // only AudioSources on the object.
        AddAudioSources(gameObject, 2);
        sounds = GetComponents<AudioSource>();
    }
}
