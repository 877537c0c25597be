using UnityEngine;

/// <summary>Manager activity <c>PopupActivity</c> of the message popup</summary>
/// <remarks>Shows a message with one button ("PopupGUI": its label "text" and its button
/// "btnAccept"). The button sends the caller's message to the caller, which closes the popup with
/// <see cref="ClosePopup"/>; the popup's own close (see <see cref="PopupScript"/>) closes it too.
/// A modal popup freezes the 3D visor while it shows.</remarks>
public class PopupActivity : Activity
{
    #region Variables
    protected static Activity _instance;

    private const string languageSheet = "General";

    // GUI
    private GameObject popupGUI;
    private PopupScript popupScript;
    private UILabel textLabel;
    private GameObject acceptButton;
    private UILabel acceptLabel;

    private bool isModal;
    #endregion

    /// <summary>
    /// Gets the PopupActivity singleton instance
    /// </summary>
    public static PopupActivity instance
    {
        get
        {
            return (PopupActivity)getInstanceFromParent("PopupActivity", ref _instance);
        }
    }

    #region Control methods
    /// <summary>
    /// Shows a popup with a message and one button
    /// </summary>
    /// <param name="text">the message</param>
    /// <param name="target">the object that receives the button's message (null: the button closes the popup)</param>
    /// <param name="method">the method called on <paramref name="target"/> by the button</param>
    /// <param name="modal">whether the 3D visor is frozen while the popup shows</param>
    public void ShowPopupOneButton(string text, GameObject target, string method, bool modal = false)
    {
        if (_state == State.OPENED)
            ClosePopup();

        textLabel.text = text.ImportantCharactersFormat("ffffff");
        acceptLabel.text = Language.Get("accept", languageSheet).ToUpper();

        ButtonSendMessage button = acceptButton.GetComponent<ButtonSendMessage>();
        if (target != null && !string.IsNullOrEmpty(method))
        {
            button.target = target;
            button.message = method;
        }
        else
        {
            button.target = gameObject;
            button.message = "ClosePopup";
        }

        isModal = modal;
        init();
    }

    /// <summary>
    /// Closes the popup
    /// </summary>
    public void ClosePopup()
    {
        finish();
    }

    /// <summary>
    /// Method to initialize activity: shows the popup (see <see cref="ShowPopupOneButton"/>)
    /// </summary>
    /// <returns>boolean</returns>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        setState = State.OPENED;

        popupScript.ShowPopup();
        if (isModal)
            Visor3DActivity.getInstance().freeze();

        return true;
    }

    /// <summary>
    /// Method to finish activity: hides the popup
    /// </summary>
    /// <returns>boolean</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        setState = State.CLOSED;

        // Raises OnPopupClose, which comes back here with the state already closed
        popupScript.ClosePopup();
        if (isModal)
        {
            isModal = false;
            if (Visor3DActivity.getInstance().state == State.OPENED)
                Visor3DActivity.getInstance().unfreeze();
        }

        return true;
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        popupGUI = GameObject.Find("PopupGUI");
        popupScript = popupGUI.GetComponent<PopupScript>();
        popupScript.OnPopupClose += new PopupScript.onPopupClose(handlePopupClose);

        textLabel = popupGUI.transform.FindChildByName("text").GetComponent<UILabel>();
        acceptButton = popupGUI.transform.FindChildByName("btnAccept").gameObject;
        acceptLabel = acceptButton.transform.FindChildByName("label").GetComponent<UILabel>();

        popupGUI.SetActive(false);
    }
    #endregion

    #region Event methods
    // The popup was closed by its own close button or background
    private void handlePopupClose()
    {
        finish();
    }
    #endregion
}
