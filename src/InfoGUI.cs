/*
 * Drives one info panel with three exclusive modes: a description panel, a tip panel, and a
 * two-page feedback bar. Awake finds every label by scene path or child name and then hides the
 * panel. showFeedBack_bar fills the bar with localized text, marks feedback as showing and sets
 * the step to 0. The next hide call turns to the second page instead of closing. The hide after
 * that clears AnatomyPlayerPrefs.feedback_info and really hides. show always switches the bar off,
 * so showFeedBack_bar turns it back on after calling show.
 */
using UnityEngine;

public class InfoGUI : Gui
{

	public GameObject feedback_bar;
	public GameObject feedback_bar_options;
	public GameObject feedback_visor;
	public GameObject feedback_system_icon;
	/// <summary>
	/// Walkthrough state for the feedback bar. stepFeedback is only ever set to 0 (when the bar is
	/// shown) or 2 (on the first hide).
	/// </summary>
	private bool isShowFeedback;
	private int stepFeedback;

	private UISprite icon_system;
	private UILabel icon_text;

	private UILabel curiosityTitle;
	private UILabel descriptionTitle;
	private UILabel descriptionText;

	private UILabel opacityTitle;
	private UILabel opacityText;

	private UILabel optionTitle0;
	private UILabel optionTitle1;
	private UILabel optionTitle2;
	private UILabel optionTitle3;
	private UILabel optionDesc0;
	private UILabel optionDesc1;
	private UILabel optionDesc2;
	private UILabel optionDesc3;

	private UIWidget optionRA;
	private UIWidget optionPose;
	private UIWidget optionProcess;

	
	public UILabel title_label;
	public UILabel descrip_label;
	public UILabel tip_title_label;
	public UILabel tip_label;

	public GameObject descrip_panel;
	public GameObject tip_panel;
	
	protected override void Awake () 
	{	
		base.Awake ();
		
		// These are absolute scene paths, so the InfoGUI object and these child names must exist
		// at load time. Otherwise Find returns null and GetComponent throws.
		title_label = GameObject.Find("InfoGUI/descrip_background/title_label").GetComponent<UILabel>();
		descrip_label = GameObject.Find("InfoGUI/descrip_background/descrip_label").GetComponent<UILabel>();
		descrip_panel = GameObject.Find ("InfoGUI/descrip_background");
		
		tip_title_label = GameObject.Find("InfoGUI/tip_background/title_label").GetComponent<UILabel>();
		tip_label = GameObject.Find("InfoGUI/tip_background/descrip_label").GetComponent<UILabel>();
		tip_panel = GameObject.Find ("InfoGUI/tip_background");

		icon_system = feedback_bar.transform.FindChildByName("system_icon").GetComponent<UISprite>();
		icon_text = icon_system.transform.FindChildByName("systemText").GetComponent<UILabel>();
		Transform visorOp = feedback_bar.transform.FindChildByName("visor_options");
		curiosityTitle = visorOp.FindChildByName ("curiositiesTitle").GetComponent<UILabel>();
		descriptionTitle = visorOp.FindChildByName("descriptionTitle").GetComponent<UILabel>();
		descriptionText = visorOp.FindChildByName("descriptionText").GetComponent<UILabel>();
		opacityTitle = visorOp.FindChildByName("opacityTitle").GetComponent<UILabel>();
		opacityText = visorOp.FindChildByName("opacityText").GetComponent<UILabel>();

		Transform barOp = feedback_bar.transform.FindChildByName("bar_options");
		// option0 is kept only as a Transform because just its labels are needed. Options 1 to 3
		// are kept as widgets because the AR and pose options are toggled by alpha.
		Transform option0 = barOp.transform.FindChildByName ("option0");
		optionProcess = barOp.transform.FindChildByName ("option1").GetComponent<UIWidget>();
		optionRA = barOp.transform.FindChildByName ("option2").GetComponent<UIWidget>();
		optionPose = barOp.transform.FindChildByName ("option3").GetComponent<UIWidget>();

		optionTitle0 = option0.transform.FindChildByName ("title").GetComponent<UILabel>();
		optionDesc0 = option0.transform.FindChildByName("description").GetComponent<UILabel>();
		optionTitle1 = optionProcess.transform.FindChildByName ("title").GetComponent<UILabel>();
		optionDesc1 = optionProcess.transform.FindChildByName("description").GetComponent<UILabel>();
		optionTitle2 = optionRA.transform.FindChildByName ("title").GetComponent<UILabel>();
		optionDesc2 = optionRA.transform.FindChildByName("description").GetComponent<UILabel>();
		optionTitle3 = optionPose.transform.FindChildByName ("title").GetComponent<UILabel>();
		optionDesc3 = optionPose.transform.FindChildByName("description").GetComponent<UILabel>();

		// isShowFeedback is still false here, so this takes the plain branch straight to
		// base.hide.
		hide ();
	}

