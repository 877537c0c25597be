using UnityEngine;
using Vuforia;

/// <summary>Manager activity <c>AugmentedRealityActivity</c> of the augmented reality</summary>
/// <remarks>On a device with a camera (<see cref="Platform.AR"/>) it switches between the visor
/// mode ("noAR": the visor's own camera, the device camera off) and the augmented reality mode
/// ("AR": Vuforia's camera, the body on a marker). It lives all the time (it is in the exception
/// list of the <see cref="ActivityManager"/>).</remarks>
public class AugmentedRealityActivity : Activity
{
    #region Variables
    protected static Activity _instance;

    /// <summary>
    /// The states of the visor's own camera (noAR), told as the device camera's states: the visor
    /// camera plays while the device camera is off, and stops while the device camera tracks
    /// </summary>
    public static class CameraState
    {
        /// <summary>The visor camera runs: the device camera is off</summary>
        public const VuforiaCamState play = VuforiaCamState.NONE;
        /// <summary>The visor camera is stopped: the device camera tracks the markers</summary>
        public const VuforiaCamState stop = VuforiaCamState.MARKERLESS;
    }

    /// <summary>
    /// Current state of the device camera
    /// </summary>
    public static VuforiaCamState camState = VuforiaCamState.NONE;

    /// <summary>
    /// Name of the mode with the device camera
    /// </summary>
    public const string MODE_AR = "AR";

    /// <summary>
    /// Name of the mode with the visor's camera
    /// </summary>
    public const string MODE_NO_AR = "noAR";

    // Vuforia camera
    private GameObject arCamera;
    private VuforiaBehaviour vuforia;
    #endregion

    /// <summary>
    /// Gets the AugmentedRealityActivity singleton instance
    /// </summary>
    public static AugmentedRealityActivity instance
    {
        get
        {
            return (AugmentedRealityActivity)getInstanceFromParent("AugmentedRealityActivity", ref _instance);
        }
    }

    /// <summary>
    /// Whether the augmented reality mode is on
    /// </summary>
    public static bool IsAR
    {
        get { return Platform.AR() && camState == CameraState.stop; }
    }

    #region Control methods
    /// <summary>
    /// Method to initialize activity: finds Vuforia's camera
    /// </summary>
    /// <returns>boolean</returns>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        ActivityManager.getInstance().addActivityToExceptionList(this);
        findCamera();

        setState = State.OPENED;
        return true;
    }

    /// <summary>
    /// Method to finish activity: back to the visor mode
    /// </summary>
    /// <returns>boolean</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        toggleMode(MODE_NO_AR);

        setState = State.CLOSED;
        return true;
    }

    /// <summary>
    /// Switches between the augmented reality mode and the visor mode
    /// </summary>
    /// <param name="mode">"AR" (device camera, body on a marker) or "noAR" (visor camera)</param>
    public void toggleMode(string mode)
    {
        if (!Platform.AR())
            return;

        findCamera();
        Camera visorCamera = MainActivity.getInstance().mainCamera;

        if (mode == MODE_AR)
        {
            arCamera.SetActive(true);
            vuforia.enabled = true;
            if (visorCamera != null)
                visorCamera.gameObject.SetActive(false);

            camState = CameraState.stop;
        }
        else
        {
            // The user's target is built only in augmented reality
            ClickPlayActivity.instance.finish();

            vuforia.enabled = false;
            arCamera.SetActive(false);
            if (visorCamera != null)
                visorCamera.gameObject.SetActive(true);

            camState = CameraState.play;
        }

        refreshMarkers();
    }
    #endregion

    #region Helper methods
    private void findCamera()
    {
        if (arCamera == null)
        {
            arCamera = GameObject.Find("ARCamera");
            vuforia = arCamera.GetComponent<VuforiaBehaviour>();
        }
    }

    // The body shows on a marker only while the marker is tracked (in the visor mode, always)
    private void refreshMarkers()
    {
        refreshMarker("marker2");
        if (ClickPlayActivity.instance.isMarkerDefined)
            refreshMarker(MyUserDefinedTargetEventHandler.TARGET_NAME);
    }

    private void refreshMarker(string name)
    {
        GameObject marker = GameObject.Find(name);
        if (marker != null)
            marker.GetComponent<MyTrackableEventHandler>().refreshChild();
    }
    #endregion
}
