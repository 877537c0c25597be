/*
 * Runs an exercise settings panel with six body-system buttons, an accept button, and two popups
 * with up/down selectors for answer time and question count. Each system has a normal button and
 * an AR variant, and every method that touches them chooses the set by whether
 * AppPlayerPrefs.language is "AR". A controller wires clicks to its own methods through the three
 * configure methods, which set ButtonSendMessage target and message. It then pushes values back
 * through setTimer, setNumberQuestions, alignValues and the selector switches. Start must run
 * before the configure methods, and configurePopupButtons and configureAllButtons before the
 * methods that use what they cache.
 */
using UnityEngine;
using System;

public class SettingsExercisesGUI : Gui {
	private UILabel lblTitle;
	private GameObject panelTestFind;
	
	private UILabel lblnervous;
	private UILabel lblSkeletal;
	private UILabel lblmuscular;
	private UILabel lbldigestive;
	private UILabel lblrespiratory;
	private UILabel lblexcretor;

	/// <summary>
	/// AR-variant labels; setupTitles writes them only when the language is "AR", and the normal
	/// labels otherwise.
	/// </summary>
	private UILabel lblnervousAR;
	private UILabel lblSkeletalAR;
	private UILabel lblmuscularAR;
	private UILabel lbldigestiveAR;
	private UILabel lblrespiratoryAR;
	private UILabel lblexcretorAR;

	private GameObject respiratoryButton;
	private GameObject respiratoryButtonAR;
	private GameObject skeletalButton;
	private GameObject skeletalButtonAR;
	private GameObject muscularButton;
	private GameObject muscularButtonAR;
	private GameObject digestiveButton;
	private GameObject digestiveButtonAR;
	private GameObject excretoryButton;
	private GameObject excretoryButtonAR;
	private GameObject nervousButton;
	private GameObject nervousButtonAR;

	private UILabel lbltitlSystems;
	private UILabel lbltitlTimerAnswer;
	private UILabel lbltitlNQuestions;
	private UILabel lbltitlTimerAnswerPopup;
	private UILabel lbltitlNQuestionsPopup;
	private UILabel lbltitlBtnAcept;

	/// <summary>
	/// The main-button labels are cached in configurePopupButtons, and the popup labels in Start;
	/// alignValues copies popup text into the main labels.
	/// </summary>
	private UILabel lblTextTimerAnswer;
	private UILabel lblTextNQuestions;
	private UILabel lblTextTimerAnswerPopup;
	private UILabel lblTextNQuestionsPopup;

	/// <summary>
	/// Assigned only in configureAllButtons, so the four selector methods need that call first.
	/// </summary>
	private UISprite spriteUpTimer;
	private UISprite spriteDownTimer;
	private UISprite spriteUpNQuestions;
	private UISprite spriteDownNQuestion;

	/// <summary>
	/// Public, but Start overwrites both with the children found by name.
	/// </summary>
	public GameObject popupTimer;
	public GameObject popupNQuestions;

	/// <summary>
	/// Cached in configureAllButtons; blockAceptButton and unBlockAceptButton depend on it.
	/// </summary>
	private GameObject acceptButton;

	private string languageSheetFigures = "Anatomy_General";

	/// <summary>
	/// Stored in 0–255 units and divided by 255 when applied, so 251,121,21,255 becomes about
	/// 0.98,0.47,0.08,1.
	/// </summary>
	private Color colorEnableSelector = new Color(251.0f,121.0f,21.0f,255.0f);
	private Color colorDisableSelector = new Color(127.0f,127.0f,127.0f,255.0f);




	protected override void Awake(){
		base.Awake();

		// set anchor
		GameObject realRoot = NGUITools.GetRoot(this.gameObject);
		// The panel is anchored to the Camera child of the NGUI root.
		GameObject cameraRoot = realRoot.transform.FindChild("Camera").gameObject;

		// Found by a scene-wide path here, not by child name in Start, unlike the other labels;
		// setupTitles writes it.
		lbltitlTimerAnswer = GameObject.Find("panelTimeAnswer/title").GetComponent<UILabel>();


		UIPanel panelSetAnchor = this.GetComponent<UIPanel>();
		// The first offset is 65 and the rest 0, while SystemSelectorGUI anchors with all zeros.
		panelSetAnchor.SetAnchor(cameraRoot,65,0,0,0);
		
		// Hiding here makes the panel start hidden.
		hide();


	}

