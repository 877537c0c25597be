/*
 * Runs a screen for choosing a body system from eight buttons. getInstance creates one component
 * and registers it with the activity manager. Its Awake finds the scene's selector GUI, binds each
 * named child button to a handler by method name, and keeps the button references so init can
 * replay their scale tweens. A press stores the chosen system, refreshes tips and process state,
 * and starts a coroutine that loads that system into the visor, opens the 3D visor and finishes
 * this screen. The back handler closes all activities and reopens the main menu.
 */
using UnityEngine;
using System.Collections;
public class SystemSelectorActivity : Activity {
    
	#region Instance and initilize methods
	
    /// <summary>
    /// Set only by getInstance, and only while it is null, so later calls reuse the same component.
    /// </summary>
    protected static SystemSelectorActivity _instance;
    private SystemSelectorGUI SystemSelector_GUI;
    private GameObject nervousButton;
    private GameObject locomotorButton;
    private GameObject muscularButton;
    private GameObject digestiveButton;
    private GameObject respiratoryButton;
    private GameObject circulatoryButton;
    private GameObject excretorButton;
    private GameObject reproductiveButton;
    private string languageSheet = "Anatomy_General";
    /// <summary>
    /// Starts as CIRCULATION_SYSTEM until a button handler assigns it. showLoading passes this
    /// field, not its own tSystem argument, to loadMainSystem, so handleButtonMethod must set it
    /// before starting the coroutine.
    /// </summary>
    private AnatomySharedData.TYPE_SYSTEM selectedSystem = AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM;
    public AnatomySharedData.TYPE_SYSTEM SelectedSystem {
        set {
            this.selectedSystem = value;
        }
        get {
            return this.selectedSystem;
        }
    }

    public static SystemSelectorActivity getInstance() {
		if(_instance == null) {
            // AddComponent on a new, active GameObject runs Awake at once, so setupGUI has filled
            // the GUI and button fields before the instance is registered.
            _instance = new GameObject("SystemSelector").gameObject.AddComponent<SystemSelectorActivity>();
			ActivityManager.getInstance().register(_instance);
			moveToActivitiesGroup(_instance);
		}
		return _instance;
	}
	
	/// <summary>
	/// Returns false without side effects while already OPENED or OPENING. Otherwise it moves the
	/// bar to the selector location, shows the GUI and restarts the button tweens.
	/// </summary>
	public override bool init() {
		if(this._state == State.OPENED || this._state == State.OPENING) {
			return false;
		}
        AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.SYSTEM_SELECTOR_LOC;
        this.SystemSelector_GUI.show();
        this.startBtnAnimations();
		this.setState = State.OPENED;
		return true;
	}
	
	public override bool finish() {
		// Mirrors init: a second close returns false and does not hide the GUI again.
		if(this._state == State.CLOSED || this._state == State.CLOSING) {
			return false;
		}
        this.SystemSelector_GUI.hide();
		this.setState = State.CLOSED;
		return true;
	}
	
	private void Awake() {
        this.setupGUI();
    }
	
	private void setupGUI () {
        // GameObject.Find only returns active objects, so the SystemSelectorGUI root must be
        // active when Awake runs, or GetComponent is called on null.
        this.SystemSelector_GUI = GameObject.Find("SystemSelectorGUI").GetComponent<SystemSelectorGUI>();

        this.nervousButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "NervousButton").gameObject;
        // The string must exactly match a handler below, and the child name must match the scene.
        // For example, the circulatory field is found as "CirculationButton", and the reproductive
        // button calls "reproductiveMethod".
        this.SystemSelector_GUI.configureButton(this.nervousButton, this.gameObject, "nervousButtonMethod");

