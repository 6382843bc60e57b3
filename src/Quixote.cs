/*
 * Drives a clickable Quixote character: clicks on the idle pose alternate between a horse-up
 * animation and a speak animation with a random voice clip, and Update plays one sound per entry
 * into an animator state. Each In flag marks a state's entry action as pending; reaching a state
 * clears its own flag and re-arms the others, so a sound fires once per visit rather than every
 * frame. Update also fires the "return" trigger once the voice audio stops.
 */
using UnityEngine;

public class Quixote : Experience
{
    int quixoteIdle = Animator.StringToHash("Quixote State.quixote_idle");
    int quixoteHorseUp = Animator.StringToHash("Quixote State.quixote_horse_up");
    int quixoteSpeak = Animator.StringToHash("Quixote State.quixote_speak_up");

    bool quixoteInIdle = true, quixoteInHorseUp = true, quixoteInSpeak = true;

    bool speaking = false;
    /// <summary>
    /// Set when horse_up is triggered and cleared once the animator reaches that state, so a second
    /// click cannot slip in between.
    /// </summary>
    bool hup = false;
    /// <summary>
    /// 0 means the next click triggers horse_up, 1 means it triggers speak; OnMouseDown toggles it.
    /// </summary>
    int animNum = 0;
    VoiceSeq[] sequenceVoice;
    Speak speakCompanion;

    void Start()
    {
        anim = GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        PrepareVoice();
        SetAudioQuixote();
    }

    private void PrepareVoice()
    {
        speakCompanion = GetComponent<Speak>();
        sequenceVoice = new VoiceSeq[12];

        for (int i = 0; i < sequenceVoice.Length; i++)
        {
            sequenceVoice[i] = new VoiceSeq(soundsHandler.GetSound("quixote_voice_es_" + (i + 1)));
        }
    }

    private void StopTalk()
    {
        if (speakCompanion.audioToSpeak.isPlaying)
        {
            speakCompanion.audioToSpeak.Stop();
        }
    }

    void Update()
    {
        // Ends speech: once the voice clip stops, the animator is sent back and clicks are
        // accepted again.
        if (speaking == true && speakCompanion.audioToSpeak.isPlaying == false)
        {
            anim.SetTrigger("return");
            speaking = false;
        }

        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == quixoteHorseUp)
        {
            hup = false;
        }

        if (stateInfo.fullPathHash == quixoteHorseUp && quixoteInHorseUp)
        {
            quixoteInHorseUp = false;
            quixoteInIdle = true;

            // Integer Range excludes the upper bound, so this picks horse_up_1 or horse_up_2.
            Play("horse_up_" + Random.Range(1, 3));
        }
        else if (stateInfo.fullPathHash == quixoteIdle && quixoteInIdle)
        {
            quixoteInIdle = false;
            quixoteInHorseUp = true;
            quixoteInSpeak = true;

            Play("horse_idle_" + Random.Range(1, 3), Random.Range(0, 2));
        }
        else if (stateInfo.fullPathHash == quixoteSpeak && quixoteInSpeak)
        {
            quixoteInSpeak = false;
            quixoteInIdle = true;
            quixoteInHorseUp = true;
        }
    }

    void OnMouseDown()
    {
        // Clicks count only in idle, with no voice playing and no horse-up pending; stateInfo is
        // the value read by the last Update.
        if (stateInfo.fullPathHash == quixoteIdle && speaking == false && hup == false)
        {
            if (animNum == 0)
            {
                anim.SetTrigger("horse_up");

                StopTalk();

                animNum = 1;
                hup = true;
            }
            else
            {
                anim.SetTrigger("speak");

                if (speaking == false)
                {
                    int randomVoice = Random.Range(0, sequenceVoice.Length);

                    speakCompanion.PlayVoiceSeq(sequenceVoice[randomVoice], false);

                    speaking = true;
                }

                animNum = 0;
            }

            quixoteInIdle = false;
        }
    }

    void SetAudioQuixote()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        SetAudioMixers(sounds, "Experience", "Character");
    }
}
