using UnityEngine;

/// <summary>Component <c>PopupScript</c> of a popup window</summary>
/// <remarks>A click on its "closeButton" or on its background closes it and raises <see cref="OnPopupClose"/></remarks>
public class PopupScript : MonoBehaviour
{
    public delegate void onPopupClose();
    public event onPopupClose OnPopupClose;

    void Awake()
    {
        ButtonSendMessage button = transform.FindChildByName("closeButton").GetComponent<ButtonSendMessage>();
        button.target = gameObject;
        button.message = "ClosePopup";
    }

    // NGUI click on the background of the popup
    void OnClick()
    {
        ClosePopup();
    }

    public void ClosePopup()
    {
        bool wasOpen = gameObject.activeSelf;
        gameObject.SetActive(false);

        if (wasOpen && OnPopupClose != null)
            OnPopupClose();
    }
}
