using System.Collections.Generic;
using UnityEngine;

/// <summary>Base class <c>Gui</c> of the interfaces of the application</summary>
/// <remarks>hide deactivates its children, show activates them again and re-reads its texts; its own object stays active</remarks>
public class Gui : MonoBehaviour
{
    #region Variables
    // every Gui that woke or showed, to refresh the texts of those shown
    private static List<Gui> guis = new List<Gui>();

    public bool isShown { get; private set; }

    // children that were active when the Gui was hidden
    private List<GameObject> hiddenChildren = new List<GameObject>();
    #endregion

    #region Unity methods
    protected virtual void Awake()
    {
        register();
    }
    #endregion

    #region Control methods
    public virtual void show()
    {
        register();
        gameObject.SetActive(true);
        foreach (GameObject child in hiddenChildren)
            child.SetActive(true);
        hiddenChildren.Clear();
        isShown = true;
        refresh();
    }

    public virtual void hide()
    {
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

    /// <summary>Re-reads the texts of the Gui (in the current language)</summary>
    public virtual void refresh()
    {
    }

    public void configureButton(GameObject button, GameObject target, string method)
    {
        button.GetComponent<BoxCollider>().enabled = true;
        ButtonSendMessage sender = button.GetComponent<ButtonSendMessage>();
        sender.target = target;
        sender.message = method;
    }

    public virtual void freeze()
    {
    }
    #endregion

    #region Helper methods
    /// <summary>Refreshes the texts of every shown Gui</summary>
    public static void refreshAll()
    {
        guis.RemoveAll(g => g == null);
        foreach (Gui gui in guis.ToArray())
        {
            if (gui.isShown && gui.gameObject.activeInHierarchy)
                gui.refresh();
        }
    }

    private void register()
    {
        if (!guis.Contains(this))
            guis.Add(this);
    }
    #endregion
}
