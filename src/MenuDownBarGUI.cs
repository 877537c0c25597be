/*
 * Keeps a list of StateButton objects registered through addButton and sets their states by name
 * or all at once; show and hide toggle the whole object. Name lookups are linear and stop at the
 * first match, so with duplicate names only the first button is changed or returned.
 * getStateButton returns null when no button matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class MenuDownBarGUI : MonoBehaviour
{
    #region VARIABLES
    List<StateButton> listButtons;
    string nameMenu;
    #endregion

    #region GET SETTERS
    public string NameMenu
    {
        get { return nameMenu; }
        set { nameMenu = value; }
    }
    #endregion
    #region FUNCTIONS
    private void Awake()
    {
        // Created in Awake; addButton called before this would throw on the null list.
        listButtons = new List<StateButton>();
    }

    // Use this for initialization
    void Start()
    {
        // Any value given through NameMenu before Start is overwritten with the object's name
        // here.
        nameMenu = transform.name;
    }

    public void show()
    {
        transform.gameObject.SetActive(true);
    }

    public void hide()
    {
        transform.gameObject.SetActive(false);
    }

    public void addButton(StateButton button){
        listButtons.Add(button);
    }
    public void changeStateButton(string nameButton, StateButton.TypeStateButton state) {
        foreach (StateButton sButton in listButtons) {
            if (sButton.nameButton == nameButton)
            {
                sButton.setStateButton(state);
                break;
            }
        }
    }

    public void changeStateAllButtons(StateButton.TypeStateButton state){
        foreach (StateButton sButton in listButtons){
            sButton.setStateButton(state);
        }
    }

    public StateButton getStateButton(string nameButton){
        foreach (StateButton sButton in listButtons){
            if (sButton.nameButton == nameButton)
            {
                return sButton;
            }
        }
        return null;
    }
    #endregion
}
