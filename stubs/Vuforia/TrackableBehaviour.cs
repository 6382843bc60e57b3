// Stands in for Vuforia's TrackableBehaviour and ITrackableEventHandler (classic API): a target whose tracking state is set by SetStatus.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public interface ITrackableEventHandler
    {
        void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
    }

    public class TrackableBehaviour : MonoBehaviour
    {
        public enum Status { NO_POSE, DETECTED, TRACKED, EXTENDED_TRACKED }

        private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

        /// <summary>The target's name in its data set; the scene (the start or a test) sets it.</summary>
        public string TrackableName { get; set; } = "";

        public Status CurrentStatus { get; private set; } = Status.NO_POSE;

        public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
        {
            if (!handlers.Contains(trackableEventHandler))
                handlers.Add(trackableEventHandler);
        }

        /// <summary>
        /// What the camera reports when it finds or loses this target: sets the status and tells
        /// each registered handler about the change.
        /// </summary>
        public void SetStatus(Status newStatus)
        {
            Status previousStatus = CurrentStatus;
            CurrentStatus = newStatus;
            foreach (ITrackableEventHandler handler in handlers.ToArray())
                handler.OnTrackableStateChanged(previousStatus, newStatus);
        }
    }
}
