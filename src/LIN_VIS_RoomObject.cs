using UnityEngine;

/// <summary>
/// Drag of one object of the room (the wrapper named by the object's id): touching it says its name,
/// it follows the pointer at its depth, and dropped on the challenge's drop box it is checked as the
/// answer. Anywhere else, or when wrong, it goes back to where it was picked up.
/// </summary>
public class LIN_VIS_RoomObject : MonoBehaviour
{
	private Vector3 startPosition;
	private float depth;

	void Awake()
	{
		// The wrapper itself takes the touches: a box around its model.
		Bounds bounds = MathUtils.ComputeBounds(gameObject);
		Vector3 scale = transform.lossyScale;
		BoxCollider box = gameObject.AddComponent<BoxCollider>();
		box.center = transform.InverseTransformPoint(bounds.center);
		box.size = new Vector3(bounds.size.x / scale.x, bounds.size.y / scale.y, bounds.size.z / scale.z);
	}

	void OnMouseDown()
	{
		startPosition = transform.position;
		depth = Camera.main.WorldToScreenPoint(transform.position).z;
		Challenge_LIN_VIS_Position_Objects_1.instance.PlayAudio("obj_" + name);
	}

	void OnMouseDrag()
	{
		Vector3 mousePos = Input.mousePosition;
		transform.position = Camera.main.ScreenToWorldPoint(new Vector3(mousePos.x, mousePos.y, depth));
	}

	void OnMouseUp()
	{
		Challenge_LIN_VIS_Position_Objects_1 challenge = Challenge_LIN_VIS_Position_Objects_1.instance;
		foreach (RaycastHit hit in Physics.RaycastAll(Camera.main.ScreenPointToRay(Input.mousePosition)))
		{
			if (hit.transform == challenge.dropBox)
			{
				if (challenge.CheckAnswer(name))
				{
					challenge.OnDropCorrect(name, transform, challenge.dropBox);
					return;
				}
				challenge.OnDropWrong(name);
				break;
			}
		}
		transform.position = startPosition;
	}
}
