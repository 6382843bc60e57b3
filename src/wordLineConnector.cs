/*
 * Every frame, stretches this object's LineRenderer between the world positions of StartPoint and
 * EndPoint, fetching the renderer again each frame.
 */
using UnityEngine;
using Vuforia;

public class wordLineConnector : MonoBehaviour
{
    public Transform StartPoint;
    public Transform EndPoint;

    LineRenderer lineRendererObject;

    void Start()
    {
        
    }

    void Update()
    {

        lineRendererObject = GetComponent<LineRenderer>();

        Vector3 s = StartPoint.position;
        Vector3 e = EndPoint.position;

        lineRendererObject.SetPosition(0, s);
        lineRendererObject.SetPosition(1, e);

    }
}
