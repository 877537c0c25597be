using UnityEngine;

/// <summary>Component <c>PopupScript</c> of a popup window</summary>
/// <remarks>The popup closes when its close button (the child "closeButton") or its background
/// (the popup object itself) is clicked, or when <see cref="ClosePopup"/> is called; then it raises
/// <see cref="OnPopupClose"/>.</remarks>
public class PopupScript : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Delegate of the popup close event
    /// </summary>
    public delegate void onPopupClose();

    /// <summary>
    /// Raised when the popup is closed
    /// </summary>
    public event onPopupClose OnPopupClose;

    /// <summary>
    /// Name of the child that closes the popup
    /// </summary>
    public const string CLOSE_BUTTON = "closeButton";

    private GameObject closeButton;
    #endregion

    #region Unity methods
    void Awake()
    {
        configureCloseButton();
    }

    // NGUI click on the background of the popup
    void OnClick()
    {
        ClosePopup();
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Shows the popup
    /// </summary>
    public void ShowPopup()
    {
        configureCloseButton();
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Closes the popup and raises <see cref="OnPopupClose"/> when it was open
    /// </summary>
    public void ClosePopup()
    {
        bool wasOpen = gameObject.activeSelf;
        gameObject.SetActive(false);

        if (wasOpen && OnPopupClose != null)
            OnPopupClose();
    }
    #endregion

    #region Helper methods
    private void configureCloseButton()
    {
        if (closeButton != null)
            return;

        Transform child = transform.FindChildByName(CLOSE_BUTTON);
        if (child == null)
            return;

        closeButton = child.gameObject;
        ButtonSendMessage button = closeButton.GetComponent<ButtonSendMessage>();
        button.target = gameObject;
        button.message = "ClosePopup";
    }
    #endregion
}
