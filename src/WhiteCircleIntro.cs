/*
 * Plays the intro circle's show or hide animation. Once the Animator reaches "Intro State.finish",
 * shows "CanvasUI" once per request.
 */
using UnityEngine;

public class WhiteCircleIntro : Experience
{
	static int finishState = Animator.StringToHash("Intro State.finish");

	private bool request;
	void Start()
	{
		anim = GetComponent<Animator>();
		// Render queue 10000 draws the circle after all lower queues.
		transform.Find("Circle").GetComponent<Renderer>().material.renderQueue = 10000;
	}
	
	void Update()
	{ 
		if(request)
		{
			stateInfo = anim.GetCurrentAnimatorStateInfo(0);
			
			if(stateInfo.fullPathHash == finishState)
			{
				request = false;
				WelveLorInfo.ShowCanvas("CanvasUI");
			}
		}
	}
	
	public void DisplayIntro()
	{
		SetPosition(gameObject,0,0,95);
		// Fetched here as well, because Start does not run until the object is active.
		anim = GetComponent<Animator>();
		gameObject.SetActive(true);
		anim.Play("show_intro");
		request = true;
	}
	
	public void HideIntro()
	{
		SetPosition(gameObject,0,0,180);
		anim = GetComponent<Animator>();
		gameObject.SetActive(true);
		anim.Play("hide_intro");
		request = true;
	}
}
