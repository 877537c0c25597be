using UnityEngine;

/// <summary>Manager activity <c>PopupActivity</c> of the message popup with one button</summary>
/// <remarks>A modal popup freezes the 3D visor while it shows</remarks>
public class PopupActivity : Activity
{
    #region Variables
    protected static Activity _instance;

    // GUI
    private GameObject popupGUI;
    private UILabel textLabel;
    private ButtonSendMessage acceptButton;
    private UILabel acceptLabel;

    private bool isModal;
    #endregion

    public static PopupActivity instance
    {
        get
        {
            return (PopupActivity)getInstanceFromParent("PopupActivity", ref _instance);
        }
    }

    #region Control methods
    /// <summary>Shows the message; its button sends method to target</summary>
    public void ShowPopupOneButton(string text, GameObject target, string method, bool modal = false)
    {
        // The text is formatted with the colour "ffffff".
        textLabel.text = text.ImportantCharactersFormat("ffffff");
        acceptLabel.text = Language.Get("accept", "General").ToUpper();
        acceptButton.target = target;
        acceptButton.message = method;

        if (_state == State.CLOSED) // an open popup stays as modal as it opened
            isModal = modal;
        // On an open popup init does nothing, so a second call only replaces its text and button
        // target.
        init();
    }

    public void ClosePopup()
    {
        finish();
    }

    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        setState = State.OPENED;
        popupGUI.SetActive(true);
        if (isModal)
            Visor3DActivity.getInstance().freeze();
        return true;
    }

    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        // Must come before the close below: the event loops back into finish, and only the closed
        // state makes it return at once.
        setState = State.CLOSED;
        // Raises OnPopupClose, which comes back here with the state already closed
        popupGUI.GetComponent<PopupScript>().ClosePopup();
        // A visor that is no longer open is left frozen.
        if (isModal && Visor3DActivity.getInstance().state == State.OPENED)
            Visor3DActivity.getInstance().unfreeze();
        // Reset so the next popup shown from closed takes its own modal flag.
        isModal = false;
        return true;
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        popupGUI = GameObject.Find("PopupGUI");
        popupGUI.GetComponent<PopupScript>().OnPopupClose += ClosePopup;

        textLabel = popupGUI.transform.FindChildByName("text").GetComponent<UILabel>();
        acceptButton = popupGUI.transform.FindChildByName("btnAccept").GetComponent<ButtonSendMessage>();
        acceptLabel = acceptButton.transform.FindChildByName("label").GetComponent<UILabel>();

        // Hidden only after the lookups, since GameObject.Find does not see inactive objects.
        popupGUI.SetActive(false);
    }
    #endregion
}
