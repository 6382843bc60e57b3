/*
 * Handles one answer card of an access test, polled from Update while a press is held. A wrong
 * card reacts at once; a correct card reacts only after a 1.5-second hold. Either path plays
 * animation and audio, waits half a second, then hides the test window. OptionUp must run on
 * release to rearm the wrong-answer path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UITestAccessOption : MonoBehaviour
{
    public Text textOption;
    public UIController ui;
    public UITestAccessMatrix matrix;

    [HideInInspector]
    public bool isCorrect, isReady;

    /// <summary>
    /// done stops CorrectFinish from starting again on each frame of its half-second wait.
    /// </summary>
    bool touching, done;
    float timeStart;
    private Animator anim;
    private AnimatorStateInfo stateInfoCardState;
    private int cardIdle = Animator.StringToHash("Card State.card_idle");
    private int cardCorrect = Animator.StringToHash("Card State.card_correct");
    private int cardIncorrect = Animator.StringToHash("Card State.card_incorrect");
    private bool firstCardTouch;
    /// <summary>
    /// Set by the first WrongFinish of a press and cleared only in OptionUp, so a wrong card
    /// answers once per press; later coroutines just clear touching.
    /// </summary>
    private bool wrongRunnig;

    // Start is called before the first frame update
    void Start()
    {
        anim = this.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        stateInfoCardState = anim.GetCurrentAnimatorStateInfo(0);

        // Once the animator reaches the result state, the bool that drove the transition is reset.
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

        if (touching)
        {
            if (!isCorrect)
            {
                StartCoroutine(WrongFinish());
            }
            else
            {
                // Example: pressed at time 10.0, CorrectFinish starts on the first frame at or
                // after 11.5, unless released earlier.
                if (Time.time - timeStart >= 1.5f && !done)
                {
                    StartCoroutine(CorrectFinish());
                }
            }
        }
    }

    IEnumerator CorrectFinish()
    {
        done = true;
        PlayAnimationOptionTouched(true);
        yield return new WaitForSeconds(.5f);

        // Mode 0 returns to the menu, PlayMore also closes the timer window, and any other mode
        // only resets the flags.
        if ((int)WelveLorInfo.accessWindowsMode == 0)
        {
            ui.HideWindowsTestAccess();
            ui.DisplayMenu();
        }
        else
        {
            if (WelveLorInfo.accessWindowsMode == ACCESS_WINDOWS_MODE.PlayMore)
            {
                ui.HideWindowsTestAccess();
                UIViewsController.instance.HideWindowsTimerToPlay();
            }
        }

        touching = false;
        done = false;
    }

    IEnumerator WrongFinish()
    {
        if (!wrongRunnig)
        {
            wrongRunnig = true;
            PlayAnimationOptionTouched(false);
            yield return new WaitForSeconds(.5f);
            PleIQReminderPlayTracking.beginPlayReminder = true;
            ui.HideWindowsTestAccess();
        }
        touching = false;
    }

    public void OptionDown()
    {
        touching = true;
        timeStart = Time.time;
    }

    public void OptionUp()
    {
        touching = false;
        wrongRunnig = false;
    }

    public void PlayAnimationOptionTouched(bool correct)
    {
        // Uses the state cached by the last Update, so a card outside idle ignores the touch.
        if (stateInfoCardState.fullPathHash == cardIdle)
        {
            if (correct)
            {
                matrix.PlayCorrectAudio();
                anim.SetBool("touch_correct", true);
            }
            else
            {
                matrix.PlayWrongAudio();
                anim.SetBool("touch_incorrect", true);
            }
            if (!firstCardTouch)
            {
                firstCardTouch = true;
            }
        }
    }
}
