/*
 * Moves the object to one entry of positions, picked by the CAMERA_POSITION value, when the
 * component starts (in edit mode too), and puts it back at the first entry when it is disabled.
 */
using UnityEngine;

[ExecuteInEditMode]
public class CameraPositions : MonoBehaviour {

	public enum CAMERA_POSITION {CAMERA_POSITION_1,CAMERA_POSITION_2,CAMERA_POSITION_3,CAMERA_POSITION_4,
		CAMERA_POSITION_5,CAMERA_POSITION_6,CAMERA_POSITION_7,CAMERA_POSITION_8,CAMERA_POSITION_9,CAMERA_POSITION_10
	}
	public Vector3[] positions = new Vector3[5]; // list of camera positions that can be activated simply by changing the enum value from the inspector

	public CAMERA_POSITION cameraPosition;
	Transform t;

	void Start()
	{
		// t is cached only in Start, so OnDisable skips the reset if Start never ran.
		t = transform;
		UpdatePosition();
	}


	private void UpdatePosition()
	{
		// Each enum value maps to the array index one below its number, so CAMERA_POSITION_3 uses
		// positions[2].
		switch(cameraPosition){
			case CAMERA_POSITION.CAMERA_POSITION_1:
				t.position = positions [0];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_2:
				t.position = positions [1];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_3:
				t.position = positions [2];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_4:
				t.position = positions [3];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_5:
				t.position = positions [4];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_6:
				t.position = positions [5];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_7:
				t.position = positions [6];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_8:
				t.position = positions [7];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_9:
				t.position = positions [8];
				break;
			case CAMERA_POSITION.CAMERA_POSITION_10:
				t.position = positions [9];
				break;
			}
			
	}

	private void OnDisable()
	{
		// Put the camera back to its original position
		if(t != null) t.position = positions[0];
	}
}
