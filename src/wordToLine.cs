/*
 * Each frame, moves this object to newPosition's world position and turns it to face the main
 * camera. The camera is looked up once, in Start.
 */
using UnityEngine;
using Vuforia;

public class wordToLine : MonoBehaviour
{
    public Transform newPosition;
    private Transform currentPosition;

    private GameObject CameraObj;
    private Transform cameraPosition;

    void Start()
    {
            CameraObj = Camera.main.gameObject;

    }

    void Update()
    {
        currentPosition = gameObject.GetComponent<Transform>();

        Vector3 r = newPosition.position;

        currentPosition.position = r;

        cameraPosition = CameraObj.GetComponent<Transform>();

        transform.LookAt(cameraPosition);


    }


}
