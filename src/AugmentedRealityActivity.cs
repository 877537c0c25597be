using UnityEngine;
using Vuforia;

/// <summary>Manager activity <c>AugmentedRealityActivity</c> of the augmented reality</summary>
/// <remarks>On a device with a camera it switches between the visor's camera ("noAR") and Vuforia's camera with the body on a marker ("AR")</remarks>
public class AugmentedRealityActivity : Activity
{
    #region Variables
    protected static Activity _instance;

    /// <summary>The visor camera plays while the device camera is off, and stops while the device camera tracks</summary>
    public static class CameraState
    {
        public const VuforiaCamState play = VuforiaCamState.NONE;
        public const VuforiaCamState stop = VuforiaCamState.MARKERLESS;
    }

    public static VuforiaCamState camState = VuforiaCamState.NONE;

    public const string MODE_AR = "AR";
    public const string MODE_NO_AR = "noAR";

    // Vuforia camera
    private GameObject arCamera;
    private VuforiaBehaviour vuforia;
    #endregion

    public static AugmentedRealityActivity instance
    {
        get
        {
            return (AugmentedRealityActivity)getInstanceFromParent("AugmentedRealityActivity", ref _instance);
        }
    }

    /// <summary>Whether the augmented reality mode is on</summary>
    public static bool IsAR
    {
        get { return Platform.AR() && camState == CameraState.stop; }
    }

    #region Control methods
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        ActivityManager.getInstance().addActivityToExceptionList(this);
        arCamera = GameObject.Find("ARCamera");
        vuforia = arCamera.GetComponent<VuforiaBehaviour>();

        setState = State.OPENED;
        return true;
    }

    /// <summary>"AR" (device camera, body on a marker) or "noAR" (visor camera)</summary>
    public void toggleMode(string mode)
    {
        if (!Platform.AR())
            return;

        bool ar = mode == MODE_AR;
        if (!ar) // the user's target is built only in augmented reality
            ClickPlayActivity.instance.finish();

        arCamera.SetActive(ar);
        vuforia.enabled = ar;
        MainActivity.getInstance().mainCamera.gameObject.SetActive(!ar);
        camState = ar ? CameraState.stop : CameraState.play;

        // The body shows on a marker only while the marker is tracked (in the visor mode, always)
        GameObject.Find("marker2").GetComponent<MyTrackableEventHandler>().refreshChild();
        if (ClickPlayActivity.instance.isMarkerDefined)
            GameObject.Find(MyUserDefinedTargetEventHandler.TARGET_NAME).GetComponent<MyTrackableEventHandler>().refreshChild();
    }
    #endregion
}
