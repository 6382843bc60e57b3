/*
 * Home character that plays a companion-out line in the app language when its Animator reaches
 * that state after a tap. Start uses the Animator on this object or, failing that, the one on
 * child 0, and looks up the HOME relationship node. A tap in idle fires go and re-arms
 * homeCompanioOut, so the line plays once per tap.
 */
using UnityEngine;
using Vuforia;
using RalraRa;

public class Home : Experience
{
	private int homeIdle 							= Animator.StringToHash ("Home State.home_idle");
	private int homeCompanionOut 			= Animator.StringToHash ("Home State.home_companion_out");
	private bool homeCompanioOut 		    = true;

    /// <summary>
    /// Recolours only the walls renderer under Body_2, so that path must exist.
    /// </summary>
    public override void SetColor(Color color)
    {
		this.transform.Find("Body_2/walls").gameObject.GetComponent<Renderer>().material.color = color;
	}

	void Start ()
	{
		anim 			= gameObject.GetComponent<Animator> ();
		if (anim == null)
			anim 		= this.gameObject.transform.transform.GetChild (0).gameObject.GetComponent<Animator> ();
		soundsHandler 	= gameObject.GetComponent<SoundsHandler> ();

		SetAudioHome ();
        nodeExp = RalraRa.Relationship.GetNodeBySlug("HOME");
	}


	void Update ()
	{
		if (anim != null) 
		{
			stateInfo = anim.GetCurrentAnimatorStateInfo (0);

			if (stateInfo.fullPathHash == homeCompanionOut && homeCompanioOut) 
			{
				homeCompanioOut 	    = false;

				// Only EN and ES are matched; every other language falls back to the _pt clip.
				if (WelveLorInfo.instance.LANGUAGE_APP == "EN")
					sounds [0].clip = soundsHandler.GetSound ("home_companion_out_en");
				else if (WelveLorInfo.instance.LANGUAGE_APP == "ES")
					sounds [0].clip = soundsHandler.GetSound ("home_companion_out_es");
				else
					sounds [0].clip = soundsHandler.GetSound ("home_companion_out_pt");
				
				sounds[0].Play ();
			}
		}
	}

	private void OnMouseDown ()
	{
		if (stateInfo.fullPathHash == homeIdle) 
		{
			anim.SetTrigger ("go");
			homeCompanioOut = true;
		}
	}

	private void SetAudioHome()
	{
		AddAudioSources(gameObject, 1);
		sounds = GetComponents<AudioSource>();
		SetAudioMixer(sounds[0], "Experience", "Character");
	}
		
}
