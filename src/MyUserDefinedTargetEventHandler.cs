using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>Component <c>MyUserDefinedTargetEventHandler</c> of the user-defined target builder</summary>
/// <remarks>A target built from the camera frame becomes the user's marker, "marker1", and the observers are told.</remarks>
public class MyUserDefinedTargetEventHandler : MonoBehaviour, IUserDefinedTargetEventHandler, Observable
{
    #region Variables
    public const string TARGET_NAME = "marker1";

    private GameObject marker;
    private List<Observer> observers = new List<Observer>();
    #endregion

    /// <summary>Whether the user's target was built</summary>
    public bool IsTargetBuilt
    {
        get { return marker != null; }
    }

    void Start()
    {
        GetComponent<UserDefinedTargetBuildingBehaviour>().RegisterEventHandler(this);
    }

    #region Observable methods
    public void attach(Observer observer)
    {
        if (observers.Contains(observer))
            return;

        observers.Add(observer);
        observer.setObservable(this);
    }

    public void Attach(Observer observer)
    {
        attach(observer);
    }
    #endregion

    #region IUserDefinedTargetEventHandler methods
    public void OnInitialized()
    {
    }

    public void OnFrameQualityChanged(ImageTargetBuilder.FrameQuality frameQuality)
    {
    }

    public void OnNewTrackableSource(TrackableSource trackableSource)
    {
        // The scene's user target, else the template becomes it
        marker = GameObject.Find(TARGET_NAME);
        if (marker == null)
        {
            marker = GameObject.Find("/UDT/UserDefinedTargetTemplate");
            marker.name = TARGET_NAME;
        }

        marker.SetActive(true);
        marker.GetComponent<ImageTargetBehaviour>().enabled = true;

        MyTrackableEventHandler handler = marker.GetComponent<MyTrackableEventHandler>();
        handler.enabled = true;
        handler.register();

        foreach (Observer observer in observers.ToArray())
            observer.update(marker);
    }
    #endregion
}
