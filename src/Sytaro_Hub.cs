/*
 * Drives the Sytaro character: it turns toward the AR camera, plays a voice line each time its
 * animator enters one of the tracked states, and on click starts a random animation while idle.
 * When the static fromHub flag is set, Start also queues a wave and builds a hub prefab under the
 * character from the trackable's stored intelligence and type. Update copies the animator state
 * into stateInfo each frame, and OnMouseDown relies on that value.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Sytaro_Hub : Experience
{
    /// <summary>
    /// The hashes include the layer name so they can be compared with fullPathHash rather than the
    /// short state hash.
    /// </summary>
    private int sytaroIdle = Animator.StringToHash("Sytaro State.sytaro_idle");
    private int sytaroHelpUp = Animator.StringToHash("Sytaro State.sytaro_help_up");
    private int sytaroHandWaving = Animator.StringToHash("Sytaro State.sytaro_hand_waving");
    private int sytaroWalking = Animator.StringToHash("Sytaro State.sytaro_walking");
    private CharacterLook look;
    public static bool fromHub;
    private int nr;

    /// <summary>
    /// Each flag arms a state's one-shot action; Update clears a flag when its state is entered and
    /// re-arms others, so audio plays once per entry rather than every frame.
    /// </summary>
    private bool sytaroInIdle = true;
    private bool sytaroInHelpUp = true;
    private bool sytaroInHandWaving = true;
    private bool sytaroInWalking = true;

    [HideInInspector]
    public bool onlyAnim;
    private int lastN = -1;

    private void Start()
    {
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();
        AddSytaroLook();
        AddSytaroAudioSource();

        if (Sytaro_Hub.fromHub)
        {
            StartCoroutine(ShowHello());
            CreateHub(PleIQDataTrackable.hubIntelligence, PleIQDataTrackable.hubType);
        }
    }

    private void Update()
    {
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.fullPathHash == sytaroHelpUp && sytaroInHelpUp)
            {
                sytaroInHelpUp = false;
                sytaroInHandWaving = true;
                sytaroInWalking = true;
                sytaroInIdle = true;
                PlayAudioEncourageCategory();
            }
            else if (stateInfo.fullPathHash == sytaroHandWaving && sytaroInHandWaving)
            {
                PlayAudioHelloCategory();
                sytaroInHandWaving = false;
                // Leaves help-up disarmed, so it only plays encouragement again after walking or
                // idle has re-armed it.
                sytaroInHelpUp = false;
                sytaroInWalking = true;
                sytaroInIdle = true;
            }
            else if (stateInfo.fullPathHash == sytaroWalking && sytaroInWalking)
            {
                PlayAudioThinkingCategory();
                sytaroInWalking = false;
                sytaroInHelpUp = true;
                sytaroInHandWaving = true;
                sytaroInIdle = true;
            }
            else if (stateInfo.fullPathHash == sytaroIdle && sytaroInIdle)
            {
                sytaroInIdle = false;
                sytaroInHelpUp = true;
                sytaroInHandWaving = true;
                sytaroInWalking = true;
            }
        }
    }

    private void OnMouseDown()
    {
        if (stateInfo.fullPathHash == sytaroIdle)
        {
            sytaroInIdle = false;

            // Random.Range with ints excludes the upper bound, so nr is 0, 1 or 2, and the loop
            // retries until it differs from the last pick; with lastN at -1, the first click
            // accepts any value.
            do
            {
                nr = Random.Range(0, 3);
            }
            while (lastN == nr);

            anim.SetInteger("id", nr);
            anim.SetTrigger("go");
            lastN = nr;
        }
    }

    public IEnumerator ShowHello()
    {
        Debug.Log("<dev1> - ShowHello())");
        yield return new WaitForSeconds(1f);
        // Re-arms the hand-waving flag so entering that state plays a hello line.
        sytaroInHandWaving = true;
        anim.SetInteger("id", 1);
        anim.SetTrigger("go");
    }

    public IEnumerator ShowHelpUp()
    {
        Debug.Log("<dev1> - ShowHelpUp()");
        yield return new WaitForSeconds(0f);
        sytaroInHandWaving = true;
        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }

    public void AddSytaroLook()
    {
        look = gameObject.AddComponent<CharacterLook>();
        look.target = GameObject.Find("ARCamera");
        look.delay = 0.5f;
        look.velocity = 0.5f;
    }

    public void CreateHub(INTELLIGENCE inte, string t)
    {
        Debug.Log("<dev2><hub> - CreateHub() " + inte + " " + t);
        GameObject hub = Instantiate(GetPrefab("Cube In All/Hub", "EX")) as GameObject;

        // When the trackable is rotated, the hub is pushed back on z and tilted 75 degrees.
        if (PleIQTrackableEventHandler.rotate90)
        {
            SetPosition(hub, 0, -0.032f, -0.8f);
            SetParent(hub, gameObject, false);
            SetRotation(hub, 75, 0, 0);
        }
        else
        {
            SetPosition(hub, 0, -0.032f, 0);
            SetParent(hub, gameObject, false);
        }        

        HubGeneration hg = hub.GetComponent<HubGeneration>();
        hg.hubType = t;
        hg.hubIntelligence = inte;
    }

    private void AddSytaroAudioSource()
    {
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixer(sounds[0], "Experience", "Character");
    }

    private void PlayAudioHelloCategory()
    {
        if (onlyAnim) return;
        // Random.Range(1, 5) yields 1 to 4, so a clip such as sytaro_hello_3 is requested; the
        // encourage set uses 1 to 3.
        Play("sytaro_hello_" + Random.Range(1, 5));
    }

    private void PlayAudioThinkingCategory()
    {
        if (onlyAnim) return;
        Play("sytaro_thinking_" + Random.Range(1, 5));
    }

    private void PlayAudioEncourageCategory()
    {
        if (onlyAnim) return;
        Play("sytaro_encourage_" + Random.Range(1, 4));
    }
}
