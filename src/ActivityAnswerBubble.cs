/*
 * Snaps a dragged button onto the answer bubble when it lands near enough and its answer matches,
 * then plays the right-answer sound, the word audio and the callback; any other drop resets the
 * button.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ActivityAnswerBubble : MonoBehaviour
{

    public float maxDistance = 0.5F;
    public CLevel clevel;
    public delegate void VoidCallback();
    public VoidCallback callback;
    protected AudioSource audioSource;
    public AudioSource audioSource2;
    public AnswerBubble answerBubble;

    public BtnDragable sel;


    void Start()
    {
        // CheckAnswer plays through this component, so the object needs an AudioSource before any
        // answer is checked.
        audioSource = GetComponent<AudioSource>();
    }

    public virtual void CheckAnswer(BtnDragable caller)
    {

        var answered = false;
        // A drop at exactly maxDistance counts as out of range.
        if (Vector3.Distance(caller.transform.position, answerBubble.transform.position) < maxDistance)
        {
            if (caller.answer.Equals(answerBubble.answer)) 
            {
                answered = true;
                caller.transform.position = answerBubble.transform.position;
                audioSource.clip = answerBubble.sfxRight;
                audioSource.PlayDelayed(0f);

                sel = caller;
                sel.PlayWord();
                if (audioSource2 != null)
                {
                    audioSource2.clip = sel.sfxWord;
                    // The 0.2 second delay starts the word clip just after the right-answer sound.
                    audioSource2.PlayDelayed(0.2F);
                }

                if (callback != null)
                {
                    callback.Invoke();                    
                }
            }
            else
            {
                audioSource.clip = answerBubble.sfxWrong;
                audioSource.Play();
            }
        }

        // Both a wrong answer and an out-of-range drop reach here.
        if (!answered)
        {
            caller.Reset();
        }

    }


    IEnumerator WaitToFinish(float wt)
    {
        yield return new WaitForSeconds(wt);
    }
}
