using UnityEngine;

/// <summary>
/// Dragged option; it is correct when the last collider it touched has the same name.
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
		// Keeps the latest collider touched and never clears on exit, so releasing after leaving
		// the target still counts it.
		tr = collision.transform;
	}
}
