/*
 * A panel of body-system buttons. Awake anchors it to the GUI camera, caches the title and eight
 * button labels by child name, and hides it. refresh writes localized, uppercased text, and show
 * reports the screen to analytics. configureButton points a button's ButtonSendMessage at a
 * controller method. disableSystem greys out one system's button and blocks its clicks, finding it
 * by a name built from the system type.
 */
using UnityEngine;
using System;

public class SystemSelectorGUI : Gui {

	private string languageSheet = "Anatomy_General";
	
	private UILabel titleLabel;

	private UILabel lblTitle;
	private UILabel lblnervous;
	private UILabel lbllocomotor;
	private UILabel lblmuscular;
	private UILabel lbldigestive;
	private UILabel lblrespiratory;
	private UILabel lblcirculatory;
	private UILabel lblexcretor;
	private UILabel lblreproductive;



	protected override void Awake(){
		base.Awake();

		// set anchor
		GameObject realRoot = NGUITools.GetRoot(this.gameObject);
		GameObject cameraRoot = realRoot.transform.FindChild("Camera").gameObject;
				
		UIPanel panelSetAnchor = this.GetComponent<UIPanel>();
		// All offsets are zero here, while SettingsExercisesGUI uses 65 for the first one.
		panelSetAnchor.SetAnchor(cameraRoot,0,0,0,0);


		// Resolves the same child path as lblTitle, so both fields refer to one label; refresh
		// writes through lblTitle.
		titleLabel = base.transform.FindChildByName("BarTitle").FindChildByName("textLabel").GetComponent<UILabel>();


		lblTitle = transform.FindChildByName("BarTitle").FindChildByName("textLabel").GetComponent<UILabel>();
		lblnervous = transform.FindChildByName("NervousButton").FindChildByName("textLabel").GetComponent<UILabel>();
		lbllocomotor = transform.FindChildByName("LocomotorButton").FindChildByName("textLabel").GetComponent<UILabel>();
		lblmuscular = transform.FindChildByName("MuscularButton").FindChildByName("textLabel").GetComponent<UILabel>();
		lbldigestive = transform.FindChildByName("DigestiveButton").FindChildByName("textLabel").GetComponent<UILabel>();
		lblrespiratory = transform.FindChildByName("RespiratoryButton").FindChildByName("textLabel").GetComponent<UILabel>();
		lblcirculatory = transform.FindChildByName("CirculationButton").FindChildByName("textLabel").GetComponent<UILabel>();
		lblexcretor = transform.FindChildByName("ExcretoryButton").FindChildByName("textLabel").GetComponent<UILabel>();
		lblreproductive = transform.FindChildByName("ReproductiveButton").FindChildByName("textLabel").GetComponent<UILabel>();



		
		hide();


	}

	public void Start(){
	}
	
	public override void show ()
	{
		base.show();
		
		// Every show sends a "System Selector" screen event.
		Analytics.GetInstance().SendScreen("System Selector");
	}
	
	public override void refresh ()
	{
		base.refresh ();
		
		// Label text is set only here, so it stays as authored until the first refresh.
		lblTitle.text = Language.Get("titleSelectSystem",languageSheet).ToUpper();
		lblnervous.text = Language.Get("titleNervousSystem",languageSheet).ToUpper();
		lbllocomotor.text = Language.Get("titleLocomotorSystem",languageSheet).ToUpper();
		lblmuscular.text = Language.Get("titleMuscularSystem",languageSheet).ToUpper();
		lbldigestive.text = Language.Get("titleDigestiveSystem",languageSheet).ToUpper();
		lblrespiratory.text = Language.Get("titleRespiratorySystem",languageSheet).ToUpper();
		lblcirculatory.text = Language.Get("titleCirculatorySystem",languageSheet).ToUpper();
		lblexcretor.text = Language.Get("titleExcretorSystem",languageSheet).ToUpper();

		lblreproductive.text = Language.Get("titleReproductiveSystem",languageSheet).ToUpper();

	}

	 /// <summary>
	 /// Builds scene-wide paths from the system name: if getNameSystem returned "Muscular", the
	 /// sprite path would be "MuscularButton/imgSprite". So button objects must be named after that
	 /// result plus "Button".
	 /// </summary>
	 void disableSystem(AnatomySharedData.TYPE_SYSTEM system){

		String sys_name = AnatomySharedData.getNameSystem(system);

		// Image, shadow and text get progressively darker greys (120, 80, 50) at full alpha.
		GameObject.Find(sys_name + "Button/imgSprite").GetComponent<UISprite>().color = new Color32(120, 120, 120, 255);
		GameObject.Find(sys_name + "Button/shadowSprite").GetComponent<UISprite>().color = new Color32(80, 80, 80, 255);
		GameObject.Find(sys_name + "Button/textLabel").GetComponent<UILabel>().color = new Color32(50, 50, 50, 255);

		// Without its collider the button no longer receives clicks.
		GameObject.Find(sys_name + "Button").GetComponent<BoxCollider>().enabled = false;
	}
	
	public override void hide ()
	{
		base.hide ();
	}

	/// <summary>
	/// The button must carry a ButtonSendMessage; a click then sends method to parent.
	/// </summary>
	public void configureButton(GameObject whichButton, GameObject parent, string method) {
		whichButton.GetComponent<ButtonSendMessage>().target = parent;
		whichButton.GetComponent<ButtonSendMessage>().message = method;
	}
}
