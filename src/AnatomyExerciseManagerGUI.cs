/*
 * Lazily creates one menu activity on a new GameObject and registers it with the activity manager.
 * On init it shows the exercise menu control and moves through OPENING to OPENED; finish hides
 * that control before the base finish runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class AnatomyExerciseManagerGUI : BaseExerciseMenuActivity
{
    protected static AnatomyExerciseManagerGUI _instance;
    public static AnatomyExerciseManagerGUI getInstance()
    {
        if (_instance == null)
        {
            // AddComponent runs Awake at once, so ExerciseMenuGUI_Control is captured before
            // registration.
            _instance = new GameObject("ExerciseMenu").gameObject.AddComponent<AnatomyExerciseManagerGUI>();
            ActivityManager.getInstance().register(_instance);
            moveToActivitiesGroup(_instance);
        }
        return _instance;
    }

    public ExerciseMenuGUI ExerciseMenuGUI_Control;

    private void Awake()
    {
        CaptureGUIObject();
    }

    protected void CaptureGUIObject()
    {
        // Requires an active scene object named ExerciseMenuGUI that carries an ExerciseMenuGUI
        // component.
        ExerciseMenuGUI_Control = GameObject.Find("ExerciseMenuGUI").GetComponent<ExerciseMenuGUI>();
    }
    
    public override bool init()
    {
        if (!base.init())
        {
            return false;
        }

        setState = State.OPENING;

        ExerciseMenuGUI_Control.show();

        unfreeze();

        setState = State.OPENED;

        return true;
    }

    public override bool finish()
    {
        ExerciseMenuGUI_Control.hide();

        return base.finish();
    }
}
