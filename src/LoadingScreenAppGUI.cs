using UnityEngine;

/// <summary>Interface <c>LoadingScreenAppGUI</c> of the loading scene</summary>
/// <remarks>Shows the progress of the loading of the main scene in <see cref="loading_text"/>
/// (which <c>MainLoadScene</c> updates).</remarks>
public class LoadingScreenAppGUI : Gui
{
    #region Variables
    /// <summary>
    /// Label of the progress
    /// </summary>
    public UILabel loading_text;
    #endregion

    #region Unity methods
    protected override void Awake()
    {
        base.Awake();
        loading_text = transform.FindChildByName("loading_text").GetComponent<UILabel>();
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Writes the progress at its start
    /// </summary>
    public override void refresh()
    {
        base.refresh();
        loading_text.text = Language.Get("loading_screen1", "Anatomy_General") + " 0%";
    }
    #endregion
}
