using UnityEngine;

/// <summary>
/// Each frame the dot is turned to face opposite the camera's forward, so it stays parallel to the
/// view plane.
/// </summary>
public class SightWordDot_LookCamera : MonoBehaviour
{

    GameObject CameraObj;

    Transform cameraPosition;

    // Start is called before the first frame update
    void Start()
    {
        CameraObj = Camera.main.gameObject;

    }

    // Update is called once per frame
    void Update()
    {
        cameraPosition = CameraObj.GetComponent<Transform>();
        this.transform.LookAt(cameraPosition);
        //Ponemos el eje forward del Dot al contrario del forward de la camara.
        this.gameObject.transform.forward = -cameraPosition.forward;

    }
}
