using UnityEngine;

/// <summary>Manager activity <c>AnatomyBarActivity</c> of the bottom bar</summary>
/// <remarks>Home goes to the main menu; back, and the device's back key, go one screen up from <see cref="Location"/></remarks>
public class AnatomyBarActivity : Activity
{
    #region Variables
    protected static Activity _instance;

    public enum LocationBar
    {
        MAIN_MENU_LOC,
        SYSTEM_SELECTOR_LOC,
        LEARN_VISOR_LOC,
        PROCESS_VISOR_LOC,
        MENU_EXERCISE_LOC,
        SETTINGS_EXERCISE_LOC,
        EXERCISE_LOC,
        CONFIGURATION_LOC
    }

    // GUI
    private GameObject homeButton;
    private GameObject backButton;
    private LearnBarConfiguration learnConfiguration;
    #endregion

    public static AnatomyBarActivity instance
    {
        get
        {
            return (AnatomyBarActivity)getInstanceFromParent("AnatomyBarActivity", ref _instance);
        }
    }

    #region Properties
    /// <summary>The screen where the user is</summary>
    public LocationBar Location { get; set; }

    /// <summary>Number of the configuration shown (0: none, 1: Learn)</summary>
    public int CurrentConfiguration { get; private set; }
    #endregion

    #region Control methods
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        ActivityManager.getInstance().addActivityToExceptionList(this);
        MainActivity.getInstance().onBackPress += goBack;

        Location = LocationBar.MAIN_MENU_LOC;
        MoveLeft();

