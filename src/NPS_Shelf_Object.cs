/*
 * Tile showing a sprite and caption for an id; clicking plays its sound, and Validate, while a 2D
 * trigger overlaps it, passes id and sprite to the challenge and hides the tile.
 */
using UnityEngine;
using UnityEngine.UI;

public class NPS_Shelf_Object : MonoBehaviour
{
	public Image uiImage;

	public Text uiText;

	private string id;

	private Transform obj;

	public void OnClick()
	{
		Challenge_LIN_VIS_Nouns_Plural_Singular.instance.PlaySound(id);
	}

	public void Set(Sprite img, string id, float blockSize)
	{
		this.id = id;
		uiImage.sprite = img;
        uiText.text = DataController.instance.GetTextNameCharacter(id.Replace("_s", ""));
		// Font scales with block size; for example, 80 gives 10.
		uiText.fontSize = Mathf.RoundToInt(blockSize / 8);
    }

	public void Validate()
	{
		if (obj != null)
		{
			Challenge_LIN_VIS_Nouns_Plural_Singular.instance.PutObject01(id, uiImage.sprite);
			gameObject.SetActive(false);
			obj = null;
        }
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
		obj = collision.transform;
    }

	private void OnTriggerExit2D(Collider2D collision)
	{
		// Only the latest entered collider is cleared, so leaving an earlier one keeps obj set.
		if (obj == collision.transform)
		{
			obj = null;
		}
	}
}
