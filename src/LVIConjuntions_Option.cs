using UnityEngine;

/// <summary>
/// Dragged option; it is correct when the collider it is over has the same name.
/// </summary>
public class LVIConjuntions_Option : MonoBehaviour
{
	public Transform tr;
	
	public void OnClick()
	{
		Challenge_LIN_VIS_Identify_Conjunctions.instance.PlaySound(transform.name);
	}

	public void OnUp()
	{
		if (tr != null)
		{
			if (tr.name == transform.name)
			{
				Challenge_LIN_VIS_Identify_Conjunctions.instance.OnDropCorrect(transform.name);
				Destroy(gameObject);
			}
			else
			{
				Challenge_LIN_VIS_Identify_Conjunctions.instance.OnDropWrong(transform.name);
			}

			// Cleared so a later release away from the sentence isn't judged again.
			tr = null;
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		// Keeps the latest collider touched until the option leaves it.
		tr = collision.transform;
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if (tr == collision.transform)
			tr = null;
	}
}