	void Start(){
		// The popup and panel lookups must come first, because the later searches start from those
		// objects.
		lblTitle = transform.FindChildByName("title").GetComponent<UILabel>();

		popupTimer = transform.FindChildByName("PopupTimer").gameObject;
		popupNQuestions = transform.FindChildByName("PopupNumberQuestions").gameObject;
		panelTestFind = transform.FindChildByName("PanelFindTestExercise").gameObject;


		// values system texts
		Transform panelSystems = panelTestFind.transform.FindChildByName("panelSystems");
		lbltitlSystems = panelSystems.FindChildByName("title").GetComponent<UILabel>();
		Transform panelNQuestions = panelTestFind.transform.FindChildByName("panelNumberExercises");
		lbltitlNQuestions = panelNQuestions.FindChildByName("title").GetComponent<UILabel>();

		// Values poppup timer, questions
		Transform popupTimerContent = popupTimer.transform.FindChildByName("ContentPopup");
		lbltitlTimerAnswerPopup = popupTimerContent.FindChildByName("title").GetComponent<UILabel>();
		Transform popupNQuestionsContent = popupNQuestions.transform.FindChildByName("ContentPopup");	
		lbltitlNQuestionsPopup = popupNQuestionsContent.FindChildByName("title").GetComponent<UILabel>();

		//Label texts popups
		Transform popupTimerContentSelector = popupTimerContent.FindChildByName("selector");
		lblTextTimerAnswerPopup = popupTimerContentSelector.FindChildByName("title").GetComponent<UILabel>();
		Transform popupNQuestionsContentSelector = popupNQuestionsContent.FindChildByName("selector");
		lblTextNQuestionsPopup = popupNQuestionsContentSelector.FindChildByName("title").GetComponent<UILabel>();

		// Values Buttons
		Transform panelBtnAcpt = panelTestFind.transform.FindChildByName("aceptButton");
		lbltitlBtnAcept = panelBtnAcpt.FindChildByName("title").GetComponent<UILabel>();
		
		

		//Buttons for systems
		respiratoryButton = panelSystems.FindChildByName("RespiratorySystem").gameObject;
		respiratoryButtonAR = panelSystems.FindChildByName("RespiratorySystemAR").gameObject;
		skeletalButton = panelSystems.FindChildByName("SkeletalSystem").gameObject;
		skeletalButtonAR = panelSystems.FindChildByName("SkeletalSystemAR").gameObject;
		muscularButton = panelSystems.FindChildByName("MuscularSystem").gameObject;
		muscularButtonAR = panelSystems.FindChildByName("MuscularSystemAR").gameObject;
		digestiveButton = panelSystems.FindChildByName("DigestiveSystem").gameObject;
		digestiveButtonAR = panelSystems.FindChildByName("DigestiveSystemAR").gameObject;
		excretoryButton = panelSystems.FindChildByName("ExcretorySystem").gameObject;
		excretoryButtonAR = panelSystems.FindChildByName("ExcretorySystemAR").gameObject;
		nervousButton = panelSystems.FindChildByName("Central_NervousSystem").gameObject;
		nervousButtonAR = panelSystems.FindChildByName("Central_NervousSystemAR").gameObject;
		
		
		// Values Panel exercises
		lblSkeletal = panelSystems.FindChildByName("SkeletalSystem").FindChildByName("title").GetComponent<UILabel>();
		lblmuscular = panelSystems.FindChildByName("MuscularSystem").FindChildByName("title").GetComponent<UILabel>();
		lbldigestive = panelSystems.FindChildByName("DigestiveSystem").FindChildByName("title").GetComponent<UILabel>();
		lblrespiratory = panelSystems.FindChildByName("RespiratorySystem").FindChildByName("title").GetComponent<UILabel>();
		lblexcretor = panelSystems.FindChildByName("ExcretorySystem").FindChildByName("title").GetComponent<UILabel>();
		lblnervous = panelSystems.FindChildByName("Central_NervousSystem").FindChildByName("title").GetComponent<UILabel>();

		lblnervousAR= panelSystems.FindChildByName("Central_NervousSystemAR").FindChildByName("title").GetComponent<UILabel>();
		lblSkeletalAR= panelSystems.FindChildByName("SkeletalSystemAR").FindChildByName("title").GetComponent<UILabel>();
		lblmuscularAR= panelSystems.FindChildByName("MuscularSystemAR").FindChildByName("title").GetComponent<UILabel>();
		lbldigestiveAR= panelSystems.FindChildByName("DigestiveSystemAR").FindChildByName("title").GetComponent<UILabel>();
		lblrespiratoryAR= panelSystems.FindChildByName("RespiratorySystemAR").FindChildByName("title").GetComponent<UILabel>();
		lblexcretorAR= panelSystems.FindChildByName("ExcretorySystemAR").FindChildByName("title").GetComponent<UILabel>();

		// Titles are written only after every label above is found; refresh writes them again
		// later.
		setupTitles();






	}

