using System.Collections.Generic;
using UnityEngine;

/// <summary>Base class <c>Gui</c> of the interfaces of the application</summary>
/// <remarks>A Gui is a MonoBehaviour on an object under "UI Root/Camera". <see cref="hide"/>
/// deactivates its children and <see cref="show"/> activates them again and re-reads its texts
/// (<see cref="refresh"/>); the Gui's own object stays active, so it can be found and its Start and
/// Update run while it is hidden.</remarks>
public class Gui : MonoBehaviour
{
    #region Variables
    // every Gui that woke, to refresh the texts of those shown
    private static List<Gui> guis = new List<Gui>();

    /// <summary>
    /// Whether the Gui is frozen
    /// </summary>
    protected bool frozen = false;

    /// <summary>
    /// Whether the Gui is shown
    /// </summary>
    public bool isShown { get; private set; }

    // children that were active when the Gui was hidden
    private List<GameObject> hiddenChildren = new List<GameObject>();
    #endregion

    #region Unity methods
    protected virtual void Awake()
    {
        register(this);
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Shows the Gui and refreshes its texts
    /// </summary>
    public virtual void show()
    {
        register(this);
        frozen = false;
        gameObject.SetActive(true);
        foreach (GameObject child in hiddenChildren)
        {
            if (child != null)
                child.SetActive(true);
        }
        hiddenChildren.Clear();
        isShown = true;
        refresh();
    }

    /// <summary>
    /// Hides the Gui
    /// </summary>
    public virtual void hide()
    {
        register(this);
        foreach (Transform child in transform)
        {
            if (child.gameObject.activeSelf)
            {
                hiddenChildren.Add(child.gameObject);
                child.gameObject.SetActive(false);
            }
        }
        isShown = false;
    }

    /// <summary>
    /// Re-reads the texts of the Gui (in the current language)
    /// </summary>
    public virtual void refresh()
    {
    }

    /// <summary>
    /// Sends the clicks of a button to an object
    /// </summary>
    /// <param name="button">the button</param>
    /// <param name="target">the object that receives the message</param>
    /// <param name="method">name of the method to call</param>
    public void configureButton(GameObject button, GameObject target, string method)
    {
        BoxCollider box = button.GetComponent<BoxCollider>();
        if (box == null)
            box = button.AddComponent<BoxCollider>();
        box.enabled = true;

        ButtonSendMessage sender = button.GetComponent<ButtonSendMessage>();
        if (sender == null)
            sender = button.AddComponent<ButtonSendMessage>();
        sender.target = target;
        sender.message = method;
    }

    /// <summary>
    /// Freezes the Gui until it is shown again
    /// </summary>
    public virtual void freeze()
    {
        frozen = true;
    }
    #endregion

    #region Helper methods
    /// <summary>
    /// Refreshes the texts of every shown Gui
    /// </summary>
    public static void refreshAll()
    {
        guis.RemoveAll(g => g == null);
        foreach (Gui gui in guis.ToArray())
        {
            if (gui != null && gui.isShown && gui.gameObject.activeInHierarchy)
                gui.refresh();
        }
    }

    private static void register(Gui gui)
    {
        if (!guis.Contains(gui))
            guis.Add(gui);
    }
    #endregion
}
