/*
 * Controls Rex's animation and voice. Each frame it tracks the Animator's layer 0 state and plays
 * a random line when hello, thinking or encourage is entered. A tap while idle picks a random
 * animation id from 0 to 2 that differs from the previous one. If fromHub is set before Start, Rex
 * greets after one second and a hub is built from PleIQDataTrackable's values. Pronoun mode, once
 * set, plays animation id 6 with a pronoun line once, and a pronoun line on each tap after that.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Rex_Hub : Experience
{
    CharacterLook look;

    /// <summary>
    /// Static, so it is shared by every Rex_Hub. It is read only in Start, so it must be set before
    /// the object starts.
    /// </summary>
    public static bool fromHub;

    int rexIdle = Animator.StringToHash("Rex State.rex_idle");
    int rexIntro = Animator.StringToHash("Rex State.rex_intro");
    int rexHello = Animator.StringToHash("Rex State.rex_hello");
    int rexThinking = Animator.StringToHash("Rex State.rex_thinking");
    int rexEncourage = Animator.StringToHash("Rex State.rex_encourage");
    int rexCongrats = Animator.StringToHash("Rex State.rex_congrats");
    int rexWalk = Animator.StringToHash("Rex State.rex_walk");

    /// <summary>
    /// Entry flags: a state acts only while its flag is true. Entering a state clears its own flag
    /// and rearms all the others.
    /// </summary>
    bool rexInIdle = true;
    bool rexInIntro = true;
    bool rexInHello = true;
    bool rexInThinking = true;
    bool rexInEncourage = true;
    bool rexInCongrats = true;
    bool rexInWalk = true;

    int nr;

    /// <summary>
    /// Starts at -1 so the first tap accepts any of 0, 1 or 2.
    /// </summary>
    int lastN = -1;

    bool modeCAL20Pronouns = false;
    bool readyModeCAL20Pronouns = false;

    // Use this for initialization
    void Start()
    {
        // The Animator is expected on the first child; GetChild(0) throws if the object has no
        // children.
        anim = transform.GetChild(0).GetComponent<Animator>();

        soundsHandler = GetComponent<SoundsHandler>();

        AddRexLook();
        AddRexAudioSource();

        if (fromHub)
        {
            StartCoroutine(ShowHello());
            CreateHub(PleIQDataTrackable.hubIntelligence, PleIQDataTrackable.hubType);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            // readyModeCAL20Pronouns latches and is never reset, so id 6 and its line fire once
            // per component. modeCAL20Pronouns stays true, so later taps still reach PlayPronouns
            // in OnMouseDown.
            if (modeCAL20Pronouns && !readyModeCAL20Pronouns)
            {
                readyModeCAL20Pronouns = true;
                anim.SetInteger("id", 6);
                anim.SetTrigger("go");
                PlayPronouns();
            }

            // Only hello, thinking and encourage play audio; intro, congrats, walk and idle just
            // update the flags.
            if (stateInfo.fullPathHash == rexIntro && rexInIntro)
            {
                rexInIntro = false;
                rexInHello = true;
                rexInThinking = true;
                rexInEncourage = true;
                rexInCongrats = true;
                rexInWalk = true;
				rexInIdle = true;
            }
            else if (stateInfo.fullPathHash == rexHello && rexInHello)
            {
                PlayAudioHelloCategory();
                rexInHello = false;
                rexInIntro = true;
                rexInThinking = true;
                rexInEncourage = true;
                rexInCongrats = true;
                rexInWalk = true;
                rexInIdle = true;
            }
            else if (stateInfo.fullPathHash == rexThinking && rexInThinking)
            {
                PlayAudioThinkingCategory();
                rexInThinking = false;
                rexInIntro = true;
                rexInHello = true;
                rexInEncourage = true;
                rexInCongrats = true;
                rexInWalk = true;
                rexInIdle = true;
            }
            else if (stateInfo.fullPathHash == rexEncourage && rexInEncourage)
            {
                PlayAudioEncourageCategory();
                rexInEncourage = false;
                rexInIntro = true;
                rexInHello = true;
                rexInThinking = true;
                rexInCongrats = true;
                rexInWalk = true;
                rexInIdle = true;
            }
            else if (stateInfo.fullPathHash == rexCongrats && rexInCongrats)
            {
                rexInCongrats = false;
                rexInIntro = true;
                rexInHello = true;
                rexInThinking = true;
                rexInEncourage = true;
                rexInWalk = true;
                rexInIdle = true;
            }
            else if (stateInfo.fullPathHash == rexWalk && rexInWalk)
            {
                rexInWalk = false;
                rexInIntro = true;
                rexInHello = true;
                rexInThinking = true;
                rexInEncourage = true;
                rexInCongrats = true;
                rexInIdle = true;
            }
            else if (stateInfo.fullPathHash == rexIdle && rexInIdle)
            {
                rexInIdle = false;
                rexInWalk = true;
                rexInIntro = true;
                rexInHello = true;
                rexInThinking = true;
                rexInEncourage = true;
                rexInCongrats = true;
			}
        }
    }

    void OnMouseDown()
    {
        // stateInfo comes from the last Update, so a tap acts only if Rex was idle on that frame.
        if (stateInfo.fullPathHash == rexIdle)
        {
            rexInIdle = false;

            // Random.Range(0, 3) yields 0, 1 or 2, and the loop rerolls until the value differs
            // from lastN. For example, lastN = 2 ends with 0 or 1.
            do
            {
                nr = Random.Range(0, 3);
            }
            while (lastN == nr);

            anim.SetInteger("id", nr);
            anim.SetTrigger("go");

            lastN = nr;
        }

        // This runs whether or not Rex was idle, so in pronoun mode every tap plays a pronoun
        // line.
        if (modeCAL20Pronouns)
        {
            PlayPronouns();
        }
    }

    IEnumerator ShowHello()
    {
        Debug.Log("<rex> - ShowHello())");

        yield return new WaitForSeconds(1);

        // Rearming intro lets the intro branch in Update handle the next entry into that state.
        rexInIntro = true;

        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }

    IEnumerator ShowIntro()
    {
        Debug.Log("<rex> - ShowIntro()");

        yield return new WaitForSeconds(0f);

        rexInIntro = true;

        anim.SetInteger("id", 5);
        anim.SetTrigger("go");
    }

    public void AddRexLook()
    {
        look = gameObject.AddComponent<CharacterLook>();
        look.target = GameObject.Find("ARCamera");
        look.delay = 0.5f;
        look.velocity = 0.5f;
    }

    public void CreateHub(INTELLIGENCE inte, string t)
    {
        Debug.Log("<rex><hub> - CreateHub() " + inte + " " + t);

        GameObject hub = Instantiate(GetPrefab("Cube In All/Hub", "EX")) as GameObject;

        // With rotate90, the hub is moved 0.8 back and tilted 75 degrees about X. Otherwise it
        // only sits 0.032 below the character's origin.
        if (PleIQTrackableEventHandler.rotate90)
        {
            SetPosition(hub, 0.0f, -0.032f, -0.8f);
            SetParent(hub, gameObject, false);
            SetRotation(hub, 75.0f, 0.0f, 0.0f);
        }
        else
        {
            SetPosition(hub, 0.0f, -0.032f, 0.0f);
            SetParent(hub, gameObject, false);
        }

        // The prefab must carry HubGeneration. Its fields are set here, before its Start runs, so
        // they are in place when it initializes.
        HubGeneration hubGeneration = hub.GetComponent<HubGeneration>();
        hubGeneration.hubType = t;
        hubGeneration.hubIntelligence = inte;
    }

    public void SetModeCAL20Pronouns()
    {
        modeCAL20Pronouns = true;
    }

    void PlayPronouns()
    {
        // Random.Range(1, 5) picks 1 to 4, so this plays "rex_pronouns_1" through
        // "rex_pronouns_4".
        int rNumber = Random.Range(1, 5); Play("rex_pronouns_" + rNumber);
    }

    void AddRexAudioSource()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        // Exactly one source is added, so sounds[0] is the source routed to the Character mixer
        // group.
        SetAudioMixer(sounds[0], "Experience", "Character");
    }

    void PlayAudioHelloCategory()
    {
        // Picks 1 to 4, so this plays a clip such as "rex_hello_2".
        int rNumber = Random.Range(1, 5); Play("rex_hello_" + rNumber);
    }

    void PlayAudioThinkingCategory()
    {
        int rNumber = Random.Range(1, 5); Play("rex_thinking_" + rNumber);
    }

    void PlayAudioEncourageCategory()
    {
        int rNumber = Random.Range(1, 5); Play("rex_encourage_" + rNumber);
    }
}