	public override void show ()
	{
		base.show ();

		// Each show clears the selection highlights for the current language set.
		resetAll();
	}

	public override void refresh ()
	{
		base.refresh ();

		setupTitles();
	}
	
	public override void hide ()
	{
		base.hide ();
	}

	private void setupTitles(){
		// Each text is looked up by key in the Anatomy_General sheet and uppercased.
		lblTitle.text = Language.Get("titleSettingExercsise",languageSheetFigures).ToUpper();
		lbltitlSystems.text = Language.Get("titleSettingExercsiseSystem",languageSheetFigures).ToUpper();
		lbltitlTimerAnswer.text = Language.Get("titleSettingExercsiseTimeAnswers",languageSheetFigures).ToUpper();
		lbltitlNQuestions.text = Language.Get("titleSettingExercsiseNumberQuestions",languageSheetFigures).ToUpper();
		
		lbltitlTimerAnswerPopup.text = Language.Get("titleSettingExercsiseTimeAnswers",languageSheetFigures).ToUpper();
		lbltitlNQuestionsPopup.text = Language.Get("titleSettingExercsiseNumberQuestions",languageSheetFigures).ToUpper();

		lbltitlBtnAcept.text = Language.Get("titleSettingsExerciseBtnAcept",languageSheetFigures).ToUpper();


		
		// Locomotor System Labels


		if(AppPlayerPrefs.language == "AR"){
			lblnervousAR.text = Language.Get("titleNervousSystem",languageSheetFigures);
			lblSkeletalAR.text = Language.Get("titleLocomotorSystem",languageSheetFigures);
			lblmuscularAR.text = Language.Get("titleMuscularSystem",languageSheetFigures);
			lbldigestiveAR.text = Language.Get("titleDigestiveSystem",languageSheetFigures);
			lblrespiratoryAR.text = Language.Get("titleRespiratorySystem",languageSheetFigures);
			lblexcretorAR.text = Language.Get("titleExcretorSystem",languageSheetFigures);


		}else{
			lblnervous.text = Language.Get("titleNervousSystem",languageSheetFigures);
			lblSkeletal.text = Language.Get("titleLocomotorSystem",languageSheetFigures);
			lblmuscular.text = Language.Get("titleMuscularSystem",languageSheetFigures);
			lbldigestive.text = Language.Get("titleDigestiveSystem",languageSheetFigures);
			lblrespiratory.text = Language.Get("titleRespiratorySystem",languageSheetFigures);
			lblexcretor.text = Language.Get("titleExcretorSystem",languageSheetFigures);

		}	
	}

	/// <summary>
	/// Shows the six buttons for the current language and hides the other six, so only one set can
	/// be clicked.
	/// </summary>
	public void disableButtonsLanguage (){

		if (AppPlayerPrefs.language == "AR") {
			respiratoryButtonAR.SetActive(true);
			skeletalButtonAR.SetActive(true);
			muscularButtonAR.SetActive(true);
			digestiveButtonAR.SetActive(true);
			excretoryButtonAR.SetActive(true);
			nervousButtonAR.SetActive(true);

			respiratoryButton.SetActive(false);
			skeletalButton.SetActive(false);
			muscularButton.SetActive(false);
			digestiveButton.SetActive(false);
			excretoryButton.SetActive(false);
			nervousButton.SetActive(false);

		}else{
			respiratoryButtonAR.SetActive(false);
			skeletalButtonAR.SetActive(false);
			muscularButtonAR.SetActive(false);
			digestiveButtonAR.SetActive(false);
			excretoryButtonAR.SetActive(false);
			nervousButtonAR.SetActive(false);

			respiratoryButton.SetActive(true);
			skeletalButton.SetActive(true);
			muscularButton.SetActive(true);
			digestiveButton.SetActive(true);
			excretoryButton.SetActive(true);
			nervousButton.SetActive(true);

		}

	}

