using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>Component <c>MyUserDefinedTargetEventHandler</c> of the user-defined target builder</summary>
/// <remarks>It lives on "UserDefinedTargetBuilder" with Vuforia's
/// <c>UserDefinedTargetBuildingBehaviour</c>. While scanning, Vuforia tells it the quality of the
/// camera frame; when the user asks (<see cref="BuildNewTarget"/>) Vuforia builds a target from the
/// frame and hands it in (<see cref="OnNewTrackableSource"/>): the template target of the scene
/// ("/UDT/UserDefinedTargetTemplate") becomes the user's marker, "marker1" (unless the scene holds
/// one), and the observers are
/// notified (<see cref="ClickPlayActivity"/>, and <see cref="MainActivity"/> on tablets).</remarks>
public class MyUserDefinedTargetEventHandler : MonoBehaviour, IUserDefinedTargetEventHandler, Observable
{
    #region Variables
    /// <summary>
    /// Name of the marker that the user defines
    /// </summary>
    public const string TARGET_NAME = "marker1";

    /// <summary>
    /// Path of the template of the user-defined targets in the scene
    /// </summary>
    public const string TEMPLATE_PATH = "/UDT/UserDefinedTargetTemplate";

    // Width of the target in the scene units
    private const float TARGET_WIDTH = 1f;

    private UserDefinedTargetBuildingBehaviour mTargetBuildingBehaviour;
    private ImageTargetBuilder.FrameQuality mFrameQuality = ImageTargetBuilder.FrameQuality.FRAME_QUALITY_NONE;
    private GameObject marker;
    private bool targetBuilt;

    private List<Observer> observers = new List<Observer>();
    #endregion

    #region Properties
    /// <summary>
    /// Whether the user's target was built
    /// </summary>
    public bool IsTargetBuilt
    {
        get { return targetBuilt; }
    }

    /// <summary>
    /// Quality of the camera frame for a new target
    /// </summary>
    public ImageTargetBuilder.FrameQuality FrameQuality
    {
        get { return mFrameQuality; }
    }
    #endregion

    #region Unity methods
    void Start()
    {
        register();
    }
    #endregion

    #region Observable methods
    /// <summary>
    /// Attaches an observer that is notified when the user's target is built
    /// </summary>
    /// <param name="observer">the observer</param>
    public void attach(Observer observer)
    {
        if (observer == null || observers.Contains(observer))
            return;

        observers.Add(observer);
        observer.setObservable(this);
    }

    /// <summary>
    /// Attaches an observer (see <see cref="attach"/>)
    /// </summary>
    /// <param name="observer">the observer</param>
    public void Attach(Observer observer)
    {
        attach(observer);
    }

    private void notifyObservers()
    {
        foreach (Observer observer in observers.ToArray())
            observer.update(marker);
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Starts reading the camera frames for a new target
    /// </summary>
    public void StartScanning()
    {
        register();
        if (mTargetBuildingBehaviour != null)
            mTargetBuildingBehaviour.StartScanning();
    }

    /// <summary>
    /// Stops reading the camera frames
    /// </summary>
    public void StopScanning()
    {
        if (mTargetBuildingBehaviour != null)
            mTargetBuildingBehaviour.StopScanning();
    }

    /// <summary>
    /// Asks Vuforia to build the user's target from the current camera frame
    /// </summary>
    public void BuildNewTarget()
    {
        register();
        if (mTargetBuildingBehaviour != null)
            mTargetBuildingBehaviour.BuildNewTarget(TARGET_NAME, TARGET_WIDTH);
    }
    #endregion

    #region IUserDefinedTargetEventHandler methods
    /// <summary>
    /// Called by Vuforia when the target builder is ready
    /// </summary>
    public void OnInitialized()
    {
    }

    /// <summary>
    /// Called by Vuforia when the quality of the camera frame changes
    /// </summary>
    /// <param name="frameQuality">the new quality</param>
    public void OnFrameQualityChanged(ImageTargetBuilder.FrameQuality frameQuality)
    {
        mFrameQuality = frameQuality;
    }

    /// <summary>
    /// Called by Vuforia with a target built from the camera frame
    /// </summary>
    /// <param name="trackableSource">the new target</param>
    public void OnNewTrackableSource(TrackableSource trackableSource)
    {
        if (marker == null)
        {
            // The scene's user target, else the template becomes it
            marker = GameObject.Find(TARGET_NAME);
            if (marker == null)
            {
                marker = GameObject.Find(TEMPLATE_PATH);
                marker.name = TARGET_NAME;
            }
        }

        marker.SetActive(true);
        marker.GetComponent<ImageTargetBehaviour>().enabled = true;

        MyTrackableEventHandler handler = marker.GetComponent<MyTrackableEventHandler>();
        handler.enabled = true;
        handler.register();

        targetBuilt = true;
        notifyObservers();
    }
    #endregion

    #region Helper methods
    private void register()
    {
        if (mTargetBuildingBehaviour != null)
            return;

        mTargetBuildingBehaviour = GetComponent<UserDefinedTargetBuildingBehaviour>();
        if (mTargetBuildingBehaviour != null)
            mTargetBuildingBehaviour.RegisterEventHandler(this);
    }
    #endregion
}
