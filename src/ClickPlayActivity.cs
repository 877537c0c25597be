/*
 * Runs the "click and play" step, where the user turns the current camera frame into their own
 * marker, marker1. Awake finds the GUI and the target builder and wires the build button; it must
 * run before init, which uses those fields. init, only on AR-capable devices, subscribes this
 * activity to the target handler, starts scanning and shows the GUI. A click calls
 * buildTargetMethod, and the handler later reports the new target through update, which moves the
 * body onto marker1 in AR and refreshes the hint. finish stops scanning and hides the GUI.
 */
using UnityEngine;
using Vuforia;

/// <summary>Manager activity <c>ClickPlayActivity</c> of the marker that the user defines ("click and play")</summary>
/// <remarks>The button of "ClickPlayGUI" makes the camera frame the user's marker (marker1)</remarks>
public class ClickPlayActivity : Activity, Observer
{
    #region Variables
    /// <summary>
    /// Passed by reference to getInstanceFromParent; the instance getter casts what comes back to
    /// ClickPlayActivity.
    /// </summary>
    protected static Activity _instance;

    private const string languageSheet = "General";

    // GUI
    private GameObject clickPlayGUI;
    private UILabel hintLabel;
    private GameObject buildButton;
    private UILabel buildLabel;

    // Vuforia's user-defined target builder
    private MyUserDefinedTargetEventHandler userTargetHandler;
    private UserDefinedTargetBuildingBehaviour targetBuilder;

    //ActivityInterface
    private object _observable;
    #endregion

    public static ClickPlayActivity instance
    {
        get
        {
            return (ClickPlayActivity)getInstanceFromParent("ClickPlayActivity", ref _instance);
        }
    }

    /// <summary>Whether the user defined a marker (marker1)</summary>
    public bool isMarkerDefined
    {
        // Reads the handler found in Awake, so it is true once OnNewTrackableSource has found or
        // renamed marker1.
        get { return userTargetHandler.IsTargetBuilt; }
    }

    #region Control methods
    public override bool init()
    {
        // Repeated opening returns false without registering again or restarting the scan.
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        // Devices that are not mobile with a camera get false, with the state unchanged and the
        // GUI still hidden.
        if (!Platform.AR())
            return false;

        // finish never detaches this observer, so every later opening relies on attach ignoring an
        // observer it already holds.
        userTargetHandler.attach(this);
        targetBuilder.StartScanning();

        clickPlayGUI.SetActive(true);
        // Read after activation so the hint says whether marker1 already exists from an earlier
        // opening.
        refreshTexts();

        setState = State.OPENED;
        return true;
    }

    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        // Only scanning stops; a built marker1 and the subscription to the handler remain.
        targetBuilder.StopScanning();

        clickPlayGUI.SetActive(false);

        setState = State.CLOSED;
        return true;
    }
    #endregion

    #region Observer Methods
    public void setObservable(Observable observable)
    {
        _observable = observable;
    }

    // The user's marker was built: the body goes onto it
    public void update(object obj = null)
    {
        // Reached from OnNewTrackableSource after marker1 is enabled; the body moves only in AR
        // mode, but the hint changes to the defined text either way.
        if (AugmentedRealityActivity.IsAR)
            Visor3DActivity.getInstance().attachToMarker1();

        refreshTexts();
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        // GameObject.Find skips inactive objects, so this lookup must come before the GUI is
        // deactivated at the end of Awake.
        clickPlayGUI = GameObject.Find("ClickPlayGUI");
        hintLabel = clickPlayGUI.transform.FindChildByName("hint_label").GetComponent<UILabel>();
        buildButton = clickPlayGUI.transform.FindChildByName("btnBuildTarget").gameObject;
        buildLabel = buildButton.transform.FindChildByName("label").GetComponent<UILabel>();

        // valueMessage stays empty, so a click calls the parameterless buildTargetMethod by name;
        // SendMessage also reaches private methods.
        ButtonSendMessage button = buildButton.GetComponent<ButtonSendMessage>();
        button.target = gameObject;
        button.message = "buildTargetMethod";

        GameObject builder = GameObject.Find("UserDefinedTargetBuilder");
        userTargetHandler = builder.GetComponent<MyUserDefinedTargetEventHandler>();
        targetBuilder = builder.GetComponent<UserDefinedTargetBuildingBehaviour>();

        // The GUI stays hidden until init shows it.
        clickPlayGUI.SetActive(false);
    }
    #endregion

    #region Helper methods
    private void refreshTexts()
    {
        if (isMarkerDefined)
            hintLabel.text = Language.Get("clickplay_defined", languageSheet);
        else
            hintLabel.text = Language.Get("clickplay_hint", languageSheet);
        // The button label is upper-cased and does not depend on whether the marker exists.
        buildLabel.text = Language.Get("clickplay_button", languageSheet).ToUpper();
    }
    #endregion

    #region Event methods
    // Button of ClickPlayGUI: the current camera frame becomes the user's marker
    private void buildTargetMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
        // Builds from the current camera frame under the name marker1 with scene size 1; the
        // result comes back through the handler's OnNewTrackableSource.
        targetBuilder.BuildNewTarget(MyUserDefinedTargetEventHandler.TARGET_NAME, 1f);
    }
    #endregion
}
