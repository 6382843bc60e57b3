using UnityEngine;

/// <summary>
/// Skips turning when no main camera existed at Start. The bubble then keeps its last rotation.
/// </summary>
public class SightWordBubble_LookCamera : MonoBehaviour {


    GameObject CameraObj;

    Transform cameraPosition;

    // Start is called before the first frame update 
    void Start()
    {
        if(Camera.main != null)
        {
            CameraObj = Camera.main.gameObject;
        }
       
    }

    // Update is called once per frame
    void Update()
    {
        if (CameraObj != null)
        {
            cameraPosition = CameraObj.GetComponent<Transform>();
            this.transform.LookAt(cameraPosition);
        }

    }
}
