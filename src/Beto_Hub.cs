/*
 * Drives a tappable character model. Start caches the animator on the first child, adds a look-at
 * component and an audio source, and, when the static fromHub flag is set, waves hello and spawns
 * a hub prefab. Update reads the animator's base layer each frame and uses one-shot flags so that
 * each state's sound fires once per entry. A tap while idle starts a random animation through the
 * shared id integer and the go trigger.
 */
using System.Collections;
using UnityEngine;

public class Beto_Hub : Experience
{
	[HideInInspector] public bool onlyAnim;

	/// <summary>
	/// Static, so every instance shares it, and it must be set before this component's Start runs;
	/// Start reads it only once.
	/// </summary>
	static public bool fromHub;

	void Start()
	{
		anim = transform.GetChild(0).GetComponent<Animator>();
		soundsHandler = GetComponent<SoundsHandler>();
		AddBetoLook();
		AddBetoAudioSource();
		if(fromHub)
		{
			StartCoroutine(ShowHello());
			CreateHub(PleIQDataTrackable.hubIntelligence, PleIQDataTrackable.hubType);
		}
	}
	
	private int betoIdle = Animator.StringToHash("Beto State.beto_idle");
	private int betoWalking = Animator.StringToHash("Beto State.beto_walking");
	private int betoHandWaving = Animator.StringToHash("Beto State.beto_hand_waving");
	private int betoCongratulations = Animator.StringToHash("Beto State.beto_congratulations");
	private int betoExplanation = Animator.StringToHash("Beto State.beto_explanation");
	private int betoHelpUp = Animator.StringToHash("Beto State.beto_help_up");
	/// <summary>
	/// One latch per state: true means the state's entry action may still fire. Entering a state
	/// clears its own latch and re-arms the rest, so the action repeats only after the animator has
	/// left that state and come back.
	/// </summary>
	bool betoInIdle = true, betoInWalking = true, betoInHandWaving = true, betoInCongrats = true, 
		 betoInExplanation = true, betoInHelpUp = true;
	/// <summary>
	/// Last random animation id chosen on tap; -1 means none yet, so the first roll is always
	/// accepted.
	/// </summary>
	int lastN = -1;
	int nr;

	void Update()
	{
		if(anim != null)
		{
			stateInfo = anim.GetCurrentAnimatorStateInfo(0);
			if (stateInfo.fullPathHash == betoWalking && betoInWalking)
			{
				betoInWalking = false;
				betoInHandWaving = betoInCongrats = betoInExplanation = betoInHelpUp = betoInIdle = true;
			}
			else if (stateInfo.fullPathHash == betoHandWaving && betoInHandWaving)
			{
				PlayAudioHelloCategory();
				betoInHandWaving = false;
				betoInWalking = betoInCongrats = betoInExplanation = betoInHelpUp = betoInIdle = true;
			}
			else if (stateInfo.fullPathHash == betoCongratulations && betoInCongrats)
			{
				betoInCongrats = false;
				betoInWalking = betoInHandWaving = betoInExplanation = betoInHelpUp = betoInIdle = true;
			}
			else if (stateInfo.fullPathHash == betoExplanation && betoInExplanation)
			{
				PlayAudioThinkingCategory();
				betoInExplanation = false;
				betoInWalking = betoInHandWaving = betoInCongrats = betoInHelpUp = betoInIdle = true;
			}
			else if (stateInfo.fullPathHash == betoHelpUp && betoInHelpUp)
			{
				PlayAudioEncourageCategory();
				betoInHelpUp = false;
				betoInWalking = betoInHandWaving = betoInCongrats = betoInExplanation = betoInIdle = true;
			}
			else if (stateInfo.fullPathHash == betoIdle && betoInIdle)
			{
				betoInIdle = false;
				betoInHelpUp = betoInWalking = betoInHandWaving = betoInCongrats = betoInExplanation = true;
			}
		}
	}

	public bool addBetoLook = true;
	CharacterLook look;
	void OnMouseDown()
	{
		// Uses the state read by the latest Update, so taps during any other animation are
		// ignored.
		if (stateInfo.fullPathHash == betoIdle)
		{
			betoInIdle = false;
			// Rerolls until the id differs from the previous one; Random.Range with ints excludes
			// the upper bound, giving 0, 1 or 2. Example: with a last id of 1, a roll of 1 loops
			// again until 0 or 2 comes up.
			do
			{
				nr = Random.Range(0, 3);
			} while (lastN == nr);
			anim.SetInteger("id", nr);
			anim.SetTrigger("go");
			lastN = nr;
		}
	}

	public IEnumerator ShowHello()
	{
		Debug.Log("<max> - ShowHello())");
		// Waits one second before triggering animation id 0.
		yield return new WaitForSeconds(1);
		betoInHandWaving = true;
		anim.SetInteger("id", 0);
		anim.SetTrigger("go");
	}

	public IEnumerator ShowHelpUp()
	{
		Debug.Log("<max> - ShowHelpUp()");
		yield return new WaitForSeconds(0);
		betoInHandWaving = true;
		anim.SetInteger("id", 1);
		anim.SetTrigger("go");
	}

	public void AddBetoLook()
    {
        if (addBetoLook)
        {
			look = gameObject.AddComponent<CharacterLook>();  
			look.target = GameObject.Find("ARCamera");
			look.delay = 0.5f;
			look.velocity = 0.5f;
        }
    }
	
    public void CreateHub(INTELLIGENCE inte, string t)
    {
        Debug.Log("<abril><hub> - CreateHub() " + inte + " " + t);
        GameObject gH = Instantiate(GetPrefab("Cube In All/Hub", "EX")) as GameObject;
        // With the rotated layout the hub is pushed back 0.8 on z and tilted 75 degrees on x;
        // otherwise only the small downward offset applies.
        if (PleIQTrackableEventHandler.rotate90)
        {
            SetPosition(gH, 0f, -0.032f, -0.8f);
            SetParent(gH, gameObject, false);
            SetRotation(gH, 75f, 0f, 0f);
        }
        else
        {
            SetPosition(gH, 0f, -0.032f, 0f);
            SetParent(gH, gameObject, false);
        }

        // The spawned prefab's HubGeneration receives the type and intelligence passed in.
        var hub = gH.GetComponent<HubGeneration>();
        hub.hubType = t;
        hub.hubIntelligence = inte;
	}

	void AddBetoAudioSource()
    {
		AddAudioSources(gameObject, 1);
        // Collects every AudioSource on the object; only the first is routed to the character
        // mixer group.
        sounds = GetComponents<AudioSource>();
        SetAudioMixer(sounds[0], "Experience", "Character");
    }

	#region Audio
	void PlayAudioHelloCategory()
    {
		if(onlyAnim) return;
		// Random.Range(1,5) picks clip suffix 1 to 4; the encourage set below uses 1 to 3.
		Play("beto_hello_" + Random.Range(1,5));
	}
	
	void PlayAudioThinkingCategory()
    {
		if(onlyAnim) return;
		Play("beto_thinking_" + Random.Range(1,5));
	}
	
	void PlayAudioEncourageCategory()
    {
		if(onlyAnim) return;
		Play("beto_encourage_" + Random.Range(1,4));
	}
	#endregion
}
