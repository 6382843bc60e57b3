/*
 * Drives the Redcap character: a click on the idle pose starts a random animation different from
 * the last one and plays one of five clips through the SpeakJoint child. The story objects also
 * use PlayClip to voice their lines. The audio source is created in Awake, so it exists before any
 * caller reaches PlayClip.
 */
using UnityEngine;

public class Redcap : Experience
{
    /// <summary>
    /// Looked up in Start, and again on demand in PlayClip if still null.
    /// </summary>
    [HideInInspector] public SpeakJoint speak_j;

    int redCapIdle = Animator.StringToHash("Redcap State.idle");
    int redCapWalk = Animator.StringToHash("Redcap State.walk");
    int redCapRun = Animator.StringToHash("Redcap State.run");
    int redCapAlert = Animator.StringToHash("Redcap State.alert");

    bool redCapInIdle = true;
    bool redCapInWalk = true;
    bool redCapInRun = true;
    bool redCapInAlert = true;

    /// <summary>
    /// -1 so the first click may pick any animation.
    /// </summary>
    int lastN = -1;
	int nr;

	void Awake()
    {
        AddAudioSource();
    }

	void Start()
    {
        speak_j = GetComponentInChildren<SpeakJoint>();
        // The Animator sits on the first child; Update skips its work while this is null.
        anim = transform.GetChild(0).GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();
    }

	void Update()
    {
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.fullPathHash == redCapRun && redCapInRun)
            {
                redCapInRun = false;
                redCapInWalk = true;
                redCapInAlert = true;
                redCapInIdle = true;
            }
            else if (stateInfo.fullPathHash == redCapWalk && redCapInWalk)
            {
                redCapInWalk = false;
                redCapInRun = true;
                redCapInAlert = true;
                redCapInIdle = true;
            }
            else if (stateInfo.fullPathHash == redCapAlert && redCapInAlert)
            {
                redCapInAlert = false;
                redCapInRun = true;
                redCapInWalk = true;
                redCapInIdle = true;
            }
            else if (stateInfo.fullPathHash == redCapIdle && redCapInIdle)
            {
                redCapInIdle = false;
                redCapInRun = true;
                redCapInWalk = true;
                redCapInAlert = true;
            }
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == redCapIdle)
        {
            redCapInIdle = false;

            // Re-rolls until the pick differs from the last one; with lastN 1, only 0 or 2 is
            // kept.
            do
            {
                nr = UnityEngine.Random.Range(0, 3);
            } while (lastN == nr);

            anim.SetInteger("id", nr);
            anim.SetTrigger("go");

            lastN = nr;

            // Clip by index 0 to 4.
            PlayClip(soundsHandler.GetSound(Random.Range(0, 5)));
        }
    }

    public void PlayClip(AudioClip ac)
    {
        if (speak_j == null)
        {
            speak_j = GetComponentInChildren<SpeakJoint>();
        }

        // The clip goes on sounds[0], and that same source is handed to the SpeakJoint before
        // playing.
        sounds[0].clip = ac;
        speak_j.audioToSpeak = sounds[0];
        speak_j.audioToSpeak.Play();
    }

    void AddAudioSource()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixer(sounds[0], "Experience", "Character");
    }

}
