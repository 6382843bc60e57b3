/*
 * Shows the device camera live on the scene object named Plane by making a WebCamTexture its
 * material's main texture and starting it.
 */
using UnityEngine;

public class CameraDeviceController : MonoBehaviour
{

    public WebCamTexture mCamera;
    public GameObject plane;

    void Start()
    {
        Debug.Log("Script has been started");
        plane = GameObject.Find("Plane");
        mCamera = new WebCamTexture();
        plane.GetComponent<Renderer>().material.mainTexture = mCamera;
        mCamera.Play();
    }

    void Update()
    {

    }
}