        setState = State.OPENED;
        return true;
    }

    /// <summary>The bar of the main menu: neither home nor back, no configuration</summary>
    public void MoveLeft()
    {
        hideConfiguration();
        homeButton.SetActive(false);
        backButton.SetActive(false);
    }

    public void MoveRight()
    {
        homeButton.SetActive(true);
    }

    /// <summary>Home (and back), no configuration</summary>
    public void LoadHome(bool showBack = false)
    {
        hideConfiguration();
        homeButton.SetActive(true);
        backButton.SetActive(showBack);
    }

    /// <summary>Back (and home) and a configuration (0: none, 1: Learn)</summary>
    public void LoadConfiguration(bool showBack, int configuration = BarConfiguration.NONE, bool hideHome = false)
    {
        homeButton.SetActive(!hideHome);
        backButton.SetActive(showBack);

        if (configuration != CurrentConfiguration)
            hideConfiguration();
        if (configuration == BarConfiguration.LEARN)
        {
            CurrentConfiguration = configuration;
            learnConfiguration.show();
        }
    }

    /// <summary>Enables the process button of the Learn configuration for the systems that have a process</summary>
    public void handleProccessButton()
    {
        if (CurrentConfiguration == BarConfiguration.LEARN)
            learnConfiguration.handleProccessButton();
    }

    public void deselectButton(LearnBarConfiguration.buttonLearn button)
    {
        if (CurrentConfiguration != BarConfiguration.LEARN)
            return;

        if (button == LearnBarConfiguration.buttonLearn.ADD_SYSTEM)
            learnConfiguration.deselectAddSystem();
        else
            learnConfiguration.deselectedAll();
    }
    #endregion

    #region Navigation methods
    public void goHome()
    {
        if (Location == LocationBar.MAIN_MENU_LOC || isLoadingSystem())
            return;

        leaveAugmentedReality();
        // A process restores its parts of the body before the visor hides the body
        if (Location == LocationBar.PROCESS_VISOR_LOC)
            ProcessManagerActivity.getInstance().finish();
        ActivityManager.getInstance().finishAll();
        AnatomyMainMenuActivity.getInstance().init();
    }

    public void goBack()
    {
        // A popup closes first
        if (PopupActivity.instance.state == State.OPENED)
        {
            PopupActivity.instance.ClosePopup();
            return;
        }

        switch (Location)
        {
            case LocationBar.MAIN_MENU_LOC:
                break;

            case LocationBar.SYSTEM_SELECTOR_LOC:
                SystemSelectorActivity.getInstance().handleOnBack();
                break;

            case LocationBar.LEARN_VISOR_LOC:
                // What is open over the visor closes first
                if (!isLoadingSystem() && !Visor3DActivity.getInstance().handleOnBack())
                {
                    leaveAugmentedReality();
                    ActivityManager.getInstance().finishAll();
                    LoadHome(true);
                    SystemSelectorActivity.getInstance().init();
                }
                break;

            case LocationBar.PROCESS_VISOR_LOC:
                backToLearnVisor();
                break;

            case LocationBar.MENU_EXERCISE_LOC:
            case LocationBar.CONFIGURATION_LOC:
                ActivityManager.getInstance().finishAll();
                AnatomyMainMenuActivity.getInstance().init();
                break;

            case LocationBar.SETTINGS_EXERCISE_LOC:
                ActivityManager.getInstance().finishAll();
                AnatomyExerciseMenuActivity.getInstance().init();
                LoadHome();
                break;

            case LocationBar.EXERCISE_LOC:
                ExerciseManagerActivity.getInstance().finish();
                Visor3DActivity.getInstance().finish();
                SettingsExercisesActivity.getInstance().init();
                LoadConfiguration(true);
                break;
        }
    }

    // From a process back to the visor of its system
    private void backToLearnVisor()
    {
        ProcessManagerActivity.getInstance().finish();

        AnatomySharedData.TYPE_SYSTEM system = SystemSelectorActivity.getInstance().SelectedSystem;
        LoadConfiguration(true, BarConfiguration.LEARN, false);
        Location = LocationBar.LEARN_VISOR_LOC;

        MainActivity.getInstance().managerVisor.loadMainSystem(system, true);
        MainActivity.getInstance().managerVisor.manageCommon_groups();

        Visor3DActivity.getInstance().init();
        Visor3DActivity.getInstance().resetAddSystem();
        Visor3DActivity.getInstance().unfreeze();
        handleProccessButton();
    }

    // Augmented reality belongs to the visor of Learn: leaving it, the visor's camera comes back
    // (AppPlayerPrefs.AR is kept, so that the visor turns it on again)
    private void leaveAugmentedReality()
    {
        if (Platform.AR() && AugmentedRealityActivity.IsAR)
        {
            AugmentedRealityActivity.instance.toggleMode(AugmentedRealityActivity.MODE_NO_AR);
            Visor3DActivity.getInstance().attachToMarker2(false);
            Visor3DActivity.getInstance().poseBody(AugmentedRealityActivity.MODE_NO_AR);
        }
    }
    #endregion

    #region Helper methods
    // The selector is still loading its system into the visor: home and back wait for it
    private bool isLoadingSystem()
    {
        return Location == LocationBar.LEARN_VISOR_LOC && Visor3DActivity.getInstance().state != State.OPENED;
    }

    private void hideConfiguration()
    {
        if (CurrentConfiguration == BarConfiguration.LEARN)
            learnConfiguration.hide();
        CurrentConfiguration = BarConfiguration.NONE;
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        Transform barGUI = GameObject.Find("BarGUI").transform;
        homeButton = barGUI.FindChildByName("btnHome").gameObject;
        backButton = barGUI.FindChildByName("btnBack").gameObject;

        ButtonSendMessage home = homeButton.GetComponent<ButtonSendMessage>();
        home.target = gameObject;
        home.message = "homeButtonMethod";

        ButtonSendMessage back = backButton.GetComponent<ButtonSendMessage>();
        back.target = gameObject;
        back.message = "backButtonMethod";

        learnConfiguration = barGUI.FindChildByName("LearnBarConfiguration").GetComponent<LearnBarConfiguration>();
        learnConfiguration.gameObject.SetActive(false);
    }
    #endregion

    #region Event methods
    private void homeButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
        goHome();
    }

    private void backButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);
        goBack();
    }
    #endregion
}
