using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>Component <c>MyTrackableEventHandler</c> of a marker (marker1, marker2)</summary>
/// <remarks>Vuforia tells it when the device camera finds or loses its marker
/// (<see cref="OnTrackableStateChanged"/>). In the augmented reality mode what stands on the marker
/// (the body) shows only while the marker is tracked; in the visor mode it always shows.
/// <see cref="warper_visible"/> says whether it shows.</remarks>
public class MyTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region Variables
    /// <summary>
    /// Whether the children of the marker (the wrapper of the body) show
    /// </summary>
    public bool warper_visible = true;

    private TrackableBehaviour mTrackableBehaviour;
    private bool isTracked;

    // What hideChild hid, so that showChild shows that and no more
    private List<GameObject> hiddenChildren = new List<GameObject>();
    #endregion

    /// <summary>
    /// Whether the device camera tracks the marker
    /// </summary>
    public bool IsTracked
    {
        get { return isTracked; }
    }

    #region Unity methods
    void Start()
    {
        register();
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Registers the handler with the marker's trackable
    /// </summary>
    public void register()
    {
        if (mTrackableBehaviour != null)
            return;

        mTrackableBehaviour = GetComponent<ImageTargetBehaviour>();
        if (mTrackableBehaviour != null)
            mTrackableBehaviour.RegisterTrackableEventHandler(this);
    }

    /// <summary>
    /// Called by Vuforia when the tracking state of the marker changes
    /// </summary>
    /// <param name="previousStatus">the state before</param>
    /// <param name="newStatus">the new state</param>
    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        isTracked = newStatus == TrackableBehaviour.Status.DETECTED ||
                    newStatus == TrackableBehaviour.Status.TRACKED ||
                    newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED;

        refreshChild();
    }

    /// <summary>
    /// Shows or hides the children as the mode and the tracking say
    /// </summary>
    public void refreshChild()
    {
        if (!AugmentedRealityActivity.IsAR || isTracked)
            showChild();
        else
            hideChild();
    }

    /// <summary>
    /// Shows the children of the marker
    /// </summary>
    public void showChild()
    {
        foreach (GameObject child in hiddenChildren)
        {
            if (child != null)
                child.SetActive(true);
        }
        hiddenChildren.Clear();

        warper_visible = true;
    }

    /// <summary>
    /// Hides the children of the marker (they can not be seen nor touched)
    /// </summary>
    public void hideChild()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
                hiddenChildren.Add(child.gameObject);
            }
        }

        warper_visible = false;
    }
    #endregion
}
