// Stand-in for Vuforia (augmented reality): no camera image is read here. A trackable's status is set from
// outside (the player's `marker NAME found|lost`), and its registered handlers are told, as Vuforia does.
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
        public enum Status { NOT_FOUND = -1, UNKNOWN, UNDEFINED, DETECTED, TRACKED, EXTENDED_TRACKED }
        readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();
        Status status = Status.NOT_FOUND;

        public Status CurrentStatus { get { return status; } }

        public void RegisterTrackableEventHandler(ITrackableEventHandler handler) { if (!handlers.Contains(handler)) handlers.Add(handler); }

        /// <summary>The device camera finds (TRACKED) or loses (NOT_FOUND) the target (stand-in only).</summary>
        public void SetStatus(Status newStatus)
        {
            Status previous = status;
            status = newStatus;
            if (!enabled) return;
            foreach (ITrackableEventHandler h in handlers.ToArray()) h.OnTrackableStateChanged(previous, newStatus);
        }
    }

    public class ImageTargetBehaviour : TrackableBehaviour { }

    public class VuforiaBehaviour : MonoBehaviour { }
}