	/// <summary>
	/// Overload whose first argument is the message target; the one taking a Transform has the
	/// target second.
	/// </summary>
	private void setupButtonSendMessage(GameObject parent,GameObject button, string nameMethod){

		ButtonSendMessage buttonSendMessage = button.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target = parent;
		buttonSendMessage.message = nameMethod;
	}

	/// <summary>
	/// Both variants of a system get the same message, so a click calls the same controller method
	/// whichever set is showing.
	/// </summary>
	public void configureSystemButtons(GameObject parent,string respiratoryMethod,string skeletalMethod,string muscularMethod,string digestiveMethod,string excretoryMethod,string centralNervousMethod){

		setupButtonSendMessage(parent,respiratoryButton,respiratoryMethod);
		setupButtonSendMessage(parent,respiratoryButtonAR,respiratoryMethod);
		setupButtonSendMessage(parent,skeletalButton,skeletalMethod);
		setupButtonSendMessage(parent,skeletalButtonAR,skeletalMethod);
		setupButtonSendMessage(parent,muscularButton,muscularMethod);
		setupButtonSendMessage(parent,muscularButtonAR,muscularMethod);
		setupButtonSendMessage(parent,digestiveButton,digestiveMethod);
		setupButtonSendMessage(parent,digestiveButtonAR,digestiveMethod);
		setupButtonSendMessage(parent,excretoryButton,excretoryMethod);
		setupButtonSendMessage(parent,excretoryButtonAR,excretoryMethod);
		setupButtonSendMessage(parent,nervousButton,centralNervousMethod);
		setupButtonSendMessage(parent,nervousButtonAR,centralNervousMethod);

		// Ends with resetAll, so a freshly wired panel starts with no system highlighted.
		resetAll();
	}


	/// <summary>
	/// parent here is a button; its child named "selected" is the highlight, and that child must
	/// exist.
	/// </summary>
	public void toggleSelectedSystem(GameObject parent,bool enable){
		GameObject selected = parent.transform.FindChildByName("selected").gameObject;
		selected.SetActive(enable);
	}

