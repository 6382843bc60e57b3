/*
 * Shows the companion eating. On start it loops an eating sound through its speech component, aims
 * its eyes at the AR camera and queues a spoken prompt after 1.5 seconds. Once SetPrefabsFood
 * supplies the food prefabs, Update watches the animator and, on each entry into an eating state,
 * puts a copy of the matching food in that hand and removes it a second later. Tapping plays a
 * crunch sound.
 */
using System.Collections;
using UnityEngine;

public class Companion_Eating_CAL20 : Experience
{    
    public VoiceSeq sequenceVoice;
	public Speak speakCompanion;
	private int companionIdle = Animator.StringToHash("Companion State.companion_idle");
    private int companionEatingLeft = Animator.StringToHash("Companion State.eating_left");
    private int companionEatingRight = Animator.StringToHash("Companion State.eating_right");
    /// <summary>
    /// One-shot latches: entering a state clears its flag and re-arms the others, so a food copy is
    /// spawned once per entry.
    /// </summary>
    private bool compInIdle = true, compInEatLeft = true, compInEarRight = true;

    public string status = "Challenge";
    public bool companionNormal;
    public bool needIntelligenceAccesories;
    public string[] nameSoundsHelloRegards = new string[1]{"companion_hello"};

    void Start()
    {
		anim = gameObject.GetComponent<Animator>();
        soundsHandler = gameObject.GetComponent<SoundsHandler>();
        SetAudiosCompanion();
		speakCompanion = GetComponent<Speak>();
        // Needs the sources from SetAudiosCompanion, the SoundsHandler and the Speak component, so
        // it must stay after those three lines.
        PlayEatingLoop();
        AddCompanionLook();
        // The third source carries this prompt; the first carries the eating loop and the second
        // the crunch.
        sounds[2].clip = soundsHandler.GetSound("teacher_what_action");
        sounds[2].PlayDelayed(1.5f);
    }

    void OnMouseDown()
    {
        PlayCrush();
    }

    public void Update()
    {
        // Nothing happens until both food prefabs are set, because the eating branches clone them.
        if (apple != null && pear != null)
        {
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);
            if (stateInfo.fullPathHash == companionIdle && compInIdle)
            {
                compInIdle = false;
                compInEatLeft = compInEarRight = true;
            }
            else if (stateInfo.fullPathHash == companionEatingLeft && compInEatLeft)
            {
                // Left-hand eating uses the pear, and right-hand eating uses the apple.
                PutFooLeft();
                compInEatLeft = false;
                compInEarRight = compInIdle = true;
            }
            else if (stateInfo.fullPathHash == companionEatingRight && compInEarRight)
            {
                PutFooRight();
                compInEarRight = false;
                compInEatLeft = compInIdle = true;
            }
        }
    }

    public Transform leftArm, rightArm;
    GameObject apple, pear, appleArm, pearArm;
    void PutFooRight()
    {
        appleArm = Instantiate(apple);
        SetParent(appleArm, rightArm.gameObject, false);
        SetRotation(appleArm, 60.74f, -27.12f, -61.76f);
        SetScale(appleArm, 0.5f, 0.5f, 0.5f);
        SetPosition(appleArm, -0.22f, -0.65f, -0.09f);        
        if(appleArm != null) { StartCoroutine(DestroyFood(appleArm)); }
    }

    void PutFooLeft()
    {
        pearArm = Instantiate(pear);
        SetParent(pearArm, leftArm.gameObject, false);
        SetRotation(pearArm, 15.45f, 39.7f, 58.35f);
        SetScale(pearArm, 0.4f, 0.4f, 0.4f);
        SetPosition(pearArm, 0.19f, -0.655f, -0.014f);        
        if(pearArm != null) { StartCoroutine(DestroyFood(pearArm)); }
    }

    IEnumerator DestroyFood(GameObject o)
    {
        yield return new WaitForSeconds(1f);
        // The copy is destroyed only if this companion is still active in the hierarchy at that
        // point.
        if (gameObject.activeInHierarchy)
        {
            Destroy(o);
        }
    }

    public void SetPrefabsFood(GameObject a, GameObject p)
    {
        apple = a;
        pear = p;
    }

	#region Audio
    public void PlayCrush()
    {
        // Suffix 1 to 3, since the int upper bound is exclusive.
        sounds[1].clip = soundsHandler.GetSound("companion_crush_" + Random.Range(1, 4));
        sounds[1].Play();
    }

    public void PlayEatingLoop()
    {
        // Suffix 1 or 2.
        sounds[0].clip = soundsHandler.GetSound("companion_eating_" + Random.Range(1, 3));
        sounds[0].loop = true;
        sequenceVoice = new VoiceSeq(sounds[0].clip);
		speakCompanion.PlayVoiceSeq(sequenceVoice, true);
    }

    void SetAudiosCompanion()
    {
		AddAudioSources(gameObject, 3);
        sounds = gameObject.GetComponents<AudioSource>();
        SetAudioMixers(sounds, "Challenges", "Character");
    }
	#endregion

	#region CompanionLook
    public void AddCompanionLook()
    {
        GameObject cam = GameObject.Find("ARCamera");
        if(cam != null) {
            // Every EyeLook under this object gets the camera as its target; without a camera the
            // targets stay as they were.
            foreach(EyeLook look in gameObject.GetComponentsInChildren<EyeLook>()) { look.target = cam; }
        }
    }
	#endregion
}
