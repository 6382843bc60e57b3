/*
 * Drives the Rosario Vera character. On Start it picks a greeting from static flags shared across
 * instances, and on a tap it plays a voice line with a matching animation id. In hub mode it also
 * spawns a hub prefab under itself. Voices are fetched by clip name from SoundsHandler and played
 * through Speak; animations are started by setting "id" and firing "go" on the first child's
 * Animator. Other scene builders set fromHub before this object starts.
 */
using UnityEngine;

public class Rosario_Vera : Experience
{
    int rosIdle = Animator.StringToHash("Rosario State.rosario_idle");
    int rosSalu = Animator.StringToHash("Rosario State.salutation");
    int rosPre = Animator.StringToHash("Rosario State.presentation");
    int rosExp = Animator.StringToHash("Rosario State.explanation");

    /// <summary>
    /// These latches let Update react to each state only on the first frame it is seen; entering
    /// one state re-arms the other three.
    /// </summary>
    bool rosInIdle = true;
    bool rosInSalu = true;
    bool rosInPre = true;
    bool rosInExp = true;
    
    CharacterLook look;

    /// <summary>
    /// Public and not assigned here; while it is null PlayVoice stays silent but animations still
    /// run.
    /// </summary>
    public Speak speak;
    /// <summary>
    /// Static, so the values carry over between instances; Rosario_Vera_Scene_1_Experience clears
    /// fromHub before spawning this character.
    /// </summary>
    public static bool fromHub = false, readyScene1 = false;
    public static bool readyPlayHub = false;
    public static bool fromDino = false;
    public static bool readyHelloIam = false;

    private int tPlayed = 0;
    private bool lastPlayedIntro = false;

    void Start ()
    {
        // The Animator and the look component both live on the first child, so the prefab needs at
        // least one child.
        anim = transform.GetChild(0).GetComponent<Animator>();
        soundsHandler = GetComponent<SoundsHandler>();

        AddLook();

        // readyPlayHub toggles on each hub Start, so a voice plays on every other Start while the
        // hub is built every time: with no taps, the first Start plays the intro, the second
        // nothing, and the third go-learn.
        if (fromHub)
        {
            if (!readyPlayHub)
            {
                if (!readyHelloIam)
                {
                    PlayIntro();
                    readyHelloIam = true;
                }
                else
                {
                    PlayGoLearn();
                    readyHelloIam = false;
                }
                readyPlayHub = true;
            }
            else
            {
                readyPlayHub = false;
            }
            CreateHub(PleIQDataTrackable.hubIntelligence, PleIQDataTrackable.hubType);

        }
        else
        {
           
            // The dinosaur path uses its own hello lines but alternates with go-learn exactly like
            // the plain path.
            if (fromDino)
            {
                Debug.Log("<dino> - Rosario");
                if (!readyHelloIam)
                {
                    PlayIntroDino();
                    readyHelloIam = true;
                }
                else
                {
                    PlayGoLearn();
                    readyHelloIam = false;
                }
            }
            else
            {
                if (!readyHelloIam)
                {
                    PlayIntro();
                    readyHelloIam = true;
                }
                else
                {
                    PlayGoLearn();
                    readyHelloIam = false;
                }
            }
        }


    }

    // Update is called once per frame
    void Update ()
    {
        if (anim != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if (stateInfo.fullPathHash == rosIdle && rosInIdle)
            {
                rosInIdle = false;
                rosInPre = true;
                rosInExp = true;
                rosInSalu = true;
            }else if(stateInfo.fullPathHash == rosSalu && rosInSalu)
            {
                rosInSalu = false;
                rosInIdle = true;
                rosInPre = true;
                rosInExp = true;
            }else if(stateInfo.fullPathHash == rosPre && rosInPre)
            {
                rosInPre = false;
                rosInIdle = true;
                rosInExp = true;
                rosInSalu = true;
            }else if(stateInfo.fullPathHash == rosExp && rosInExp)
            {
                rosInExp = false;
                rosInIdle = true;
                rosInPre = true;
                rosInSalu = true;
            }
        }
	}

