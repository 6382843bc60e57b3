/*
 * Draggable lowercase word for an id; clicking plays its sound, and Validate, over a slot with
 * empty first-child Text, fills that Text, notifies the challenge and removes itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPS_Word_Drag : MonoBehaviour
{
	private Transform obj;

	public Text uitext;

	private string id;

	public void Set(string id)
	{
		this.id = id;
		uitext.text = DataController.instance.GetTextNameCharacter(id).ToLower();
	}

	public void OnClick()
	{
		Challenge_LIN_VIS_Nouns_Plural_Singular.instance.PlaySound(id);
	}

	public void Validate()
	{
		if (obj != null)
		{
			Text uitextt = obj.transform.GetChild(0).GetComponent<Text>();
			// A slot that already holds text is left as is, and the word stays.
			if (string.IsNullOrEmpty(uitextt.text))
			{
				Challenge_LIN_VIS_Nouns_Plural_Singular.instance.DroppedInPhrase(id);
				uitextt.text = DataController.instance.GetTextNameCharacter(id).ToLower();
				uitextt.name = id;
				// Shrinks to zero so it vanishes at once, then is destroyed half a second later.
				transform.localScale = Vector2.zero;
				Destroy(gameObject, 0.5f);
			}
			obj = null;
		}
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		obj = collision.transform;
	}

	private void OnTriggerExit2D(Collider2D collision)
	{
		if (obj == collision.transform)
		{
			obj = null;
		}
	}
}
