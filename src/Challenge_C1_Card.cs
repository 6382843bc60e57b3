/*
 * Drives one answer card in a card-matching challenge. A touch lifts the card above its siblings,
 * plays a correct or incorrect animation and swaps the touch sound. A preview plays the card's
 * spoken word and returns how long to wait. Start fetches the shared canvas's AudioSources and
 * challenge component, and Update reads the Animator's layer 0 state. The touch and preview
 * methods compare against the state Update last read, so they rely on Update having run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Challenge_C1_Card : Experience
{

    public bool isCorrect;
    /// <summary>
    /// Set when a touch or preview raises an animator bool; Update uses it to lower that bool once
    /// the result state is reached, so the transition fires only once.
    /// </summary>
    bool firstCardTouch;

    /// <summary>
    /// Full-path hashes compared against AnimatorStateInfo.fullPathHash, so they must match the
    /// layer and state names in the controller exactly.
    /// </summary>
    private int cardIdle = Animator.StringToHash("Card State.card_idle");
    private int cardCorrect = Animator.StringToHash("Card State.card_correct");
    private int cardIncorrect = Animator.StringToHash("Card State.card_incorrect");

    AnimatorStateInfo stateInfoCardState;
    string nameObjectInCard;
    Challenge_LIN_VIS_1_Cards challenge; 
    /// <summary>
    /// Original parent, restored by GoBackCard after a touch temporarily lifts the card to the
    /// challenge root.
    /// </summary>
    Transform containerCard;

    [HideInInspector]public CardOptionHandler cardOptionHandler;
    [HideInInspector]public string wordId;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();        
        // sounds comes from the shared canvas, not the card: index 0 carries the spoken word and
        // index 1 the touch effect.
        GameObject gameObjectChallenge = GameObject.Find("CanvasChallengeDoubleView");
        sounds = gameObjectChallenge.GetComponents<AudioSource>();
        challenge = gameObjectChallenge.GetComponent<Challenge_LIN_VIS_1_Cards>();
        containerCard = this.transform.parent;
    }

    // Update is called once per frame
    void Update()
    {
        // Cached for PlayAnimationCardTouched and PreviewCard, which therefore see the state from
        // the last Update.
        stateInfoCardState = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfoCardState.fullPathHash == cardCorrect)
        {
            // Clearing the bool once the result state is entered keeps the Animator from
            // re-entering it when the state ends.
            if (firstCardTouch)
            {
                anim.SetBool("touch_correct", false);
                firstCardTouch = false;
            }

        }
        if (stateInfoCardState.fullPathHash == cardIncorrect)
        {
            if (firstCardTouch)
            {
                anim.SetBool("touch_incorrect", false);
                firstCardTouch = false;
            }

        }
    }

    public void SetIsCorrect(bool resp)
    {
        isCorrect = resp;
    }
    //==========================================================
    public void SetCardTouched()
    {
        Challenge_LIN_VIS_1_Cards.cardTouched = this.gameObject;
    }

    public void PlayAnimationCardTouched()
    {
        // Touches during a result animation skip the lift and the animation, but still refresh the
        // word clip below.
        if (stateInfoCardState.fullPathHash == cardIdle)
        {
            // Reparenting with world position kept and then moving last among the siblings draws
            // the card over the others; GoBackCard puts it back in containerCard after 1.5
            // seconds.
            this.gameObject.transform.SetParent(challenge.gameObject.transform, true);
            this.gameObject.transform.SetAsLastSibling();
            StartCoroutine(GoBackCard());
            if (isCorrect)
            {
                sounds[1].clip = GetAudioClip("Touch/card_success", "EN");
                anim.SetBool("touch_correct", true);
            }
            else
            {
                sounds[1].clip = GetAudioClip("Touch/card_wrong", "EN");
                anim.SetBool("touch_incorrect", true);
            }
            SetAudioMixer(sounds[1], "Challenges","Buttons");
            if (!firstCardTouch)
            {
                firstCardTouch = true;
            }
        }
        // Runs on every touch, whether the card was idle or not.
        PlaySoundNameCard();
    }

    public float PreviewCard()
    {
        // Returns the seconds a caller should wait: the word clip's length plus 0.2, or 2 when no
        // clip is found, so a 1.3 second clip gives 1.5.
        SetId();

        if (stateInfoCardState.fullPathHash == cardIdle)
        {
            anim.SetBool("touch_correct", true);
        }

        if (!firstCardTouch)
        {
            firstCardTouch = true;
        }
        // Covers a preview that runs before Start has filled sounds.
        if(sounds == null)
        {
            sounds = GameObject.Find("CanvasChallengeDoubleView").GetComponents<AudioSource>();
        }
        sounds[0].clip = GetAudioClipTeacherExperience(wordId);
        SetAudioMixer(sounds[0], "Challenges", "Voice");
        sounds[0].Play();
        if (sounds[0].clip != null)
        {
            return sounds[0].clip.length + 0.2f;
        }
        else
        {
            return 2f;
        }

    }



    IEnumerator GoBackCard()
    {
        yield return new WaitForSeconds(1.5f);
        this.gameObject.transform.SetParent(containerCard,true);
    }
    //===========================reproducion audio=========================
    
    public void SetId()
    {
        // The word id is the name up to the first underscore, so "apple_2" gives "apple"; a name
        // without an underscore is used whole.
        string[] nameLetter = this.gameObject.name.Split('_');
        wordId = nameLetter[0];
    }
    
    public void PlaySoundNameCard()
    {
        Debug.Log("<challenge> - PlaySoundNameCard() "+wordId);        
        // Only assigns the clip and mixer group; playback is left to whatever later plays
        // sounds[0].
        sounds[0].clip = GetAudioClipTeacherExperience(wordId);
        SetAudioMixer(sounds[0], "Challenges", "Voice");
    }

    private void AddSoundsCard()
    {
        // Gives the card two AudioSources of its own and points sounds at them instead of the
        // canvas sources.
        AddAudioSources(this.gameObject, 2);
        sounds = this.GetComponents<AudioSource>();
    }

}