    void OnMouseDown()
    {
        // Setting readyHelloIam makes the next Start that plays a voice choose go-learn instead of
        // the intro.
        readyHelloIam = true;

        // Once an intro has played, taps move on to content lines; before that, a tap can still
        // replay the intro.
        if (lastPlayedIntro)
        {
            if (fromDino)
                PlayDino();
            else
                switch (UnityEngine.Random.Range(0, 2))
                {
                    // Random.Range with int arguments excludes the maximum, so it yields 0 or 1
                    // here: go-learn or a sentence.
                    case 0:
                        PlayGoLearn();
                        break;
                    case 1:
                        PlaySentence();
                        break;
                    case 2:
                        PlaySentence();
                        break;
                }
        }
        else
        {
            if (fromDino)
                PlayIntroDino();
            else
                switch (UnityEngine.Random.Range(0, 2))
                {
                    // Likewise 0 or 1 here: go-learn or the intro.
                    case 0:
                        PlayGoLearn();
                        break;
                    case 1:
                        PlayIntro();
                        break;
                    case 2:
                        PlaySentence();
                        break;
                }
        }
    }

    public void AddLook()
    {
        look = transform.GetChild(0).gameObject.AddComponent<CharacterLook>();

        // Without an "ARCamera" object the look keeps its default target.
        if (GameObject.Find("ARCamera") != null)
            look.target = GameObject.Find("ARCamera");
            
        look.delay = 0.5f;
        look.velocity = 0.5f;
    }

    private void PlayDino()
    {
        Debug.Log("<dino> PlayDino()");
        // The line depends on whether the tracked targets contain "velociraptor"; any other target
        // gets the diplodocus lines.
        if (PleIQDataTrackable.trackableFound.Contains("velociraptor"))
            PlayVelociraptor();
        else
            PlayDiplodocus();
    }

    private void PlayIntroDino()
    {
        // Range(1, 3) yields 1 or 2, which selects hello_1 or hello_2.
        PlayVoice("rosario_vera_pt_hello_" + UnityEngine.Random.Range(1, 3));
        if (anim != null)
        {
            anim.SetInteger("id", 1);
            anim.SetTrigger("go");
        }
        lastPlayedIntro = true;
    }

    private void PlayVelociraptor()
    {
        // Range(1, 5) gives suffixes 1 to 4, and the diplodocus lines below do the same.
        PlayVoice("rosario_vera_pt_velociraptor_" + UnityEngine.Random.Range(1, 5));
        if (anim != null)
        {
            // The dinosaur lines share animation id 3 with the sentences.
            anim.SetInteger("id", 3);
            anim.SetTrigger("go");
        }
    }
    private void PlayDiplodocus()
    {
        PlayVoice("rosario_vera_pt_diplodocus_" + UnityEngine.Random.Range(1, 5));
        if (anim != null)
        {
            anim.SetInteger("id", 3);
            anim.SetTrigger("go");
        }
    }
    private void PlayIntro()
    {
        PlayVoice("rosario_vera_hello_i_am_1");
        if (anim != null)
        {
            anim.SetInteger("id", 1);
            anim.SetTrigger("go");
        }
        lastPlayedIntro = true;
    }
    private void PlayGoLearn()
    {
        PlayVoice("rosario_vera_go_learn_1");
        if (anim != null)
        {
            anim.SetInteger("id", 2);
            anim.SetTrigger("go");
        }
    }
    private void PlaySentence()
    {
        // Range(1, 4) gives sentence suffixes 1 to 3.
        PlayVoice("rosario_vera_sentence_" + UnityEngine.Random.Range(1, 4));
        if (anim != null)
        {
            anim.SetInteger("id", 3);
            anim.SetTrigger("go");
        }
    }
        
    private void PlayVoice(string s)
    {
        if (speak != null)
        {
            // Clips are looked up by name, so each voice name built above must match an entry in
            // SoundsHandler.
            AudioClip c = soundsHandler.GetSound(s);
            speak.PlayVoiceSeq(new VoiceSeq(c), false);
        }
    }

    public void CreateHub(INTELLIGENCE inte, string t)
    {
        Debug.Log("<vera><hub> - CreateHub() " + inte + " " + t);
        GameObject hub3D = Instantiate(GetPrefab("Cube In All/Hub", "EX")) as GameObject;

        // When rotate90 is set, the hub is offset 0.8 back and tilted 75° about X; otherwise it
        // gets only the small downward offset.
        if (PleIQTrackableEventHandler.rotate90 == true)
        {
            SetPosition(hub3D, 0f, -0.032f, -0.8f);
            SetParent(hub3D, this.gameObject, false);
            SetRotation(hub3D, 75f, 0f, 0f);
        }
        else
        {
            SetPosition(hub3D, 0f, -0.032f, 0f);
            SetParent(hub3D, this.gameObject, false);
        }

        // These values are assigned after Instantiate, by which point the Awake of an active hub
        // has already run.
        HubGeneration h = hub3D.GetComponent<HubGeneration>();
        h.hubType = t;
        h.hubIntelligence = inte;
    }
}
