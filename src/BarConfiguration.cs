using UnityEngine;

/// <summary>Base class <c>BarConfiguration</c> of the configurations of the bottom bar</summary>
/// <remarks>A configuration is the set of buttons that the bar shows besides home and back for one
/// screen (see <see cref="LearnBarConfiguration"/>, configuration 1; 0 is none). The bar
/// (<see cref="AnatomyBarActivity"/>) shows one configuration at a time: <see cref="show"/>
/// activates it and calls <see cref="init"/>, <see cref="hide"/> calls <see cref="finish"/> and
/// deactivates it.</remarks>
public class BarConfiguration : MonoBehaviour
{
    #region Constants
    /// <summary>
    /// No configuration: the bar shows home and back only
    /// </summary>
    public const int NONE = 0;

    /// <summary>
    /// The configuration of the 3D visor of Learn (<see cref="LearnBarConfiguration"/>)
    /// </summary>
    public const int LEARN = 1;
    #endregion

    #region Control methods
    /// <summary>
    /// Prepares the buttons of the configuration each time it is shown
    /// </summary>
    public virtual void init()
    {
    }

    /// <summary>
    /// Cleans the configuration each time it is hidden
    /// </summary>
    public virtual void finish()
    {
    }

    /// <summary>
    /// Shows the configuration and initializes it
    /// </summary>
    public virtual void show()
    {
        gameObject.SetActive(true);
        init();
    }

    /// <summary>
    /// Finishes the configuration and hides it
    /// </summary>
    public virtual void hide()
    {
        if (gameObject.activeSelf)
            finish();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Whether the configuration is shown
    /// </summary>
    public bool isShown
    {
        get { return gameObject.activeInHierarchy; }
    }
    #endregion
}
