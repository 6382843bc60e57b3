/*
 * Drag option that plays its sound on press and, on release over a collider, reports a correct or
 * wrong drop by comparing names, removing itself when correct. Only the latest collider entered is
 * kept.
 */
using UnityEngine;

public class AHAOpt : MonoBehaviour
{
	Transform col;
	public void OnDown()
	{
		Challenge_LIN_VIS_Correct_Use_AHA.instance.PlaySound(transform.name);
	}

	public void OnUp()
	{
		if (col != null)
		{
			if (col.name == transform.name)
			{
				Challenge_LIN_VIS_Correct_Use_AHA.instance.OnDropCorrect(transform.name);
				Destroy(gameObject);
			}
			else
			{
				Challenge_LIN_VIS_Correct_Use_AHA.instance.OnDropWrong(transform.name);
			}
			col = null;
		}
	}

	void OnTriggerEnter2D(Collider2D collision)
	{
		col = collision.transform;
	}

	void OnTriggerExit2D(Collider2D collision)
	{
		if (col == collision.transform)
		{
			col = null;
		}
	}
}
