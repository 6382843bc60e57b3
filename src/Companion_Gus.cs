/*
 * Drives a character's Animator through named triggers plus an integer "id" parameter, and can
 * show a prefab in its hand. Every animation call goes through Animate. Talking calls schedule an
 * "idle" trigger through AnimateDelayed after a set duration or the clip length. A shown object
 * stays in objectToShow until AnimateIdle destroys it or the delayed-spawn coroutine times it out.
 */
using UnityEngine;
using System.Collections;

public class Companion_Gus : MonoBehaviour
{
    public Animator m_animator;
    public Transform gusHand;
    private GameObject objectToShow;
    public GameObject shadow;
    public AudioSource audioGus;

    public bool animating = false;
    void Start()
    {
        AnimateIdle();

    }
    void Update()
    {
        // True whenever layer 0 is in any state other than idle_1 or idle_2.
        animating = !(m_animator.GetCurrentAnimatorStateInfo(0).IsName("idle_1") || m_animator.GetCurrentAnimatorStateInfo(0).IsName("idle_2"));
    }

    private void Animate( string hash , int id = 0)
    {
        // The id is set before the trigger fires so the transition can read it; calls without an
        // id send 0.
        m_animator.SetInteger("id",id);
        m_animator.SetTrigger(hash);
    }
    public void AnimateIdle( int animationId = -1)
    {
        animationId = animationId == -1 ? Random.Range(0, 1) : animationId;

        Animate("idle", animationId);
        // Returning to idle discards any object still held in objectToShow.
        if (objectToShow != null) Destroy(objectToShow);

    }
    public void AnimateCongrats()
    {
        Animate("congrats");
    }
    public void AnimateCongratsRandom()
    {
        // Random.Range(0,100) yields 0 to 99, so 49 of 100 values pick congrats and 51 pick
        // right_answer.
        if (Random.Range(0,100) > 50)
        Animate("congrats");
        else
        Animate("right_answer");
    }
    public void AnimateCorrectOption()
    {
        Animate("right_answer");
    }
    public void AnimateIncorrectOption()
    {
        Animate("wrong_answer");
    }
    public void AnimateShowObject(GameObject prefab = null , bool adjustToAnimation = false)
    {
        if (prefab != null)
        {
            // The trigger below fires at once either way; with adjustToAnimation the prefab only
            // appears later, timed by the coroutine.
            if(adjustToAnimation)
            {
                StartCoroutine(this.AnimateShowObjectCR(prefab));
            }
            else
            objectToShow = Instantiate(prefab, gusHand);
        }

        Animate("showing_object");
    }
    IEnumerator AnimateShowObjectCR(GameObject prefab)
    {
        float timeToObject = 2.7f;
        float lifetime = 1.7f;
        // Timed from the call: wait 2.7 s, grow over 0.5 s, start shrinking 1.7 s after spawn
        // (done at 2.2 s), and destroy at 2.3 s.
        yield return new WaitForSeconds(timeToObject);
        objectToShow = Instantiate(prefab, gusHand);
        objectToShow.transform.localScale = Vector3.zero;
        // Only this delayed path applies the AdjustShowObjectRotation value, which is zero
        // (identity) until it is set.
        objectToShow.transform.localRotation = Quaternion.Euler(objectToShowRotation);
        LeanTween.scale(objectToShow, Vector3.one, 0.5f).setEaseOutBounce();
        LeanTween.scale(objectToShow, Vector3.zero, 0.5f).setEaseOutSine().setDelay(lifetime);
        Destroy(objectToShow, lifetime + 0.6f);
    }
    public void AnimateTalk( float talkingTime = 1, int animationId = -1)
    {
        animationId = animationId == -1 ? Random.Range(0, 1) : animationId;
        Animate("talking", animationId);
        // AnimateDelayed calls Animate without an id, so idle returns with id 0.
        StartCoroutine(AnimateDelayed("idle", talkingTime));
    }
    public void AnimateTalk(AudioClip audioTalk, int animationId = -1)
    {
        animationId = animationId == -1 ? Random.Range(0, 1) : animationId;
        Animate("talking", animationId);
        // Without a clip nothing is voiced and the talk lasts 1 s.
        if (audioTalk != null)
        {
            StartCoroutine(AnimateDelayed("idle", audioTalk.length));
            GetComponent<Speak>().PlayVoiceSeq(new VoiceSeq(audioTalk), false);
        }
        else
            StartCoroutine(AnimateDelayed("idle", 1));

    }
    /// <summary>
    /// The clip plays on audioGus only; the talking animation is timed to the clip length.
    /// </summary>
    public void AnimateTalkWithSound(AudioClip audioTalk, int animationId = -1)
    {
        audioGus.clip = audioTalk;
        audioGus.Play();
        AnimateTalk(audioTalk != null ? audioTalk.length : 1, animationId);
    }
    IEnumerator AnimateDelayed(string animationName , float delay)
    {
        yield return new WaitForSeconds(delay);
        Animate(animationName);
    }
    #region ShowObject
    private Vector3 objectToShowRotation;
    public void AdjustShowObjectRotation(Vector3 adjust)
    {
        objectToShowRotation = adjust;
    }

    #endregion
}
