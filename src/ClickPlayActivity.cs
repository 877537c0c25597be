using UnityEngine;

/// <summary>Manager activity <c>ClickPlayActivity</c> of the user-defined marker ("click and play")</summary>
/// <remarks>In augmented reality the body stands on the printed marker (marker2); with this activity
/// the user can also point the camera at any flat, textured surface and press the button of
/// "ClickPlayGUI" to make it a marker (marker1, see <see cref="MyUserDefinedTargetEventHandler"/>);
/// from then on the body stands there (<see cref="isMarkerDefined"/>).</remarks>
public class ClickPlayActivity : Activity, Observer
{
    #region Variables
    protected static Activity _instance;

    private const string languageSheet = "General";

    // GUI
    private GameObject clickPlayGUI;
    private UILabel hintLabel;
    private GameObject buildButton;
    private UILabel buildLabel;

    // Vuforia's user-defined target builder
    private MyUserDefinedTargetEventHandler userTargetHandler;

    //ActivityInterface
    private object _observable;
    #endregion

    /// <summary>
    /// Gets the ClickPlayActivity singleton instance
    /// </summary>
    public static ClickPlayActivity instance
    {
        get
        {
            return (ClickPlayActivity)getInstanceFromParent("ClickPlayActivity", ref _instance);
        }
    }

    /// <summary>
    /// Whether the user defined a marker (marker1)
    /// </summary>
    public bool isMarkerDefined
    {
        get
        {
            if (!Platform.AR())
                return false;

            findUserTargetHandler();
            return userTargetHandler.IsTargetBuilt;
        }
    }

    #region Control methods
    /// <summary>
    /// Method to initialize activity: shows the button that defines the marker and starts scanning
    /// </summary>
    /// <returns>boolean</returns>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        if (!Platform.AR())
            return false;

        findUserTargetHandler();
        userTargetHandler.attach(this);
        userTargetHandler.StartScanning();

        clickPlayGUI.SetActive(true);
        refreshTexts();

        setState = State.OPENED;
        return true;
    }

    /// <summary>
    /// Method to finish activity: hides the button and stops scanning (the marker stays defined)
    /// </summary>
    /// <returns>boolean</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        if (userTargetHandler != null)
            userTargetHandler.StopScanning();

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

    /// <summary>
    /// The user's marker was built: the body goes onto it
    /// </summary>
    /// <param name="obj">the marker</param>
    public void update(object obj = null)
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return;

        if (AugmentedRealityActivity.IsAR)
            Visor3DActivity.getInstance().attachToMarker1();

        refreshTexts();
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        clickPlayGUI = GameObject.Find("ClickPlayGUI");
        hintLabel = clickPlayGUI.transform.FindChildByName("hint_label").GetComponent<UILabel>();
        buildButton = clickPlayGUI.transform.FindChildByName("btnBuildTarget").gameObject;
        buildLabel = buildButton.transform.FindChildByName("label").GetComponent<UILabel>();

        ButtonSendMessage button = buildButton.GetComponent<ButtonSendMessage>();
        button.target = gameObject;
        button.message = "buildTargetMethod";

        clickPlayGUI.SetActive(false);
    }
    #endregion

    #region Helper methods
    private void findUserTargetHandler()
    {
        if (userTargetHandler == null)
            userTargetHandler = GameObject.Find("UserDefinedTargetBuilder").GetComponent<MyUserDefinedTargetEventHandler>();
    }

    private void refreshTexts()
    {
        if (isMarkerDefined)
            hintLabel.text = Language.Get("clickplay_defined", languageSheet);
        else
            hintLabel.text = Language.Get("clickplay_hint", languageSheet);
        buildLabel.text = Language.Get("clickplay_button", languageSheet).ToUpper();
    }
    #endregion

    #region Event methods
    // Button of ClickPlayGUI: the current camera frame becomes the user's marker
    private void buildTargetMethod()
    {
        if (_state != State.OPENED)
            return;

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
        findUserTargetHandler();
        userTargetHandler.BuildNewTarget();
    }
    #endregion
}
