/*
 * Greets the user with a companion that animates and speaks when tapped. Start takes the Animator,
 * routes one added AudioSource to a mixer group and points each child EyeLook at the AR camera. A
 * tap while in Idle sets "id" to 1 and fires "go", and a coroutine plays sound 0 half a second
 * later. Update then sets "id" back to 0 once the Hello state is reached.
 */
using UnityEngine;
using System.Collections;

public class Companion_School_Rosario : Experience
{

    int companionIdle = Animator.StringToHash("Base Layer.Idle");
    int companionHi = Animator.StringToHash("Base Layer.Hello");

    CharacterLook look;
    CompanionEyes eyes;
    VoiceSeq sequenceVoice;
    Speak speakCompanion;

    /// <summary>
    /// Set on a tap and cleared in Update, so "id" is reset only once for each greeting.
    /// </summary>
    bool companionInHi;

    // Use this for initialization
    void Start ()
    {
        anim = gameObject.GetComponent<Animator>();
        soundsHandler = gameObject.GetComponent<SoundsHandler>();

        SetAudiosCompanion();

        if (gameObject.GetComponent<CompanionEyes>() != null)
            eyes = gameObject.GetComponent<CompanionEyes>();

        AddCompanionLook();
    }

    public void AddCompanionLook()
    {
        // GameObject.Find returns null when no object is named "ARCamera", which leaves every
        // EyeLook target null.
        GameObject camera = GameObject.Find("ARCamera");
        EyeLook[] lookEyes = gameObject.GetComponentsInChildren<EyeLook>();

        foreach (EyeLook l in lookEyes)
        {
            l.target = camera;
        }
    }

    // Update is called once per frame
    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);

        if (stateInfo.fullPathHash == companionHi && companionInHi)
        {
            companionInHi = false;
            anim.SetInteger("id", 0);
        }
    }

    void OnMouseDown()
    {
        if (stateInfo.fullPathHash == companionIdle)
        {
            companionInHi = true;
            anim.SetInteger("id", 1);
            anim.SetTrigger("go");

            StartCoroutine(PlayAudio(0.5f));
        }
    }


    void SetAudiosCompanion()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();
        
        SetAudioMixer(sounds[0], "Experience", "Character");
    }

    IEnumerator PlayAudio(float t)
    {
        yield return new WaitForSeconds(t);

        // Speak is looked up on first use and cached for later taps.
        if (speakCompanion == null)
            speakCompanion = this.GetComponent<Speak>();

        sequenceVoice = new VoiceSeq(soundsHandler.GetSound(0));
        speakCompanion.PlayVoiceSeq(sequenceVoice, false);
    }
}
