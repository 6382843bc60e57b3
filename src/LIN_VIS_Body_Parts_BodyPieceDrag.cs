/*
 * A draggable word tile: while its UniversalDragNDrop is dragging, a 2D ray along +Z each physics
 * step records the collider under it, and once dragging stops the last hit decides the drop. A hit
 * whose name equals id gets Done with the label, is reported to OnDropCorrect and hides the tile;
 * any other hit goes to OnDropWrong. Set fills the label from id.
 */
using UnityEngine.UI;
using UnityEngine;

public class LIN_VIS_Body_Parts_BodyPieceDrag : MonoBehaviour {

	public LayerMask layerMask;

	public string id;

	public Text uiText;

	UniversalDragNDrop u;
	Transform hitTransform;
	Image white;

	void Awake()
	{
		u = GetComponent<UniversalDragNDrop>();
		white = GetComponent<Image>();
	}

	void FixedUpdate()
	{
		if (u.dragging)
		{
			RaycastHit2D hit = Physics2D.Raycast(transform.position, Vector3.forward, Mathf.Infinity, layerMask);
			if (hit)
			{
				hitTransform = hit.transform;
			}
			else
			{
				Debug.DrawRay(transform.position, Vector3.forward * 1000, Color.white);
				Debug.Log("Did not Hit");
			}
		}
		else
		{
			// A miss during dragging keeps the earlier hit; releasing with no hit reports nothing,
			// and hitTransform is cleared after each release so a drop is judged once.
			if (hitTransform != null)
			{
				if (hitTransform.name == id)
				{
					u.enabled = false;
					hitTransform.SendMessage("Done", uiText.text);
					Challenge_LIN_VIS_Body_Parts_1.instance.OnDropCorrect(id);
					this.gameObject.SetActive(false);
				}else{
					Challenge_LIN_VIS_Body_Parts_1.instance.OnDropWrong(id);
				}
			}

			hitTransform = null;
		}
	}

	public void Set(string _id, float size)
	{
		id = _id;
		uiText.text = DataController.instance.GetTextSightWord(id);
		// Font is block size over 5.5: 200 gives 36.
		uiText.fontSize = Mathf.RoundToInt(size / 5.5f);

		white.color = Challenge_LIN_VIS_Body_Parts_1.instance.colorDefault;
	}

    public void OnTouch()
    {
        Challenge_LIN_VIS_Body_Parts_1.instance.PlayBodyPartAudio(id);
    }
}
