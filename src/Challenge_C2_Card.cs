/*
 * A touchable card that triggers a correct or incorrect animation when touched while idle, and
 * that speaks a name for the parent level's current item on every touch. Update checks the
 * animator's first layer each frame and clears the touch bool once the matching result state is
 * reached, so one touch fires one transition. The spoken clip depends on the challenge being
 * played: Numbers speaks the current value, Shapes speaks a segment count and then a side word,
 * and any other challenge plays the current experience clip.
 */
using System.Collections;
using UnityEngine;

public class ShapeInfo
{
    public string ac;
    public string nameAudio;
    public ShapeInfo(string i, string n)
    {
        ac = i;
        nameAudio = n;
    }
}

public class Challenge_C2_Card : Experience
{
    private bool isCorrect = true;

    /// <summary>
    /// These are full-path hashes compared with fullPathHash, so the layer and state names must
    /// match the controller exactly.
    /// </summary>
    int cardIdle = Animator.StringToHash("Card State.card_idle");
    int cardCorrect = Animator.StringToHash("Card State.card_correct");
    int cardIncorrect = Animator.StringToHash("Card State.card_incorrect");
    private AnimatorStateInfo stateInfoCardState;

    /// <summary>
    /// Set by a touch from idle, telling Update to reset the touch bool once the result state is
    /// reached.
    /// </summary>
    private bool firstCardTouch;

    Letter letter;
    void Start()
    {
        anim = GetComponent<Animator>();
        AddSoundsCard();
    }

    void Update()
    {
        // Cached here, so CardTouch acts on the state read in the most recent Update.
        stateInfoCardState = anim.GetCurrentAnimatorStateInfo(0);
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

    public void CardTouch()
    {
        // A touch outside idle does not restart the animation, but the sound below still plays.
        if (stateInfoCardState.fullPathHash == cardIdle)
        {
            if (isCorrect)
            {
                anim.SetBool("touch_correct", true);
            }
            else
            {
                anim.SetBool("touch_incorrect", true);
            }
            if (!firstCardTouch)
            {
                firstCardTouch = true;
            }
        }
        PlaySoundNameCard();
    }

    private void AddSoundsCard()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
    }

    public void PlaySoundNameCard()
    {
        Challenge_C2_Level level = gameObject.transform.parent.gameObject.GetComponent<Challenge_C2_Level>();
        if (ChallengeController.instance.challengePlayed.Contains("Numbers"))
        {
            sounds[0].clip = GetAudioClipTeacherNumber(level.currentLetter);
            SetAudioMixer(sounds[0], "Challenges", "Voice");
            sounds[0].Play();
            return;
        }
        else if (ChallengeController.instance.challengePlayed.Contains("Shapes"))
        {
            StartCoroutine(PlayNumSides(level));
            return;
        }

        sounds[0].clip = GetAudioClipTeacherExperience(level.currentSlugExp);
        SetAudioMixer(sounds[0], "Challenges", "Voice");
        sounds[0].Play();
    }

    private IEnumerator PlayNumSides(Challenge_C2_Level level)
    {
        // currentLetter must be an integer string or int.Parse throws.
        int numShape = int.Parse(level.currentLetter);
        int numSegment = int.Parse(WelveLorInfo.GetNumberSegmentShape(numShape));

        sounds[0].clip = GetAudioClipTeacherNumber(numSegment.ToString());
        SetAudioMixer(sounds[0], "Challenges", "Voice");
        sounds[0].Play();
        // Waiting the clip's length keeps the side word from cutting off the number.
        yield return new WaitForSeconds(sounds[0].clip.length);

        // Shapes 1 and 7 hear only the number. For other shapes, a segment count of 1 picks "Side"
        // and a count of 4 picks "Sides".
        if (numShape != 1 && numShape != 7)
        {
            if (numSegment > 1)
            {
                sounds[0].clip = GetAudioClip("Sides", "ST");
            }
            else
            {
                sounds[0].clip = GetAudioClip("Side", "ST");
            }

            sounds[0].Play();
        }
    }
}