	public override void show()
	{
		base.show();
		// This stops showDescription and showTip from ever revealing the bar. showFeedBack_bar
		// enables it again after calling show.
		feedback_bar.SetActive (false);
	}

	public override void hide()
	{
		// While feedback is showing, the first hide (step 0) sets the step to 2 and shows the
		// second page, leaving the GUI visible. The next hide records feedback_info as false and
		// closes.
		if (isShowFeedback) {
			if (stepFeedback < 2) {
				stepFeedback = 2;
				show_second_feedback ();
			} else {
				AnatomyPlayerPrefs.feedback_info = false;
				isShowFeedback = false;
				base.hide();
			}
		} else {
			isShowFeedback = false;
			base.hide();
		}
	}

	public void showDescription()
	{	
		show ();
		
		descrip_panel.SetActive (true);
		// The tween is rewound before being enabled so the scale animation replays on every call.
		descrip_panel.GetComponent<TweenScale>().ResetToBeginning();
		descrip_panel.GetComponent<TweenScale>().enabled = true;
		tip_panel.SetActive (false);
	}

	public void showTip()
	{
		show ();

		tip_panel.SetActive (true);
		tip_panel.GetComponent<TweenScale>().ResetToBeginning();
		tip_panel.GetComponent<TweenScale>().enabled = true;
		descrip_panel.SetActive (false);
	}

	public void setInfo(string title, string descrip){
		title_label.text = title.ToUpper();
		descrip_label.text = descrip.ImportantCharactersFormat("ffffff");
	}

	public void setTip(string title, string descrip){
		tip_title_label.text = title.ToUpper();
		tip_label.text = descrip.ImportantCharactersFormat("ffffff");
	}

	public void configureButtons(GameObject parent, string message){
		// The feedback bar must carry a ButtonSendMessage. Each call overwrites its target and
		// message, so the last caller wins.
		ButtonSendMessage bs = feedback_bar.GetComponent<ButtonSendMessage>();
		bs.target = parent;
		bs.message = message;
	}

	public void showFeedBack_bar(string name_iconSystem){
		show ();
		tip_panel.SetActive (false);
		descrip_panel.SetActive (false);
		feedback_bar.SetActive (true);

		//Activate correct icon for system 
		icon_system.spriteName = name_iconSystem;
		icon_text.text = Language.Get ("icon_system_feedback", "feedback_info").ToUpper ();

		curiosityTitle.text = Language.Get ("curiosity_title_feedback", "feedback_info").ToUpper ();
		descriptionTitle.text = Language.Get ("desc_title_feedback", "feedback_info").ToUpper ();
		descriptionText.text = Language.Get ("desc_text_feedback", "feedback_info");

		opacityTitle.text = Language.Get ("opacity_title_feedback", "feedback_info").ToUpper ();
		opacityText.text = Language.Get ("opacity_text_feedback", "feedback_info");

		optionTitle0.text = Language.Get ("add_system_title_feedback", "feedback_info").ToUpper ();
		optionTitle1.text = Language.Get ("process_title_feedback", "feedback_info").ToUpper ();
		optionTitle2.text = Language.Get ("ra_title_feedback", "feedback_info").ToUpper ();
		optionTitle3.text = Language.Get ("pose_title_feedback", "feedback_info").ToUpper ();
		
		optionDesc0.text = Language.Get ("add_system_text_feedback", "feedback_info");
		optionDesc1.text = Language.Get ("process_text_feedback", "feedback_info");
		optionDesc2.text = Language.Get ("ra_text_feedback", "feedback_info");
		optionDesc3.text = Language.Get ("pose_text_feedback", "feedback_info");

		// On non-AR platforms the RA and pose options are hidden by alpha 0, while their objects
		// stay active.
		if (Platform.AR ()) {
			optionPose.alpha = 1;
			optionRA.alpha = 1;
		} else {
			optionPose.alpha = 0;
			optionRA.alpha = 0;
		}
				
		
		// The first page shows the options and hides the visor and system icon.
		// show_second_feedback swaps these.
		feedback_bar_options.SetActive (true);
		feedback_visor.SetActive (false);
		feedback_system_icon.SetActive (false);
		

		// The step is reset on every call, so showing the bar again restarts the two-page
		// sequence.
		isShowFeedback = true;
		stepFeedback = 0;
	}

	public void show_second_feedback(){
		feedback_bar_options.SetActive (false);
		feedback_visor.SetActive (true);
		feedback_system_icon.SetActive (true);
	}

	public void hideFeedBack_bar(){
		// Only the bar object is deactivated. isShowFeedback is left as it is, so a later hide
		// still runs the two-step logic.
		feedback_bar.SetActive (false);
	}
}
