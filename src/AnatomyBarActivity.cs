using System.Collections.Generic;
using UnityEngine;

/// <summary>Manager activity <c>AnatomyBarActivity</c> of the bottom bar</summary>
/// <remarks>The bar ("BarGUI") holds the home button ("btnHome"), the back button ("btnBack") and
/// the configuration of the current screen (<see cref="BarConfiguration"/>; 1 is
/// <see cref="LearnBarConfiguration"/>, 0 none). Each screen tells the bar where the user is
/// (<see cref="Location"/>): home goes to the main menu; back, and the device's back key (through
/// <see cref="MainActivity.onBackPress"/>), go one screen up from there. It lives all the time (it
/// is in the exception list of the <see cref="ActivityManager"/>).</remarks>
public class AnatomyBarActivity : Activity
{
    #region Variables
    protected static Activity _instance;

    /// <summary>
    /// The screens of the application, as the bar knows them
    /// </summary>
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

    private LocationBar location = LocationBar.MAIN_MENU_LOC;

    // GUI
    private GameObject barGUI;
    private GameObject homeButton;
    private GameObject backButton;

    // Configurations of the bar by their number
    private Dictionary<int, BarConfiguration> configurations = new Dictionary<int, BarConfiguration>();
    private LearnBarConfiguration learnConfiguration;
    private int currentConfiguration = BarConfiguration.NONE;
    #endregion

    /// <summary>
    /// Gets the AnatomyBarActivity singleton instance
    /// </summary>
    public static AnatomyBarActivity instance
    {
        get
        {
            return (AnatomyBarActivity)getInstanceFromParent("AnatomyBarActivity", ref _instance);
        }
    }

    #region Properties
    /// <summary>
    /// The screen where the user is
    /// </summary>
    public LocationBar Location
    {
        get { return location; }
        set { location = value; }
    }

    /// <summary>
    /// Number of the configuration shown (0: none)
    /// </summary>
    public int CurrentConfiguration
    {
        get { return currentConfiguration; }
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Method to initialize activity: the bar of the main menu, and the device's back key
    /// </summary>
    /// <returns>boolean</returns>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        ActivityManager.getInstance().addActivityToExceptionList(this);
        MainActivity.getInstance().onBackPress += handleBack;

        barGUI.SetActive(true);
        location = LocationBar.MAIN_MENU_LOC;
        MoveLeft();

        setState = State.OPENED;
        return true;
    }

    /// <summary>
    /// Method to finish activity
    /// </summary>
    /// <returns>boolean</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        MainActivity.getInstance().onBackPress -= handleBack;
        hideConfiguration();
        barGUI.SetActive(false);

        setState = State.CLOSED;
        return true;
    }

    /// <summary>
    /// The bar of the main menu: neither home nor back, no configuration
    /// </summary>
    public void MoveLeft()
    {
        hideConfiguration();
        homeButton.SetActive(false);
        backButton.SetActive(false);
    }

    /// <summary>
    /// The bar of the screens below the main menu: the home button shows
    /// </summary>
    public void MoveRight()
    {
        homeButton.SetActive(true);
    }

    /// <summary>
    /// The bar with home (and back) and no configuration
    /// </summary>
    /// <param name="showBack">whether the back button shows</param>
    public void LoadHome(bool showBack = false)
    {
        hideConfiguration();
        homeButton.SetActive(true);
        backButton.SetActive(showBack);
    }

    /// <summary>
    /// The bar with back (and home) and a configuration
    /// </summary>
    /// <param name="showBack">whether the back button shows</param>
    /// <param name="configuration">number of the configuration (0: none, 1: Learn)</param>
    /// <param name="hideHome">whether the home button is hidden</param>
    public void LoadConfiguration(bool showBack, int configuration = BarConfiguration.NONE, bool hideHome = false)
    {
        homeButton.SetActive(!hideHome);
        backButton.SetActive(showBack);

        if (configuration != currentConfiguration)
            hideConfiguration();

        BarConfiguration barConfiguration;
        if (configurations.TryGetValue(configuration, out barConfiguration))
        {
            currentConfiguration = configuration;
            barConfiguration.show();
        }
        else
        {
            currentConfiguration = BarConfiguration.NONE;
        }
    }

    /// <summary>
    /// Enables the process button of the Learn configuration for the systems that have a process
    /// </summary>
    public void handleProccessButton()
    {
        if (currentConfiguration == BarConfiguration.LEARN && learnConfiguration.isShown)
            learnConfiguration.handleProccessButton();
    }

    /// <summary>
    /// Deselects a button of the Learn configuration
    /// </summary>
    /// <param name="button">the button</param>
    public void deselectButton(LearnBarConfiguration.buttonLearn button)
    {
        if (currentConfiguration != BarConfiguration.LEARN || !learnConfiguration.isShown)
            return;

        if (button == LearnBarConfiguration.buttonLearn.ADD_SYSTEM)
            learnConfiguration.deselectAddSystem();
        else
            learnConfiguration.deselectedAll();
    }
    #endregion

    #region Navigation methods
    /// <summary>
    /// Goes to the main menu from any screen
    /// </summary>
    public void goHome()
    {
        if (location == LocationBar.MAIN_MENU_LOC || isLoadingSystem())
            return;

        leaveAugmentedReality();
        // A process restores its parts of the body before the visor hides the body
        if (location == LocationBar.PROCESS_VISOR_LOC)
            ProcessManagerActivity.getInstance().finish();
        ActivityManager.getInstance().finishAll();
        AnatomyMainMenuActivity.getInstance().init();
    }

    /// <summary>
    /// Goes one screen up from the current <see cref="Location"/>
    /// </summary>
    public void goBack()
    {
        // A popup closes first
        if (PopupActivity.instance.state == State.OPENED)
        {
            PopupActivity.instance.ClosePopup();
            return;
        }

        switch (location)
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
        location = LocationBar.LEARN_VISOR_LOC;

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
        return location == LocationBar.LEARN_VISOR_LOC && Visor3DActivity.getInstance().state != State.OPENED;
    }

    private void hideConfiguration()
    {
        BarConfiguration barConfiguration;
        if (configurations.TryGetValue(currentConfiguration, out barConfiguration))
            barConfiguration.hide();
        currentConfiguration = BarConfiguration.NONE;
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        barGUI = GameObject.Find("BarGUI");
        homeButton = barGUI.transform.FindChildByName("btnHome").gameObject;
        backButton = barGUI.transform.FindChildByName("btnBack").gameObject;

        ButtonSendMessage home = homeButton.GetComponent<ButtonSendMessage>();
        home.target = gameObject;
        home.message = "homeButtonMethod";

        ButtonSendMessage back = backButton.GetComponent<ButtonSendMessage>();
        back.target = gameObject;
        back.message = "backButtonMethod";

        learnConfiguration = barGUI.transform.FindChildByName("LearnBarConfiguration").GetComponent<LearnBarConfiguration>();
        configurations[BarConfiguration.LEARN] = learnConfiguration;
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

    // The device's back key
    private void handleBack()
    {
        goBack();
    }
    #endregion
}
