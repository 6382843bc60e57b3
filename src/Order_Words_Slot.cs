/*
 * Blank sentence slot that a matching word tile is dropped onto. Set names the GameObject after
 * the word id, which the tile compares on drop, and Complete fills in the tile's text and locks
 * the slot.
 */
using UnityEngine;
using UnityEngine.UI;

public class Order_Words_Slot : MonoBehaviour {

    public string id;
    public Text text;
    public BoxCollider2D boxCollider2;
    public Image bgImage;
    public Color32 completedColor;
    private bool useBlueColorComplete = false;

    public void Set(string word, float blockSize, Vector2 cellSize, bool showText = false, bool useBlueColor = false) {
        id = word;
        if (!showText) {
            text.text = "";
        } else {
            text.text = word;
        }
        text.fontSize = Mathf.RoundToInt(blockSize / 4.0f);
        gameObject.SetActive(true);
		transform.name = id;
        boxCollider2.size = new Vector2(cellSize.x * 0.6f, cellSize.y * 1.2f);
        useBlueColorComplete = useBlueColor;
    }

	public void Complete(string t) {
		text.text = t;
		// Disabling the collider stops new trigger contacts, so no later tile can be dropped onto
		// a filled slot.
		boxCollider2.enabled = false;
		if (useBlueColorComplete)
		{
			text.color = new Color32(104, 141, 242, 255);
			bgImage.color = new Color32(245, 245, 245, 255);
		}
		else
		{
			bgImage.color = completedColor;
		}
	}
}
