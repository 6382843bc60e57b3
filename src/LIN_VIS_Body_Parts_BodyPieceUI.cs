/*
 * A UI slot beside the body: Set sizes its 2D collider to the grid cell and clears its label, and
 * Done, sent by a matching drag tile, writes the word, switches to completed colours and moves the
 * object to layer 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class LIN_VIS_Body_Parts_BodyPieceUI : MonoBehaviour {

	public Text uiText;
	public Image white;
	Image piece;

	void Awake()
	{
		piece = GetComponent<Image>();
	}

	public void Set(Vector2 size)
	{
		GetComponent<BoxCollider2D>().size = size;
		// Font from cell height: 66.7 gives 37.
		uiText.fontSize = Mathf.RoundToInt(size.y / 1.8f);
		uiText.text = "";
		piece.color = Challenge_LIN_VIS_Body_Parts_1.instance.colorDefault;
	}

	public void Done(string word)
	{
		uiText.text = word;
		uiText.color = Color.white;
		piece.color = Challenge_LIN_VIS_Body_Parts_1.instance.colorCompleted;
		white.color = Challenge_LIN_VIS_Body_Parts_1.instance.colorCompleted;
		// Later drag rays hit it only if their layerMask includes layer 0.
		gameObject.layer = 0;
	}
}