	public void toggleButtonSystem(AnatomySharedData.TYPE_SYSTEM tSystem){
		// Reset systems
		resetAll();

		// Example: MUSCULAR_SYSTEM with language "AR" turns on muscularButtonAR's highlight; a
		// value with no case leaves every highlight off.
		switch (tSystem) {
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			if(AppPlayerPrefs.language == "AR"){
				toggleSelectedSystem(nervousButtonAR, true);
			}else{
				toggleSelectedSystem(nervousButton, true);
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			if(AppPlayerPrefs.language == "AR"){
				toggleSelectedSystem(digestiveButtonAR, true);
			}else{
				toggleSelectedSystem(digestiveButton, true);
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			if(AppPlayerPrefs.language == "AR"){
				toggleSelectedSystem(excretoryButtonAR, true);
			}else{
				toggleSelectedSystem(excretoryButton, true);
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:
			if(AppPlayerPrefs.language == "AR"){
				toggleSelectedSystem(muscularButtonAR, true);
			}else{
				toggleSelectedSystem(muscularButton, true);
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			if(AppPlayerPrefs.language == "AR"){
				toggleSelectedSystem(respiratoryButtonAR, true);
			}else{
				toggleSelectedSystem(respiratoryButton, true);
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			if(AppPlayerPrefs.language == "AR"){
				toggleSelectedSystem(skeletalButtonAR, true);
			}else{
				toggleSelectedSystem(skeletalButton, true);
			}
			break;
		default:
			
			break;
		}
	}

	/// <summary>
	/// Only the highlights of the current language set are cleared; the other set's highlights keep
	/// their state.
	/// </summary>
	public void resetAll(){
		if(AppPlayerPrefs.language == "AR"){
			//Reset selected buttons
			toggleSelectedSystem(respiratoryButtonAR, false);
			toggleSelectedSystem(skeletalButtonAR, false);
			toggleSelectedSystem(muscularButtonAR, false);
			toggleSelectedSystem(digestiveButtonAR, false);
			toggleSelectedSystem(excretoryButtonAR, false);
			toggleSelectedSystem(nervousButtonAR, false);
		}else{
			//Reset selected buttons
			toggleSelectedSystem(respiratoryButton, false);
			toggleSelectedSystem(skeletalButton, false);
			toggleSelectedSystem(muscularButton, false);
			toggleSelectedSystem(digestiveButton, false);
			toggleSelectedSystem(excretoryButton, false);
			toggleSelectedSystem(nervousButton, false);
		}
	}

	// Configure buttons poppup
	private void setupButtonSendMessage(Transform objButtonSM,GameObject parent, string methodName){
		ButtonSendMessage buttonSendMessage = objButtonSM.GetComponent<ButtonSendMessage>();
		buttonSendMessage.target = parent;
		buttonSendMessage.message = methodName;
	}

	/// <summary>
	/// Also caches the main-button labels that alignValues writes, so call this before alignValues.
	/// </summary>
	public void configurePopupButtons(GameObject parent, string btnTimerPopupMethod, string btnNQuestionsPopupMethod){		
		
		// Main buttons
		Transform buttonTimer = panelTestFind.transform.FindChildByName("panelTimeAnswer").FindChildByName("buttonTimer");
		lblTextTimerAnswer = buttonTimer.FindChildByName("title").GetComponent<UILabel>();
		setupButtonSendMessage(buttonTimer,parent,btnTimerPopupMethod);			
		
		Transform buttonNQuestions = panelTestFind.transform.FindChildByName("panelNumberExercises").FindChildByName("buttonQuestion");
		lblTextNQuestions = buttonNQuestions.FindChildByName("title").GetComponent<UILabel>();
		setupButtonSendMessage(buttonNQuestions,parent,btnNQuestionsPopupMethod);
	}

	/// <summary>
	/// Caches the accept button and the four selector sprites as it wires them, so later block and
	/// colour calls need this first.
	/// </summary>
	public void configureAllButtons(GameObject parent, string btnAceptMethod, string btnUpTimerMethod, string btnDownTimerMethod,string btnUpNQuestionsMethod, string btnDonwNQuestionsMethod){

		// Accept Button
		Transform acceptButtonSendMessage = panelTestFind.transform.FindChildByName("aceptButton");
		acceptButton = acceptButtonSendMessage.gameObject;
		setupButtonSendMessage(acceptButtonSendMessage,parent,btnAceptMethod);

		// Poppup buttons timer
		Transform selectorTimerPopup = popupTimer.transform.FindChildByName("ContentPopup").FindChildByName("selector");

		// Each popup has selectorUp and selectorDown children under ContentPopup/selector; the
		// lookups fail if these names differ.
		Transform upSelectorTimerPopup = selectorTimerPopup.FindChildByName("selectorUp");
		spriteUpTimer = upSelectorTimerPopup.GetComponent<UISprite>();
		setupButtonSendMessage(upSelectorTimerPopup,parent,btnUpTimerMethod);
		
		Transform downSelectorTimerPopup = selectorTimerPopup.FindChildByName("selectorDown");
		spriteDownTimer = downSelectorTimerPopup.gameObject.GetComponent<UISprite>();
		setupButtonSendMessage(downSelectorTimerPopup,parent,btnDownTimerMethod);
		
		//Poppup Button escojer numero de preguntas
		Transform selectorNQuestionsPopup = popupNQuestions.transform.FindChildByName("ContentPopup").FindChildByName("selector");
		
		Transform upSelectorNquestionsPopup = selectorNQuestionsPopup.FindChildByName("selectorUp");
		spriteUpNQuestions = upSelectorNquestionsPopup.gameObject.GetComponent<UISprite>();
		setupButtonSendMessage(upSelectorNquestionsPopup,parent,btnUpNQuestionsMethod);
		
		Transform downSelectorNquestionsPopup = selectorNQuestionsPopup.FindChildByName("selectorDown");
		spriteDownNQuestion = downSelectorNquestionsPopup.gameObject.GetComponent<UISprite>();
		setupButtonSendMessage(downSelectorNquestionsPopup,parent,btnDonwNQuestionsMethod);
	}

	/// <summary>
	/// Turning off the collider stops NGUI clicks from reaching the button while it stays visible.
	/// </summary>
	public void blockAceptButton(){
		BoxCollider collider = acceptButton.GetComponent<BoxCollider>();
		collider.enabled = false;
	}

	public void unBlockAceptButton(){
		BoxCollider collider = acceptButton.GetComponent<BoxCollider>();
		collider.enabled = true;
	}

	// Show this window
	public void showSettings(AnatomySharedData.TYPE_EXERCISE tExercise){

		
		panelTestFind.SetActive(true);
		popupTimer.SetActive(false);
		popupNQuestions.SetActive(false);

		// Before showing, hide buttons for idiomas
		disableButtonsLanguage();
	}
	public void enablePopupTimer(bool enable){
		popupTimer.SetActive(enable);
	}
	
	public void enablePopupNQuestions(bool enable){
		popupNQuestions.SetActive(enable);
	}

	/// <summary>
	/// Numbers under 10 get a leading zero after a fixed "00:" prefix: 7 gives "00:07" and 45 gives
	/// "00:45". Numbers of 100 or more print every digit, such as "00:125".
	/// </summary>
	public void setTimer (int timer){

		string sTimer = "00:00";

		if(timer < 10){
			sTimer = "00:0"+timer.ToString();
		}else{
			sTimer = "00:"+timer.ToString();
		}
		// Only the popup label changes; the main button shows the value after alignValues.
		lblTextTimerAnswerPopup.text = sTimer;
	}

	/// <summary>
	/// Pads to two digits: 3 gives "03" and 12 gives "12".
	/// </summary>
	public void setNumberQuestions (int nquestions){

		string sNumberquestions = string.Empty;

		if (nquestions < 10) {
			sNumberquestions = "0"+ nquestions.ToString();
		}else{
			sNumberquestions = nquestions.ToString();
		}

		lblTextNQuestionsPopup.text = sNumberquestions;

	}

	/// <summary>
	/// Copies the popup values onto the main buttons, typically once a popup choice is confirmed.
	/// </summary>
	public void alignValues(){
		lblTextNQuestions.text = lblTextNQuestionsPopup.text;
		lblTextTimerAnswer.text = lblTextTimerAnswerPopup.text;
	}

	/// <summary>
	/// Enabled uses the orange colour with the collider on; disabled uses grey with the collider
	/// off. The next three methods follow the same pattern for the other sprites.
	/// </summary>
	public void setTimerSelectorUp(bool enable){

		Color col = colorEnableSelector;
		
		if(enable){
			col = colorEnableSelector;
		}else{
			col = colorDisableSelector;
		}
		
		// Dividing the whole Color by 255 scales alpha too, giving 1.
		spriteUpTimer.color = col/255.0f;
		spriteUpTimer.GetComponent<BoxCollider>().enabled = enable;

	}

	public void setTimerSelectorDown(bool enable){

		Color col = colorEnableSelector;
		
		if(enable){
			col = colorEnableSelector;
		}else{
			col = colorDisableSelector;
		}
		
		spriteDownTimer.color = col/255.0f;
		spriteDownTimer.GetComponent<BoxCollider>().enabled = enable;

	}

	public void setNumberQuestionsSelectorUp(bool enable){
		
		Color col = colorEnableSelector;
		
		if(enable){
			col = colorEnableSelector;
		}else{
			col = colorDisableSelector;
		}
		
		spriteUpNQuestions.color = col/255.0f;
		spriteUpNQuestions.GetComponent<BoxCollider>().enabled = enable;
		
	}
	
	public void setNumberQuestionsSelectorDown(bool enable){
		
		Color col = colorEnableSelector;
		
		if(enable){
			col = colorEnableSelector;
		}else{
			col = colorDisableSelector;
		}
		
		spriteDownNQuestion.color = col/255.0f;
		spriteDownNQuestion.GetComponent<BoxCollider>().enabled = enable;
		
	}
	
}
