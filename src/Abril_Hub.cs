/*
 * Drives the Abril character once it is spawned. Start takes the Animator from the first child,
 * adds a CharacterLook aimed at ARCamera and an audio source, and builds a hub when the static
 * fromHub flag is set. Update reads the base layer state every frame and uses one latch per state
 * to run that state's sound once on entry. Touches in idle and SetModeCAL20Pronouns both set the
 * Animator's "id" integer and fire its "go" trigger.
 */
using System.Collections;
using UnityEngine;

public class Abril_Hub : Experience{
    /// <summary>
    /// Full-path hashes of the controller's states, compared with fullPathHash in Update and
    /// OnMouseDown; a string that does not match the layer and state name exactly never matches.
    /// </summary>
    int abrilIdle = Animator.StringToHash("Abril State.abril_idle");
    int abrilIntro = Animator.StringToHash("Abril State.abril_intro");
    int abrilHello = Animator.StringToHash("Abril State.abril_hello");
    int abrilThinking = Animator.StringToHash("Abril State.abril_thinking");
    int abrilEncourage = Animator.StringToHash("Abril State.abril_encourage");
    int abrilCongrats = Animator.StringToHash("Abril State.abril_congrats");
    int abrilWalk = Animator.StringToHash("Abril State.abril_walk");

    /// <summary>
    /// True means the state has not been handled since it was last entered. Update clears the
    /// current state's latch and sets every other one, so frames in hello, hello, thinking, hello
    /// play the hello clip twice and the thinking clip once.
    /// </summary>
    bool abrilInIdle = true;
    bool abrilInIntro = true;
    bool abrilInHello = true;
    bool abrilInThinking = true;
    bool abrilInEncourage = true;
    bool abrilInCongrats = true;
    bool abrilInWalk = true;

    CharacterLook look;
    /// <summary>
    /// Read only in Start, so it must be set before this component starts to have any effect.
    /// </summary>
    public static bool fromHub;
    /// <summary>
    /// Starts at -1 so the first random draw is always accepted.
    /// </summary>
    int lastN = -1;
    int nr;

    /// <summary>
    /// Set by SetModeCAL20Pronouns and consumed by the next Update, which clears it and then fires
    /// animation id 6 once.
    /// </summary>
    bool modeCAL20Pronouns = false;
	bool readyModeCAL20Pronouns = false;
	void Start () {
		// Expects the animated model to be the first child; Update does nothing while anim is
		// null.
		anim = transform.GetChild(0).GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();

		AddAbrilLook();
		AddAbrilAudioSource();

        if(fromHub){
            StartCoroutine (ShowHello());
            CreateHub(PleIQDataTrackable.hubIntelligence, PleIQDataTrackable.hubType);
        }
    }
	void Update () {
        
        if (anim != null){
            stateInfo = anim.GetCurrentAnimatorStateInfo(0);

            if(modeCAL20Pronouns){
				modeCAL20Pronouns = false;
				anim.SetInteger("id", 6);
				anim.SetTrigger("go");
			}

            if (stateInfo.fullPathHash == abrilIntro && abrilInIntro){
                abrilInIntro = false;
                abrilInHello = true;
                abrilInThinking = true;
                abrilInEncourage = true;
                abrilInCongrats = true;
                abrilInWalk = true;
                abrilInIdle = true;
            } else if (stateInfo.fullPathHash == abrilHello && abrilInHello){
                PlayAudioHelloCategory();
                abrilInHello = false;
                abrilInIntro = true;
                abrilInThinking = true;
                abrilInEncourage = true;
                abrilInCongrats = true;
                abrilInWalk = true;
                abrilInIdle = true;
            } else if (stateInfo.fullPathHash == abrilThinking && abrilInThinking){
                PlayAudioThinkingCategory();
                abrilInThinking = false;
                abrilInIntro = true;
                abrilInHello = true;
                abrilInEncourage = true;
                abrilInCongrats = true;
                abrilInWalk = true;
                abrilInIdle = true;
            } else if (stateInfo.fullPathHash == abrilEncourage && abrilInEncourage){
                PlayAudioEncourageCategory();
                abrilInEncourage = false;
                abrilInIntro = true;
                abrilInHello = true;
                abrilInThinking = true;
                abrilInCongrats = true;
                abrilInWalk = true;
                abrilInIdle = true;
            } else if (stateInfo.fullPathHash == abrilCongrats && abrilInCongrats){
                abrilInCongrats = false;
                abrilInIntro = true;
                abrilInHello = true;
                abrilInThinking = true;
                abrilInEncourage = true;
                abrilInWalk = true;
                abrilInIdle = true;
            } else if (stateInfo.fullPathHash == abrilWalk && abrilInWalk){
                abrilInWalk = false;
                abrilInIntro = true;
                abrilInHello = true;
                abrilInThinking = true;
                abrilInEncourage = true;
                abrilInCongrats = true;
                abrilInIdle = true;
            } else if (stateInfo.fullPathHash == abrilIdle && abrilInIdle){
                abrilInIdle = false;
                abrilInWalk = true;
                abrilInIntro = true;
                abrilInHello = true;
                abrilInThinking = true;
                abrilInEncourage = true;
                abrilInCongrats = true;
            }
        }
    }

