/*
 * Runs a camera-guided walkthrough of the body system chosen in SystemSelectorActivity.
 * init_ProcessManager prepares the scene for that system, loads a camera animator controller from
 * Resources and holds it at speed 0 until the GUI background fade finishes. After that, step
 * button presses (stepButtonMethod) and clip-end events from CameraAnimatorTrigger (handleEndPath)
 * advance a PU_Manager step counter, refresh the GUI and write the step into the animator's
 * "path_index" parameter. The onTracking and end_trip flags decide whether a press is ignored,
 * advances the walkthrough or restarts it. finish undoes the per-system scene changes and removes
 * the handlers that init added, so init and finish must be called in pairs.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProcessManagerActivity : Activity
{
	#region Instance
	/// <summary>
	/// Lazily filled singleton; the !_instance test uses Unity's object truth test, so a destroyed
	/// component also counts as missing.
	/// </summary>
	protected static ProcessManagerActivity _instance = null;
	#endregion
	#region DEFINITIONS
	private ProcessManagerGUI ProcessManager_GUI;
	private PU_Manager managerPUs;

	private RuntimeAnimatorController animatorRuntimeCamera;
	private GameObject object_system;

	/// <summary>
	/// While true, stepButtonMethod ignores presses; set by init_ProcessManager for the nervous and
	/// circulation systems and cleared by handleEndPath and reset.
	/// </summary>
	private bool onTracking = false;
	/// <summary>
	/// Set when Next_Step reports true; the next accepted press then calls reset and redraws
	/// instead of advancing.
	/// </summary>
	private bool end_trip = false;

	/// <summary>
	/// Localisation sheet passed to Language.Get for the walkthrough titles.
	/// </summary>
	private string  sheet = "Anatomy_General";

	private  Animator animator_camera;
	private CameraAnimatorTrigger camTrigger;
	#endregion

	#region PUBLIC_METHODS
	/// <summary>
	/// AddComponent runs Awake at once on the new active GameObject, so the GUI and camera
	/// references exist before the instance is registered.
	/// </summary>
	public static ProcessManagerActivity getInstance(){
		if (!_instance) {
			_instance = new GameObject ("ProcessManager").AddComponent< ProcessManagerActivity>();	
			ActivityManager.getInstance ().register (_instance);
			moveToActivitiesGroup (_instance);
		}
		return _instance;	
	}

	/// <summary>
	/// Returns false if the activity is already open or opening, or if init_ProcessManager rejects
	/// the selected system; in that case no handlers are added and the state is unchanged.
	/// </summary>
	public override bool init(){
		if(_state == State.OPENED || _state == State.OPENING){
			return false;
		}
		// unfreeze sets the animator speed to 1 here, but init_ProcessManager then sets it back to
		// 0 until the fade ends.
		unfreeze (); 
		if (init_ProcessManager ()) {
			ProcessManager_GUI.show ();
			// When the background fade finishes, onEndFadeoutBackground starts the camera
			// animation; finish removes this delegate again.
			EventDelegate.Add (ProcessManager_GUI.BackgroundFadeOut.onFinished, new EventDelegate.Callback (this.onEndFadeoutBackground));

			// Each end of a camera clip goes to handleEndPath; the state check above keeps this
			// from being added twice before finish.
			camTrigger.OnEndClip += handleEndPath;
			// STATES
			AnatomyBarActivity.instance.Location = AnatomyBarActivity.LocationBar.PROCESS_VISOR_LOC;
			setState = State.OPENED;
			return true;
		}else {
			return false;
		}
	}

	public override bool finish(){
		if(_state == State.CLOSED || _state == State.CLOSING){
			return false;
		}
		// The branch uses the current selection, so it undoes the setup that init_ProcessManager
		// did for the same system.
		AnatomySharedData.TYPE_SYSTEM tSel = SystemSelectorActivity.getInstance ().SelectedSystem;
		switch (tSel) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			camTrigger.onCloseMouth ();

			MainActivity.getInstance ().managerVisor.SwitchMouth (false);
			MainActivity.getInstance ().managerVisor.SwitchTeeth (false);

			camTrigger.onHideBacteries ();
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			MainActivity.getInstance ().managerVisor.SwitchCirculation (false);
			MainActivity.getInstance ().managerVisor.SwitchLungs (true);
			MainActivity.getInstance ().managerVisor.respiratory_system_group.SetActive(false);
			camTrigger.onHideBlood ();
			camTrigger.onHeartBeatStopSound ();

			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			MainActivity.getInstance().managerVisor.skeletal_system_group.transform.FindChild("skull").gameObject.SetActive(true);
			MainActivity.getInstance ().managerVisor.skeletal_system_group.SetActive (false);
			MainActivity.getInstance ().managerVisor.removeLinkedSystem (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM);
			camTrigger.onHideCandle ();
			camTrigger.onHideNervousParticle ();
			break;

		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			camTrigger.onHideOxigen ();
			MainActivity.getInstance ().managerVisor.showEsophagus (false);
			camTrigger.onShowPleura();
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			camTrigger.onShowKidenyExcretory ();
			break;
		}
		SoundManagerActivity.instance.StopAllSounds ();
		// Shows again the skin that init_ProcessManager hid; the "AR" language uses the neutral
		// skin object.
		if (AppPlayerPrefs.language == "AR") {
			MainActivity.getInstance ().managerVisor.skin_girl_neutral.SetActive (true);
		} else {
			MainActivity.getInstance ().managerVisor.skin_girl.SetActive (true);
		}
		// Clearing the controller stops the path animation, and switchMainCameras(false) reverses
		// the true set at init.
		animator_camera.runtimeAnimatorController = null;
		MainActivity.getInstance().switchMainCameras (false);
		ProcessManager_GUI.hide ();
		EventDelegate.Remove (ProcessManager_GUI.BackgroundFadeOut.onFinished, new EventDelegate.Callback (this.onEndFadeoutBackground));
		camTrigger.OnEndClip -= handleEndPath;
		setState = State.CLOSED;
		return true;
	}

	/// <summary>
	/// Besides the base freeze, this pauses the camera path by setting the animator speed to 0.
	/// </summary>
	public override void freeze(){
		base.freeze ();
		if (animator_camera != null) {
			animator_camera.speed = 0f;
		}
	}

	/// <summary>
	/// Resumes the camera path at normal speed together with the base unfreeze.
	/// </summary>
	public override void unfreeze(){
		base.unfreeze ();
		if (animator_camera != null) {
			animator_camera.speed = 1f;
		}
	}


	/// <summary>
	/// Step buttons call stepButtonMethod by name on this GameObject; the animator and trigger must
	/// be present on MainActivity's mainCamera_path.
	/// </summary>
	void Awake()
	{
		ProcessManager_GUI = GameObject.Find ("ProcessManagerGUI").GetComponent<ProcessManagerGUI> ();
		ProcessManager_GUI.configureAllButtons (transform.gameObject,"stepButtonMethod");
		managerPUs = new PU_Manager ();
		animator_camera = MainActivity.getInstance ().mainCamera_path.GetComponent<Animator> ();
		camTrigger = MainActivity.getInstance ().mainCamera_path.GetComponent<CameraAnimatorTrigger> ();
	}

	void Start () {
		
	}

	public void Refresh(){
		managerPUs.Refresh ();
	}
	#endregion

	#region PRIVATE_METHODS

	 /// <summary>
	 /// Builds the Resources path from the selected system, for example respiratory gives
	 /// "CameraAnimations/Respiratory_path/respiratory_path". Systems with no case, such as
	 /// muscular or skeletal, reach default, which returns false without touching the scene.
	 /// </summary>
	 public bool  init_ProcessManager(){
		bool ok = false;
		AnatomySharedData.TYPE_SYSTEM tSel = SystemSelectorActivity.getInstance ().SelectedSystem;
		string path_runtimeAnimator_camera = "CameraAnimations/";// Nombre de la carpeta
		switch (tSel) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			path_runtimeAnimator_camera += "Digestive_path/digestive_path";// nombre de la animación
			ok = true;
			MainActivity.getInstance ().managerVisor.SwitchMouth (true);
			MainActivity.getInstance ().managerVisor.SwitchTeeth (true);
				camTrigger.onCloseMouth ();
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			path_runtimeAnimator_camera += "Respiratory_path/respiratory_path";// nombre de la animación
			ok = true;
			MainActivity.getInstance ().managerVisor.showEsophagus (true);
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			path_runtimeAnimator_camera += "Circulation_path/circulation_path";// nombre de la animación
			ok = true;
			MainActivity.getInstance ().managerVisor.SwitchCirculation (true);
				break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			path_runtimeAnimator_camera += "Excretory_path/excretory_path";// nombre de la animación
			ok = true;
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			path_runtimeAnimator_camera += "Nervous_path/nervous_path";// nombre de la animación
			MainActivity.getInstance ().managerVisor.skeletal_system_group.SetActive (true);
			MainActivity.getInstance().managerVisor.skeletal_system_group.transform.FindChild("skull").gameObject.SetActive(false);
			MainActivity.getInstance ().managerVisor.addLinkedSystem (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM);
			camTrigger.onShowCandle ();
			camTrigger.onShowNervousParticle ();
			ok = true;
			break;
		default:
			path_runtimeAnimator_camera += "Digestive_path/digestive_path";// nombre de la animación
			ok = false;
			break;
		}
		if (ok) {
			if(AppPlayerPrefs.language == "AR"){
				MainActivity.getInstance ().managerVisor.skin_girl_neutral.SetActive(false);
			}
			else{
				MainActivity.getInstance ().managerVisor.skin_girl.SetActive (false);
			}
			MainActivity.getInstance().switchMainCameras (true);
			// Instantiate gives the camera a copy of the loaded controller, not the shared asset.
			animatorRuntimeCamera  = (RuntimeAnimatorController)Object.Instantiate (Resources.Load (path_runtimeAnimator_camera));
			// Step 0 is written to "path_index" and the speed is set to 0, so the path waits at
			// its start until onEndFadeoutBackground sets the speed to 1.
			managerPUs.Current_Step = 0;
			animator_camera.runtimeAnimatorController = animatorRuntimeCamera;
			animator_camera.SetInteger ("path_index",managerPUs.Current_Step);
			if (animator_camera != null) {
				animator_camera.speed = 0f; //Quitar velocidad
			}
			managerPUs.Setup_System (tSel);
			setupTitleProccess (tSel);
			ProcessManager_GUI.setupGUISystem (tSel);
			setup_info_trip ();
			// For these two systems the first advance waits for a clip to end: the button starts
			// disabled and onTracking blocks presses until handleEndPath runs. Other systems
			// accept a press right away.
			if (tSel == AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM || tSel == AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM) {
				//Inicia desactivado
				ProcessManager_GUI.enable_step_button (false);
				onTracking = true;
			} else {
				//Inicia activado
				ProcessManager_GUI.enable_step_button (true);
				onTracking = false;
			}
			ProcessManager_GUI.setup_title_arrow (false);
		}
	
		return ok;
	}

	void onEndFadeoutBackground(){
		if (animator_camera != null) {
			animator_camera.speed = 1f; //Poner Velocidad
		}
	}

	/// <summary>
	/// Called from camTrigger.OnEndClip. It re-enables the step button and advances PU_Manager; a
	/// true result marks the trip as ended and shows the title arrow.
	/// </summary>
	public void handleEndPath()
	{
		onTracking = false;
		ProcessManager_GUI.enable_step_button (true);
		if(managerPUs.Next_Step()){
			end_trip = true;
			ProcessManager_GUI.setup_title_arrow (true);
			
		}else{
			end_trip= false;
			ProcessManager_GUI.setup_title_arrow (false);
		}
	}

	/// <summary>
	/// Maps the system to its localisation key; a system with no case here leaves the current title
	/// unchanged.
	/// </summary>
	void setupTitleProccess(AnatomySharedData.TYPE_SYSTEM tSystem){
		switch(tSystem){
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			ProcessManager_GUI.set_title (Language.Get("titleNervousSystem",sheet));
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			ProcessManager_GUI.set_title (Language.Get("titleCirculatorySystem",sheet));
			break;
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			ProcessManager_GUI.set_title (Language.Get("titleDigestiveSystem",sheet));
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			ProcessManager_GUI.set_title (Language.Get("titleExcretorSystem",sheet));
			break;
		case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:
			ProcessManager_GUI.set_title (Language.Get("titleMuscularSystem",sheet));
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			ProcessManager_GUI.set_title (Language.Get("titleRespiratorySystem",sheet));
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			ProcessManager_GUI.set_title (Language.Get("titleDigestiveSystem",sheet));
			break;
		}
	}

	/// <summary>
	/// Shows a 1-based step label, so Current_Step 0 with N_Steps 5 is shown as step 1 of 5.
	/// </summary>
	void setup_info_trip(){
		managerPUs.Refresh ();
		ProcessManager_GUI.set_description (managerPUs.Current_system.Description);
		ProcessManager_GUI.setup_title_step (managerPUs.Current_Step + 1,managerPUs.N_Steps);
	}

	/// <summary>
	/// Restarts the system in PU_Manager, clears both flags and rewinds and re-enables the
	/// background fade so that it plays again from its start.
	/// </summary>
	void reset(){

		managerPUs.Reset_System ();
		end_trip = false;
		onTracking = false;
		ProcessManager_GUI.setup_title_arrow (false);
		ProcessManager_GUI.BackgroundFadeOut.ResetToBeginning ();
		ProcessManager_GUI.BackgroundFadeOut.enabled = true;
		SoundManagerActivity.instance.StopAllSounds ();
		ProcessManager_GUI.setupGUISystem ( SystemSelectorActivity.getInstance ().SelectedSystem);
	
	}

	public void Update () {
	}

	/// <summary>
	/// Brings the GUI and the animator's "path_index" to the current step; enablePoint is only
	/// called for steps after the first.
	/// </summary>
	void setupProcessGUI(){
		ProcessManager_GUI.set_description (managerPUs.Current_system.Description);
		ProcessManager_GUI.setup_title_step (managerPUs.Current_Step + 1,managerPUs.N_Steps);
		animator_camera.SetInteger ("path_index",managerPUs.Current_Step);
		if(managerPUs.Current_Step>0){
			ProcessManager_GUI.enablePoint(managerPUs.Current_Step,SystemSelectorActivity.getInstance().SelectedSystem);
		}

	}

	/// <summary>
	/// At step 0 a press advances first; if Next_Step reports the end at once, the walkthrough is
	/// reset and redrawn. Otherwise the new step is shown. The button stays disabled until
	/// handleEndPath enables it again.
	/// </summary>
	void stepButtonMethod(){
		if(!onTracking){
			if (!end_trip) {
				SoundManagerActivity.instance.PlaySound (SoundManagerActivity.button,0f,false,1f);
				ProcessManager_GUI.enable_step_button (false);
				ProcessManager_GUI.setup_title_arrow (false);
				if(managerPUs.Current_Step == 0){
					if(managerPUs.Next_Step()){
						end_trip = true;
						reset();
						setupProcessGUI();
						ProcessManager_GUI.processTextArab ();

					}else{
						end_trip= false;			
					}
				}
				if(!end_trip){
					setupProcessGUI ();
					ProcessManager_GUI.processTextArab ();
				}
			} else {
				// A press after the end restarts the walkthrough from the system's first step.
				reset ();
				setupProcessGUI ();
				}
		}
	}
	#endregion
}