        this.locomotorButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "LocomotorButton").gameObject;
        this.SystemSelector_GUI.configureButton(this.locomotorButton, this.gameObject, "locomotorButtonMethod");

        this.muscularButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "MuscularButton").gameObject;
        this.SystemSelector_GUI.configureButton(this.muscularButton, this.gameObject, "muscularButtonMethod");

        this.digestiveButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "DigestiveButton").gameObject;
        this.SystemSelector_GUI.configureButton(this.digestiveButton, this.gameObject, "digestiveButtonMethod");

        this.respiratoryButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "RespiratoryButton").gameObject;
        this.SystemSelector_GUI.configureButton(this.respiratoryButton, this.gameObject, "respiratoryButtonMethod");

        this.circulatoryButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "CirculationButton").gameObject;
        this.SystemSelector_GUI.configureButton(this.circulatoryButton, this.gameObject, "circulatoryButtonMethod");

        this.excretorButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "ExcretoryButton").gameObject;
        this.SystemSelector_GUI.configureButton(this.excretorButton, this.gameObject, "excretorButtonMethod");

        this.reproductiveButton = Extensions.FindChildByName(this.SystemSelector_GUI.transform, "ReproductiveButton").gameObject;
        this.SystemSelector_GUI.configureButton(this.reproductiveButton, this.gameObject, "reproductiveMethod");
    }
	
	#endregion
	
	#region Unity methods
	
	private void Start() {
    }
	
	private void Update() {
		
	}
    #endregion

    /// <summary>
    /// Each tween is reset before being enabled, so every opening replays the scale animation from
    /// its start instead of resuming at its end state.
    /// </summary>
    public void startBtnAnimations() {
        this.nervousButton.GetComponent<TweenScale>().ResetToBeginning();
        this.nervousButton.GetComponent<TweenScale>().enabled = true;

        this.locomotorButton.GetComponent<TweenScale>().ResetToBeginning();
        this.locomotorButton.GetComponent<TweenScale>().enabled = true;

        this.muscularButton.GetComponent<TweenScale>().ResetToBeginning();
        this.muscularButton.GetComponent<TweenScale>().enabled = true;

        this.digestiveButton.GetComponent<TweenScale>().ResetToBeginning();
        this.digestiveButton.GetComponent<TweenScale>().enabled = true;

        this.respiratoryButton.GetComponent<TweenScale>().ResetToBeginning();
        this.respiratoryButton.GetComponent<TweenScale>().enabled = true;

        this.circulatoryButton.GetComponent<TweenScale>().ResetToBeginning();
        this.circulatoryButton.GetComponent<TweenScale>().enabled = true;

        this.excretorButton.GetComponent<TweenScale>().ResetToBeginning();
        this.excretorButton.GetComponent<TweenScale>().enabled = true;

        this.reproductiveButton.GetComponent<TweenScale>().ResetToBeginning();
        this.reproductiveButton.GetComponent<TweenScale>().enabled = true;
    }

    // Loading Method
    private IEnumerator showLoading(AnatomySharedData.TYPE_SYSTEM tSystem, string title) {
        
        // Show the loading gui
        MainActivity.getInstance().Loading_GUI.showLoadingSystem(tSystem, true);
        // Wait 0.1s so the loading gui is shown first
        yield return new WaitForSeconds(0.1f);
        
        // Load the System Specific Configuration
        AnatomyBarActivity.instance.LoadConfiguration(true, 1, false);
        
        // The bar location is switched to the visor before the system is loaded.
        AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.LEARN_VISOR_LOC;
        MainActivity.getInstance().managerVisor.loadMainSystem(this.selectedSystem, true);
        
        // A second short wait runs before manageCommon_groups is called on what was just loaded.
        yield return new WaitForSeconds(0.1f);
        
        MainActivity.getInstance().managerVisor.manageCommon_groups();
        
        // Order: hide the selector, open the 3D visor, reset its added systems, unfreeze it,
        // update the process button, then mark this activity closed.
        this.SystemSelector_GUI.hide();
        Visor3DActivity.getInstance().init();
        Visor3DActivity.getInstance().resetAddSystem();
        Visor3DActivity.getInstance().unfreeze();
        AnatomyBarActivity.instance.handleProccessButton();
        
        this.finish();
    }
	
    /// <summary>
    /// Runs from every button handler below. The steps before StartCoroutine run immediately, and
    /// the load continues over later frames.
    /// </summary>
    private void handleButtonMethod(AnatomySharedData.TYPE_SYSTEM tSystem, string title) {
        this.selectedSystem = tSystem;

        MainActivity.getInstance().managerTips.Refresh();
        ProcessManagerActivity.getInstance().Refresh();
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button, 0f, false, 1f);

        StartCoroutine(showLoading(tSystem, title));
        // StartCoroutine runs the coroutine up to its first yield, so the loading GUI is already
        // showing when this analytics event is sent.
        Analytics.GetInstance().SendEvent("Learn", "System Selected", tSystem.ToString());
    }

    private void nervousButtonMethod() {
        // Each title is looked up in the "Anatomy_General" language sheet.
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM, Language.Get("titleNervousSystem", this.languageSheet));
    }
    
    private void locomotorButtonMethod() {
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM, Language.Get("titleLocomotorSystem", this.languageSheet));
    }
    
    private void muscularButtonMethod() {
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM, Language.Get("titleMuscularSystem", this.languageSheet));
    }
    
    private void digestiveButtonMethod() {
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM, Language.Get("titleDigestiveSystem", this.languageSheet));
    }
    
    private void respiratoryButtonMethod() {
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM, Language.Get("titleRespiratorySystem", this.languageSheet));
    }
    
    private void circulatoryButtonMethod() {
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM, Language.Get("titleCirculatorySystem", this.languageSheet));
    }

    private void excretorButtonMethod() {
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM, Language.Get("titleExcretorSystem", this.languageSheet));
    }

    private void reproductiveMethod() {
        // The reproductive button always selects REPRODUCTIVE_GIRL_SYSTEM.
        this.handleButtonMethod(AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM, Language.Get("titleReproductiveSystem", this.languageSheet));
    }

    public void handleOnBack() {
        Debug.Log("[SystemSelector][handleOnBack] ");
        // finish below is guarded by state. If finishAll has already closed this activity, that
        // call returns false without hiding the GUI again.
        ActivityManager.getInstance().finishAll();
        AnatomyMainMenuActivity.getInstance().init();
        this.finish();
    }
}