    void OnMouseDown(){
        Debug.Log("<abril> - Touch");
        // Touches count only while the base layer is in idle. Random.Range with int bounds
        // excludes the maximum, so draws are 0 to 2, repeated until they differ from the last one:
        // with lastN 1, a draw of 1 forces another draw.
        if (stateInfo.fullPathHash == abrilIdle){
            abrilInIdle = false;
            do
            {
                nr = Random.Range(0, 3);
            } while (lastN == nr);
            anim.SetInteger("id", nr);
            anim.SetTrigger("go");
            lastN = nr;
        }

		if(modeCAL20Pronouns){
			PlayAudioHelloCategory();
		}
    }

    IEnumerator ShowHello()
    {
        Debug.Log("<abril> - ShowHello())");
        yield return new WaitForSeconds(1.0f);
        // Runs one second after Start, then sends id 0 through the same id/go pair that touches
        // use.
        abrilInIntro = true;
        anim.SetInteger("id", 0);
        anim.SetTrigger("go");
    }

    IEnumerator ShowIntro()
    {
        Debug.Log("<abril> - ShowIntro()");
        yield return new WaitForSeconds(0f);
        abrilInIntro = true;
        anim.SetInteger("id", 5);
        anim.SetTrigger("go");
    }

    public void AddAbrilLook(){
		look = gameObject.AddComponent<CharacterLook>();
		look.target = GameObject.Find("ARCamera");
		look.delay = 0.5f;
		look.velocity = 0.5f;
	}

    /// <summary>
    /// Assigns hubType and hubIntelligence right after Instantiate; HubGeneration reads them in its
    /// Start, which Unity calls later, so they arrive in time. With rotate90 set, the hub sits 0.8
    /// back on z and is tilted 75 degrees about x.
    /// </summary>
    public void CreateHub(INTELLIGENCE inte, string t){
        Debug.Log("<abril><hub> - CreateHub() " + inte + " " + t);
        GameObject hub = Instantiate(GetPrefab("Cube In All/Hub", "EX"));
        if(PleIQTrackableEventHandler.rotate90){
            SetPosition(hub, 0, -0.032f, -0.8f);
            SetParent(hub, gameObject, false);
            SetRotation(hub, 75, 0, 0);
        } else {
            SetPosition(hub, 0, -0.032f, 0);
            SetParent(hub, gameObject, false);
        }
        HubGeneration hg = hub.GetComponent<HubGeneration>();
        hg.hubType = t;
        hg.hubIntelligence = inte;
    }

    public void SetModeCAL20Pronouns(){
		modeCAL20Pronouns = true;
	}

    // Abril -> Sounds
    void AddAbrilAudioSource(){
        // Collects every AudioSource after adding one and routes the first to the
        // Experience/Character mixer group.
        AddAudioSources(gameObject, 1);
        sounds = GetComponents<AudioSource>();
        SetAudioMixer(sounds[0], "Experience", "Character");
    }
    
    void PlayAudioHelloCategory(){
        // Int bounds exclude 5, so each category's clips run from _1 to _4.
        Play("abril_hello_" + Random.Range(1, 5));
    }

    void PlayAudioThinkingCategory(){
        Play("abril_thinking_" + Random.Range(1, 5));
    }

    void PlayAudioEncourageCategory(){
        Play("abril_encourage_" + Random.Range(1, 5));
    }
}
