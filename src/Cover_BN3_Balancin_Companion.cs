/*
 * Companion for a balance activity, driven by the animator's status integer. A tap while idle sets
 * 1 and speaks a hello clip, SetCelebration sets 2 and SetIdle sets 3. PlayUp and PlayDown load a
 * voice clip into the single audio source and play it through the Speak component. At start,
 * accessories are switched to the challenge's intelligence when the flags allow it.
 */
using UnityEngine;

public class Cover_BN3_Balancin_Companion : Experience
{    
    public VoiceSeq sequenceVoice;
	public Speak speakCompanion;
	private int companionIdle = Animator.StringToHash("Companion State.companion_idle");
    private int companionHello = Animator.StringToHash("Companion State.companion_hello");
    private int companionCelebration = Animator.StringToHash("Companion State.companion_celebration");
    /// <summary>
    /// Both start false. OnMouseDown arms the hello latch, and entering each state then hands the
    /// latch to the other.
    /// </summary>
    private bool companionInHello, companionInCelebration;
    
    public string status = "Challenge";
    public bool companionNormal;
    public bool needIntelligenceAccesories;
    private CompanionAccesoriesSwitcher companionAccesoriesType;
    public string[] nameSoundsHelloRegards = new string[1]{"companion_hello"};
    public string[] nameSoundsCongratulations = new string[6]{ "companion_excellent", "companion_very_good", "companion_you_did", "companion_level_completed",
    "companion_congratulations_next_level", "companion_you_have_completed_challenge"};

    private void Awake()
    {
        // Fetched in Awake so it is ready when Start checks it.
        companionAccesoriesType = gameObject.GetComponent<CompanionAccesoriesSwitcher>();
    }

    void Start()
    {
        // Applied only when the switcher exists, accessories are requested, the companion is not
        // the plain one and the controller has an intelligence set.
        if(companionAccesoriesType != null && needIntelligenceAccesories && !companionNormal && ChallengeController.instance.companionIntelligence != null)
        {
            companionAccesoriesType.SetCompanionType(ChallengeController.instance.companionIntelligence);
        }
        
        anim = gameObject.GetComponent<Animator>();
        SetAudiosCompanion();
		speakCompanion = GetComponent<Speak>();
    }

    void Update()
    {
        stateInfo = anim.GetCurrentAnimatorStateInfo(0);
        if (stateInfo.fullPathHash == companionHello && companionInHello)
        {
            companionInHello = false;
            companionInCelebration = true;
        }
        else if (stateInfo.fullPathHash == companionCelebration && companionInCelebration)
        {
            companionInCelebration = false;
            companionInHello = true;
        }
    }

    void OnMouseDown()
    {
        // Taps are accepted only while the state read in the last Update is idle.
        if (stateInfo.fullPathHash == companionIdle)
        {
            anim.SetInteger("status", 1);
            sounds[0].clip = GetAudioClip("Companion/" + nameSoundsHelloRegards[0], "ALL");
            sequenceVoice = new VoiceSeq(sounds[0].clip);
			speakCompanion.PlayVoiceSeq(sequenceVoice, false);
            companionInHello = true;
        }
    }
    
    public void PlayUp()
    {
        sounds[0].clip = GetAudioClip("Companion/companion_up", "ALL");
        PlayUpDown();
    }

    public void PlayDown()
    {
        sounds[0].clip = GetAudioClip("Companion/companion_down", "ALL");
        PlayUpDown();
    }

    void PlayUpDown()
    {
        // Skips speaking when the lookup gave no clip.
        if(sounds[0].clip != null)
        {
            sequenceVoice = new VoiceSeq(sounds[0].clip);
		    speakCompanion.PlayVoiceSeq(sequenceVoice, false);
        }
    }


    public void SetCelebration() 
    {
        anim.SetInteger("status", 2);
    }

    public void SetIdle()
    {
        anim.SetInteger("status", 3);
    }

    #region Audio

    void SetAudiosCompanion()
    {
        AddAudioSources(gameObject, 1);
        sounds = gameObject.GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Challenges", "Character");
    }
	#endregion
    
}
