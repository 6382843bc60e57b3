/*
 * Draggable syllable card that keeps the last collider it overlaps. On drop it fills that slot and
 * reports a correct answer when the slot's name equals its id; otherwise it reports a wrong one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Completed_Words_Drag : MonoBehaviour
{
	public string id;
	public Text[] texts;

	public BoxCollider2D boxCollider2;
	private Transform col;

	Challenge_LIN_VIS_Completed_Words_Bl_1 mainScript;

	private void Awake()
	{
		mainScript = Challenge_LIN_VIS_Completed_Words_Bl_1.instance;
	}

	public void Set(string word, string wordi18, float blockSize, Vector2 cellSize)
	{
		id = word;
		foreach (Text text in texts)
		{
			text.text = wordi18;
			// The font size is blockSize / 3.5 rounded, so a blockSize of 200 gives 57.
			text.fontSize = Mathf.RoundToInt(blockSize / 3.5f);
		}

		this.boxCollider2.size = new Vector2(cellSize.x * .6f, cellSize.y * 1.2f);
	}

	public void OnDrag()
	{
		transform.SetAsLastSibling();
		mainScript.PlayWord(id);
		// Clearing here means only a slot entered during this drag counts at drop.
		col = null;
	}

	public void OnDrop()
	{
		if (col == null)
		{
			return;
		}

		if (id == col.name)
		{
			col.gameObject.GetComponent<Order_Words_Slot>().Complete(texts[0].text);
			mainScript.OnTouchCorrectCard();
			Destroy(gameObject);
		}
		else
		{
			mainScript.OnTouchIncorrectCard();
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
