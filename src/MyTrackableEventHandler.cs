/*
 * Makes the content of a marker follow its tracking. It registers with its ImageTargetBehaviour on
 * Start. Each status change sets IsTracked, with detected, tracked and extended tracked all
 * counting, then refreshChild shows or hides the direct children. Outside AR the children always
 * show. hideChild records which children it turned off, so showChild turns back on only those.
 * warper_visible mirrors the last show or hide.
 */
using System.Collections.Generic;
using UnityEngine;
using Vuforia;

/// <summary>Component <c>MyTrackableEventHandler</c> of a marker (marker1, marker2)</summary>
/// <remarks>In augmented reality what stands on the marker shows only while the marker is tracked</remarks>
public class MyTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
{
    #region Variables
    public bool warper_visible = true;

    // what hideChild hid
    private List<GameObject> hiddenChildren = new List<GameObject>();
    #endregion

    public bool IsTracked { get; private set; }

    #region Unity methods
    void Start()
    {
        register();
    }
    #endregion

    #region Control methods
    public void register()
    {
        GetComponent<ImageTargetBehaviour>().RegisterTrackableEventHandler(this);
    }

    public void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus)
    {
        IsTracked = newStatus == TrackableBehaviour.Status.DETECTED ||
                    newStatus == TrackableBehaviour.Status.TRACKED ||
                    newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED;

        refreshChild();
    }

    public void refreshChild()
    {
        // Outside AR mode the tracking state is ignored and the content is shown.
        if (!AugmentedRealityActivity.IsAR || IsTracked)
            showChild();
        else
            hideChild();
    }

    public void showChild()
    {
        foreach (GameObject child in hiddenChildren)
        {
            // Skips children destroyed while they were hidden.
            if (child != null)
                child.SetActive(true);
        }
        hiddenChildren.Clear();

        warper_visible = true;
    }

    public void hideChild()
    {
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
                // Only active children are recorded, so a second hideChild adds nothing and
                // children that were already off stay off when shown.
                hiddenChildren.Add(child.gameObject);
            }
        }

        warper_visible = false;
    }
    #endregion
}
