using UnityEngine;

[ExecuteInEditMode]
public class CameraOrthographicSizes : MonoBehaviour
{
	public float[] sizes; // list of orthographic sizes that can be selected by changing the index from the inspector
	public int sizeIndex;
	public Camera cam;

	private void Start()
	{
		UpdateSize();
	}


	private void UpdateSize()
	{
		// sizeIndex must be within sizes; it is applied only in Start, also in edit mode.
		cam.orthographicSize = sizes[sizeIndex];
			
	}
}
