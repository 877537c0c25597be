using UnityEngine;

/// <summary>Component <c>MyUIButtonColor</c>: tints a widget of a button while it is hovered or pressed</summary>
/// <remarks>Listens to NGUI's <c>OnHover</c> and <c>OnPress</c> messages on the button's object, and
/// gives back the widget's own colour when they end or when the button is disabled.</remarks>
public class MyUIButtonColor : MonoBehaviour
{
    #region Variables
    /// <summary>
    /// Object whose widget is tinted (the button itself when none)
    /// </summary>
    public GameObject tweenTarget { get; set; }

    /// <summary>Colour while hovered</summary>
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    /// <summary>Colour while pressed</summary>
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    /// <summary>Colour when disabled</summary>
    public Color disabledColor = Color.grey;

    private UIWidget widget;
    private Color defaultColor;
    private bool started = false;
    #endregion

    #region Unity methods
    void Start()
    {
        init();
    }

    void OnDisable()
    {
        if (started)
            widget.color = defaultColor;
    }

    void OnHover(bool isOver)
    {
        if (!enabled)
            return;
        init();
        widget.color = isOver ? hover : defaultColor;
    }

    void OnPress(bool isPressed)
    {
        if (!enabled)
            return;
        init();
        widget.color = isPressed ? pressed : defaultColor;
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Enables or disables the button, greying it when disabled
    /// </summary>
    /// <param name="isEnabled">whether the button is enabled</param>
    public void setEnabled(bool isEnabled)
    {
        init();
        BoxCollider box = GetComponent<BoxCollider>();
        if (box != null)
            box.enabled = isEnabled;
        widget.color = isEnabled ? defaultColor : disabledColor;
    }

    /// <summary>
    /// Sets the colour of the widget when nothing tints it
    /// </summary>
    /// <param name="color">the colour</param>
    public void setDefaultColor(Color color)
    {
        init();
        defaultColor = color;
        widget.color = color;
    }
    #endregion

    #region Helper methods
    private void init()
    {
        if (started)
            return;
        if (tweenTarget == null)
            tweenTarget = gameObject;
        widget = tweenTarget.GetComponent<UIWidget>();
        defaultColor = widget.color;
        started = true;
    }
    #endregion
}
