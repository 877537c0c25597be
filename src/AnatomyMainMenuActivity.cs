/*
 * Runs the main menu as a lazily created singleton. Start begins a short coroutine that unlocks
 * the buttons after three frames, and it sets the header title. Each button override does nothing
 * while the buttons are locked. Once unlocked, it calls the base handler, slides the bar right and
 * sets its location. It then finishes other activities, opens the target screen, hides the menu
 * GUI and finishes itself. FillColors supplies the palette.
 */
using UnityEngine;
using System.Collections;

public class AnatomyMainMenuActivity : BaseMainMenuActivity
{

    protected static AnatomyMainMenuActivity _instance;
    /// <summary>
    /// Starts true, so button presses are ignored until unblockMainMenu clears it.
    /// </summary>
    private bool blockButtons = true;

    public static AnatomyMainMenuActivity getInstance()
    {
        if (_instance == null)
        {
            _instance = new GameObject("MainMenu").gameObject.AddComponent<AnatomyMainMenuActivity>();
            ActivityManager.getInstance().register(_instance);

            //moving the instance to the prefab parent of all activities.
            Activity.moveToActivitiesGroup(_instance);
        }
        return _instance;
    }


    void Start()
    {
        //Block the actions in the screen in order to avoid double actions due to the transition in progress:
        if (blockButtons)
        {
            // The coroutine is started by name, so the string must match the IEnumerator method's
            // name.
            StartCoroutine("unblockMainMenu");
        }
        
        
        
        UILabel title = MainMenuGUI_Control.transform.FindChild("Header").FindChild("HeaderLabel").GetComponent<UILabel>();

        title.text = ("ANATOMY").ToUpper();



    }

    public override bool init()
    {

        // The base class decides whether opening is allowed. Only on success is the GUI shown and
        // the bar moved left.
        if (base.init())
        {
            MainMenuGUI_Control.show();
            AnatomyBarActivity.instance.MoveLeft();
            AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.MAIN_MENU_LOC;
            setState = State.OPENED;
            return true;
        }
        else
        {
            return false;
        }
    }

    IEnumerator unblockMainMenu()
    {
        // Waits through three frame ends, so presses in the first three frames after Start are
        // dropped.
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();
        yield return new WaitForEndOfFrame();

        blockButtons = false;
    }

    public override bool finish()
    {
        // A repeated close returns false and leaves the GUI as it is.
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false;


        MainMenuGUI_Control.hide();


        setState = State.CLOSED;

        return true;
    }

    protected override void FillColors()
    {
        
        //Light orange:
        colorHeaderBar = new Color32(251, 121, 21, 255);

        //Yellow:
        colorLearnBar = new Color32(246, 178, 33, 255);

        //Orange:
        colorExercisesBar = new Color32(223, 137, 19, 255);

        //Light Orange:
        colorOptionsBar = new Color32(251, 121, 21, 255);

        //Mustard yellow:
        colorOptionsButton = new Color32(247, 203, 107, 255);

        //white:
        colorText = new Color32(255, 255, 255, 255);
    }


    protected override void learnButtonMethod()
    {
        
        if (!blockButtons)
        {
            base.learnButtonMethod();

            AnatomyBarActivity.instance.MoveRight();
            AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.SYSTEM_SELECTOR_LOC;
            // Here finishAll receives this, while the exercises path calls it with no argument.
            ActivityManager.getInstance().finishAll(this);
            SystemSelectorActivity.getInstance().init();
            AnatomyBarActivity.instance.LoadHome(true);
            MainMenuGUI_Control.hide();
            finish();
        }
    }

    protected override void exercisesButtonMethod()
    {
        
        if (!blockButtons)
        {
            base.exercisesButtonMethod();
            AnatomyBarActivity.instance.MoveRight();
            AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.MENU_EXERCISE_LOC;
            // The exercise menu is opened after other activities are finished. Its init sets the
            // bar location to the same value again.
            ActivityManager.getInstance().finishAll();
            AnatomyExerciseMenuActivity.getInstance().init();
            AnatomyBarActivity.instance.LoadHome();
            MainMenuGUI_Control.hide();
            finish();
        }

    }

    protected override void optionsButtonMethod()
    {
        
        if (!blockButtons)
        {
            base.optionsButtonMethod();


            AnatomyBarActivity.instance.MoveRight();
            AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.CONFIGURATION_LOC;
            ActivityManager.getInstance().finishAll(this);
            AnatomyBarActivity.instance.LoadHome(true);

            MainMenuGUI_Control.hide();
            // Options is opened only after the menu GUI is hidden, and this menu finishes last.
            AnatomyOptionsActivity.instance.init();

            
            finish();
        }
    }
}
