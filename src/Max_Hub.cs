/*
 * Controls Max's animation and voice. Each frame it tracks the Animator's layer 0 state and plays
 * a random line when hello, thinking or encourage is entered. A tap while idle picks a random
 * animation id from 0 to 2 that differs from the previous one. If fromHub is set before Start, Max
 * greets after one second and a hub is built from PleIQDataTrackable's values.
 * SetModeCAL20Pronouns makes the next Update trigger animation id 6.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class Max_Hub : Experience
{
    CharacterLook look;

    /// <summary>
    /// Static, so it is shared by every Max_Hub. It is read only in Start, so it must be set before
    /// the object starts.
    /// </summary>
    public static bool fromHub;

    int maxIdle = Animator.StringToHash("Max State.max_idle");
    int maxIntro = Animator.StringToHash("Max State.max_intro");
    int maxHello = Animator.StringToHash("Max State.max_hello");
    int maxThinking = Animator.StringToHash("Max State.max_thinking");
    int maxEncourage = Animator.StringToHash("Max State.max_encourage");
    int maxCongrats = Animator.StringToHash("Max State.max_congrats");
    int maxWalk = Animator.StringToHash("Max State.max_walk");

    /// <summary>
    /// Entry flags: a state acts only while its flag is true. Entering a state clears its own flag
    /// and rearms all the others.
    /// </summary>
    bool maxInIdle = true;
    bool maxInIntro = true;
    bool maxInHello = true;
    bool maxInThinking = true;
    bool maxInEncourage = true;
    bool maxInCongrats = true;
    bool maxInWalk = true;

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

        AddMaxLook();
        AddMaxAudioSource();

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

            // The flag is cleared on the same frame, so each SetModeCAL20Pronouns call triggers id
            // 6 once.
            if (modeCAL20Pronouns)
            {
                modeCAL20Pronouns = false;
                anim.SetInteger("id", 6);
                anim.SetTrigger("go");
            }

            // Only hello, thinking and encourage play audio; intro, congrats, walk and idle just
            // update the flags.
            if (stateInfo.fullPathHash == maxIntro && maxInIntro)
            {
                maxInIntro = false;
                maxInHello = true;
                maxInThinking = true;
                maxInEncourage = true;
                maxInCongrats = true;
                maxInWalk = true;
                maxInIdle = true;
            }
            else if (stateInfo.fullPathHash == maxHello && maxInHello)
            {
                PlayAudioHelloCategory();
                maxInHello = false;
                maxInIntro = true;
                maxInThinking = true;
                maxInEncourage = true;
                maxInCongrats = true;
                maxInWalk = true;
                maxInIdle = true;
            }
            else if (stateInfo.fullPathHash == maxThinking && maxInThinking)
            {
                PlayAudioThinkinhCategory();
                maxInThinking = false;
                maxInIntro = true;
                maxInHello = true;
                maxInEncourage = true;
                maxInCongrats = true;
                maxInWalk = true;
                maxInIdle = true;
            }
            else if (stateInfo.fullPathHash == maxEncourage && maxInEncourage)
            {
                PlayAudioEncourageCategory();
                maxInEncourage = false;
                maxInIntro = true;
                maxInHello = true;
                maxInThinking = true;
                maxInCongrats = true;
                maxInWalk = true;
                maxInIdle = true;
            }
            else if (stateInfo.fullPathHash == maxCongrats && maxInCongrats)
            {
                maxInCongrats = false;
                maxInIntro = true;
                maxInHello = true;
                maxInThinking = true;
                maxInEncourage = true;
                maxInWalk = true;
                maxInIdle = true;
            }
            else if (stateInfo.fullPathHash == maxWalk && maxInWalk)
            {
                maxInWalk = false;
                maxInIntro = true;
                maxInHello = true;
                maxInThinking = true;
                maxInEncourage = true;
                maxInCongrats = true;
                maxInIdle = true;
            }
            else if (stateInfo.fullPathHash == maxIdle && maxInIdle)
            {
                maxInIdle = false;
                maxInWalk = true;
                maxInIntro = true;
                maxInHello = true;
                maxInThinking = true;
                maxInEncourage = true;
                maxInCongrats = true;
            }
        }
    }

    void OnMouseDown()
    {
        // stateInfo comes from the last Update, so a tap acts only if Max was idle on that frame.
        if (stateInfo.fullPathHash == maxIdle)
        {
            // Clearing the idle flag keeps Update's idle branch from rearming the other flags
            // while the tapped transition begins.
            maxInIdle = false;

            // Random.Range(0, 3) yields 0, 1 or 2, and the loop rerolls until the value differs
            // from lastN. For example, lastN = 1 ends with 0 or 2.
            do
            {
                nr = Random.Range(0, 3);
            }
            while (lastN == nr);

            anim.SetInteger("id", nr);
            anim.SetTrigger("go");

            lastN = nr;
        }

        if (modeCAL20Pronouns)
        {
            PlayAudioHelloCategory();
        }
    }

    IEnumerator ShowHello()
    {
        Debug.Log("<max> - ShowHello())");

        yield return new WaitForSeconds(1);

        // Rearming intro lets the intro branch in Update handle the next entry into that state.
        maxInIntro = true;

        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }

    IEnumerator ShowIntro()
    {
        Debug.Log("<max> - ShowIntro()");

        yield return new WaitForSeconds(0f);

        maxInIntro = true;

        anim.SetInteger("id", 5);
        anim.SetTrigger("go");
    }



    public void AddMaxLook()
    {
        look = gameObject.AddComponent<CharacterLook>();
        look.target = GameObject.Find("ARCamera");
        look.delay = 0.5f;
        look.velocity = 0.5f;
    }

    public void CreateHub(INTELLIGENCE inte, string t)
    {
        Debug.Log("<max><hub> - CreateHub() " + inte + " " + t);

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

    void AddMaxAudioSource()
    {
        AddAudioSources(gameObject, 1);

        sounds = GetComponents<AudioSource>();

        // Exactly one source is added, so sounds[0] is the source routed to the Character mixer
        // group.
        SetAudioMixer(sounds[0], "Experience", "Character");
    }

    void PlayAudioHelloCategory()
    {
        // Random.Range(1, 5) picks 1 to 4, so this plays a clip such as "max_hello_3".
        int rNumber = Random.Range(1, 5); Play("max_hello_" + rNumber);
    }

    void PlayAudioThinkinhCategory()
    {
        int rNumber = Random.Range(1, 5); Play("max_thinking_" + rNumber);
    }

    void PlayAudioEncourageCategory()
    {
        int rNumber = Random.Range(1, 5); Play("max_encourage_" + rNumber);
    }
}
