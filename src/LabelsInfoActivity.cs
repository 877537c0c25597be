using CD;
using UnityEngine;

/// <summary>Manager activity <c>LabelsInfoActivity</c> for labels info view
    /// in application</summary>
/// <remarks>This activity controls the modules: <see cref="LabelsInfoGUI">
/// LabelsInfoGUI</see> and <see cref="LabelsInfoManager">
/// LabelsInfoManager</see>. This module configure labels to show and
/// interface.</remarks>
public class LabelsInfoActivity : Activity
{
    //Activity control variables
    protected static LabelsInfoActivity _instance;

    //Manager variables
    private LabelsInfoGUI labelsInfoGUI_Control;
    private LabelsInfoManager labelsInfoManager;

    //getInstance LabelsInfoActivity
    public static LabelsInfoActivity getInstance()
    {
        // Created on first use and registered with ActivityManager only then.
        if (LabelsInfoActivity._instance == null)
        {
            // Create GameObject and add attach dynamically
            LabelsInfoActivity._instance =
                new GameObject("LabelsInfo").AddComponent<LabelsInfoActivity>();
            ActivityManager.getInstance().register(LabelsInfoActivity._instance);
            Activity.moveToActivitiesGroup(LabelsInfoActivity._instance);
        }
        return LabelsInfoActivity._instance;
    }

    //control methods
    /// <summary>Initialize labels info</summary>
    /// <remarks>Show labels into module <c>labelsInfoGUI_Control</c> and
    /// place labels on Visor3D. Configure Visor3D Interactions and Configure
    /// MBU_Manager for exercise</remarks>
    /// <returns>true when the activity is shown, else false</returns>
    /// <seealso cref="LabelsInfoGUI.show">LabelsInfoGUI.show</seealso>
    /// <seealso cref="LabelsInfoManager.getLabelsToPlaced">LabelsInfoManager.
    /// getLabelsToPlaced</seealso>
    /// <seealso cref="Visor3DActivity.freeze">Visor3DActivity.freeze</seealso>
    /// <seealso cref="MBU_Manager.configureSystemForExercise">MBU_Manager.
    /// configureSystemForExercise</seealso>
    /// <seealso cref="showPlacedLabels">showPlacedLabels</seealso>
    public override bool init()
    {
        // This refuses while opened or already opening.
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        labelsInfoGUI_Control.show();

        // The label lists are filled for the system chosen in SystemSelectorActivity and must be
        // ready before showPlacedLabels reads them.
        labelsInfoManager.getLabelsToPlaced(
            SystemSelectorActivity.getInstance().SelectedSystem);

        MainActivity.getInstance().managerMBUs.configureSystemForExercise(
            SystemSelectorActivity.getInstance().SelectedSystem);

        Visor3DActivity.getInstance().freeze();

        // Invoke calls showPlacedLabels by name after 0.5 seconds, so renaming that method stops
        // the labels from appearing without a compile error.
        Invoke("showPlacedLabels", 0.5f);

        setState = State.OPENED;
        return true;
    }

    /// <summary>Finish labels info</summary>
    /// <remarks>Hide labels into module <c>labelsInfoGUI_Control</c>. Configure
    /// MBU_Manager to visor and unfreeze Visor3D</remarks>
    /// <returns>true when the activity is hidden, else false</returns>
    /// <seealso cref="LabelsInfoGUI.hide">LabelsInfoGUI.hide</seealso>
    /// <seealso cref="Visor3DActivity.unfreeze">Visor3DActivity.unfreeze</seealso>
    /// <seealso cref="MBU_Manager.configureSystemForVisor">MBU_Manager.
    /// configureSystemForVisor</seealso>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        labelsInfoGUI_Control.hide();

        // This restores the visor configuration replaced by configureSystemForExercise in init.
        MainActivity.getInstance().managerMBUs.configureSystemForVisor(
            SystemSelectorActivity.getInstance().SelectedSystem);

        Visor3DActivity.getInstance().unfreeze();

        setState = State.CLOSED;
        return true;
    }

    #region Unity methods
    // Use this for initialization
    void Awake()
    {
        labelsInfoGUI_Control = GameObject.Find("LabelsInfoGUI").GetComponent
            <LabelsInfoGUI>();
        // The manager is sized from the GUI's ListHeight, so the GUI lookup must succeed first.
        labelsInfoManager = new LabelsInfoManager(
            labelsInfoGUI_Control.ListHeight);
    }

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    #endregion

    #region Helper methods

    #endregion

    #region Coroutines

    #endregion

    /// <summary>
    /// Show labels in the GUI
    /// </summary>
    private void showPlacedLabels()
    {
        labelsInfoGUI_Control.placeLabels(
            labelsInfoManager.ListLabelsLeft,
            labelsInfoManager.ListLabelsRight,
            labelsInfoManager.ListLabelsHumanParts);
    }

    #region Event methods

    #endregion
}
