/*
 * Grades a placed object: Evaluate colors this base green or red, plays the matching sound and
 * calls bases.Ready(). SetEmpty restores white using the renderer cached by Evaluate, so Evaluate
 * must have run first.
 */
using UnityEngine;

public class Cover_LNN2_Point_Base : MonoBehaviour
{

	public GameObject point;
	[HideInInspector] public bool ready = false;
	public int optionCorrect;
	public bool empty = true;
	public Cover_LNN2_Bases bases;
	Renderer r;

	public void Evaluate(int res)
	{
		r = this.gameObject.GetComponent<Renderer>();
		if (optionCorrect == res)
		{
			ready = true;
			r.material = bases.green;
			bases.PlayCorrect();
		}
		else
		{
			ready = false;
			r.material = bases.red;
			bases.PlayWrong();
		}

		bases.Ready();
	}

	public void SetFilled()
	{
		empty = false;
	}

	public void SetEmpty()
	{
		ready = false;
		empty = true;
		r.material = bases.white;
	}


}
