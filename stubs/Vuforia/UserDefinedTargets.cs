// Stand-in for Vuforia's user-defined targets: no camera frame is read here. Scanning reports a good frame,
// and building a target hands its handlers a new trackable source, as Vuforia does once a photo is taken.
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia
{
    public class TrackableSource { }

    public class ImageTargetBuilder
    {
        public enum FrameQuality { FRAME_QUALITY_NONE, FRAME_QUALITY_LOW, FRAME_QUALITY_MEDIUM, FRAME_QUALITY_HIGH }
    }

    public interface IUserDefinedTargetEventHandler
    {
        void OnInitialized();
        void OnFrameQualityChanged(ImageTargetBuilder.FrameQuality frameQuality);
        void OnNewTrackableSource(TrackableSource trackableSource);
    }

    public class UserDefinedTargetBuildingBehaviour : MonoBehaviour
    {
        readonly List<IUserDefinedTargetEventHandler> handlers = new List<IUserDefinedTargetEventHandler>();

        public void RegisterEventHandler(IUserDefinedTargetEventHandler handler)
        {
            if (handlers.Contains(handler)) return;
            handlers.Add(handler);
            handler.OnInitialized();
        }
        public void StartScanning()
        {
            foreach (IUserDefinedTargetEventHandler h in handlers.ToArray()) h.OnFrameQualityChanged(ImageTargetBuilder.FrameQuality.FRAME_QUALITY_HIGH);
        }
        public void StopScanning() { }
        public void BuildNewTarget(string targetName, float sceenSizeWidth)
        {
            foreach (IUserDefinedTargetEventHandler h in handlers.ToArray()) h.OnNewTrackableSource(new TrackableSource());
        }
    }
}
