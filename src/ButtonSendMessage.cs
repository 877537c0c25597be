using UnityEngine;

/// <summary>Component <c>ButtonSendMessage</c>: a button that sends a message when clicked</summary>
/// <remarks>On NGUI's <c>OnClick</c> it sends <see cref="message"/> (with <see cref="valueMessage"/>
/// when it is set) to <see cref="target"/>.</remarks>
public class ButtonSendMessage : MonoBehaviour
{
    /// <summary>
    /// Object that receives the message
    /// </summary>
    public GameObject target;

    /// <summary>
    /// Name of the method to call
    /// </summary>
    public string message;

    /// <summary>
    /// Optional argument of the message
    /// </summary>
    public string valueMessage;

    #region Unity methods
    void OnClick()
    {
        if (target == null || string.IsNullOrEmpty(message))
            return;

        if (string.IsNullOrEmpty(valueMessage))
            target.SendMessage(message, SendMessageOptions.DontRequireReceiver);
        else
            target.SendMessage(message, valueMessage, SendMessageOptions.DontRequireReceiver);
    }
    #endregion
}
