/*
 * Reacts to the marker's tracking state: Start registers it with the sibling TrackableBehaviour,
 * and each state change then shows or hides the drawing target and reports found or lost through
 * onDetected.
 */
using UnityEngine;
using Vuforia;
using System;

public class ARColoringMarkerBehaviour : MonoBehaviour, ITrackableEventHandler
{
    public DrawingTarget drawingTarget;
    public Action<bool> onDetected;
    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        // Detected, tracked and extended-tracked all count as found, and every other status hides
        // the object.
        if (newStatus == TrackableBehaviour.Status.DETECTED ||
            newStatus == TrackableBehaviour.Status.TRACKED ||
            newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
        {
            onDetected?.Invoke(true);
            drawingTarget.EnableObject();
        }
        else
        {
            drawingTarget.DisableObject();
            onDetected?.Invoke(false);
        }
    }

    void Start()
    {
        GetComponent<TrackableBehaviour>().RegisterTrackableEventHandler(this);
    }
}
