/*
 * Runs a companion character in a canvas or challenge screen, driving its Animator by triggers and
 * answering taps with a hello voice line. Awake caches the accessory switcher, and Start may set
 * it from ChallengeController. Start also adds a tap collider in Challenge status and prepares
 * audio and the Speak component. Update refreshes stateInfo each frame, and OnMouseDown relies on
 * it to tell whether the companion is idle.
 */
using UnityEngine;
using UnityEngine.UI;

public class Companion_In_Canvas : Experience
{
    private bool companionInHello;
    private bool companionInCelebration;
    public VoiceSeq sequenceVoice;
    public Speak speakCompanion;
    public bool companionNormal;
    public bool needIntelligenceAccesories;

    /// <summary>
    /// Full-path hashes of "Layer.state" names, compared against layer 0's fullPathHash.
    /// </summary>
    private int companionIdle = Animator.StringToHash("Companion State.companion_idle");
    private int companionHello = Animator.StringToHash("Companion State.companion_hello");
    private int companionCelebration = Animator.StringToHash("Companion State.companion_celebration");

    public string status = "Challenge";
    [HideInInspector] public string[] soundsHelloRegardsCompanion = { "companion_hello" };
    [HideInInspector] public string[] soundsCongratulations = { "companion_excellent", "companion_very_good", "companion_you_did", "companion_level_completed", "companion_congratulations_next_level", "companion_you_have_completed_challenge" };

    [HideInInspector]
    public CompanionAccesoriesSwitcher companionAccesoriesType;

    private void Awake()
    {
        companionAccesoriesType = gameObject.GetComponent<CompanionAccesoriesSwitcher>();
    }

    private void Start()
    {
        // Accessories follow the challenge's intelligence only when requested and the companion is
        // not in normal mode.
        if (companionAccesoriesType != null && needIntelligenceAccesories && !companionNormal)
        {
            if(ChallengeController.instance.companionIntelligence != null)
            {
                companionAccesoriesType.SetCompanionType(ChallengeController.instance.companionIntelligence);
            }
        }
        anim = gameObject.GetComponent<Animator>();
        // OnMouseDown needs a collider, so one is added when missing, but only in Challenge
        // status.
        if (gameObject.GetComponent<CapsuleCollider>() == null && status.Equals("Challenge"))
        {
            gameObject.AddComponent<CapsuleCollider>();
            CapsuleCollider collider = gameObject.GetComponent<CapsuleCollider>();
            collider.center = new Vector3(0f, 0.9f, -0.1f);
            collider.radius = 0.7f;
            collider.height = 1.6f;
            // Direction 1 aligns the capsule with the local Y axis: 1.6 tall, centered 0.9 up.
            collider.direction = 1;
        }
        SetAudiosCompanion();
        speakCompanion = GetComponent<Speak>();
    }

    private void Update()
    {
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            // The two flags alternate. Entering hello while companionInHello is set hands over to
            // companionInCelebration, and entering celebration hands it back.
            if (stateInfo.fullPathHash == companionHello && companionInHello)
            {
                companionInHello = false;
                companionInCelebration = true;
                return;
            }
            if (stateInfo.fullPathHash == companionCelebration && companionInCelebration)
            {
                companionInCelebration = false;
                companionInHello = true;
                return;
            }
        }
    }

    public void SetCompanionIntelligence(string s, bool passFirst = false)
    {
        Debug.Log("<companion> - SetCompanionIntelligence() " + s + " " + passFirst);

        companionAccesoriesType.SetCompanionType(s);
        companionAccesoriesType.passFirst = passFirst;
    }



    private void OnMouseDown()
    {
        switch (status)
        {
            case "Explanation":
            case "LevelCompleted":
                break;
            default:
                // Taps in any status other than Explanation or LevelCompleted reach here, but only
                // Challenge with the idle state playing greets. stateInfo is the value from the
                // last Update.
                if (status == "Challenge" && stateInfo.fullPathHash == companionIdle)
                {
                    anim.SetTrigger("hello");
                    // The clip is fetched on every tap and stored on sounds[0] before it is
                    // wrapped in a voice sequence.
                    sounds[0].clip = GetAudioClip("Companion/" + soundsHelloRegardsCompanion[0], "ALL");
                    sequenceVoice = new VoiceSeq(sounds[0].clip);
                    speakCompanion.PlayVoiceSeq(sequenceVoice, false);
                    companionInHello = true;
                }
                break;
        }
    }

    public void SetCelebration()
    {
        anim.SetTrigger("celebration");
    }

    public void SetIdle()
    {
        anim.SetTrigger("idle");
    }

    public void SetHello()
    {
        // Fetches the Animator lazily so this works even before Start.
        if(anim == null)
        {
            anim = gameObject.GetComponent<Animator>();
        }
        anim.SetTrigger("hello");
    }

    public void SetSad()
    {
        anim.SetTrigger("sad");
    }

    #region Audios
    private void SetAudiosCompanion()
    {
        AddAudioSources(gameObject, 1);
        // Gathered after AddAudioSources, so the array also holds any sources already on the
        // object.
        sounds = GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Challenges", "Character");
    }
    #endregion
}
