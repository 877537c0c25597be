/*
 * Panel for a step-by-step process over one body system. setupGUISystem picks the map and icon for
 * a system and resets its "point" children, enablePoint lights the points of one step, and the
 * setters fill the title, description, step counter and repeat hint. The step button's clicks go
 * to whatever target and method configureAllButtons receives. listCurrentPoints remembers the last
 * lit points, so enablePoint and hide can reset them first.
 */
using System.Collections.Generic;
using UnityEngine;

public class ProcessManagerGUI : Gui
{
    #region VARIABLES
    public TweenAlpha BackgroundFadeOut;
    public UILabel lbl_title_process;
    public UILabel lbl_desc_process;
    public UILabel label_number_process;
    public UILabel label_repeat_process;
    public UISprite icon_system_process;
    public GameObject step_button;
    public UISprite body_shape;

    //Maps
    public GameObject digestive_map;
    public GameObject respiratory_map;
    public GameObject circulation_map;
    public GameObject excretory_map;
    public GameObject nervous_map;
    public GameObject map_0;
    public GameObject map_1;

    /// <summary>
    /// Set only by enablePoint and null until then; activeAllPoints skips a null list.
    /// </summary>
    List<Transform> listCurrentPoints;

  
    /// <summary>
    /// Arrow tint while the step button is clickable; disableColor applies when it is not.
    /// </summary>
    private Color32 enableColor = new Color32(155,53,48,255);
    private Color32 disableColor = new Color32(180, 140, 70, 255);
    #endregion
    #region FUNTCIONS
    // Use this for initialization
    protected override void Awake()
    {
        base.Awake();

        // Anchors this panel's left edge to the root's "Camera" child with offset 65, then hides
        // it. FindChild returns null when that child is missing, and the .gameObject access then
        // throws.
        GameObject root = NGUITools.GetRoot(this.gameObject);
        GameObject camera = root.transform.FindChild("Camera").gameObject;
        UIPanel _myPanel = this.GetComponent<UIPanel>();
        _myPanel.SetAnchor(camera, 65,0,0,0);
        hide();
    }
        public override void show()
        {
        base.show();	
        // The background fade restarts on every show; callbacks for its end are added through
        // setupOnFadeOutBackgroundFinish.
        BackgroundFadeOut.enabled = true;
        BackgroundFadeOut.ResetToBeginning();
    }

    public void setupOnFadeOutBackgroundFinish(EventDelegate eventFadeOut) {
        BackgroundFadeOut.AddOnFinished(eventFadeOut);
    }

    public override void freeze() {
        base.freeze();
    }

    public override void refresh()
    {
        base.refresh();
        label_repeat_process.text = Language.Get("repeat_trip", "Anatomy_General");
    }

    public override void hide()
    {
        base.hide();
		// Stops the last lit points and resets them to opaque white.
		activeAllPoints (listCurrentPoints,false,new Color32(255,255,255,255));
    }

    // Update is called once per frame
    void Update()
    {

    }
   
    public void configureAllButtons(GameObject parent, string StepButtonMethod)
    {
        step_button.GetComponent<ButtonSendMessage>().target = parent;
        step_button.GetComponent<ButtonSendMessage>().message = StepButtonMethod;
    }

    public void set_title(string title)
    {
        lbl_title_process.text = title;
	}

	public void set_description(string text_d)
	{
		lbl_desc_process.text = text_d;

	}
    
	/// <summary>
	/// Acts only when the language is "AR" and the description label carries an ArabianThingie.
	/// </summary>
	public void processTextArab() {
		if (AppPlayerPrefs.language == "AR")
		{	
			ArabianThingie arabianThingie = lbl_desc_process.GetComponent<ArabianThingie>();
			if (arabianThingie != null)
			{
				arabianThingie.ForceFix ();
			}
		}
	}


	public void set_aligment_desc(bool isLeft){
		
			if (isLeft) {
				lbl_desc_process.alignment = NGUIText.Alignment.Left;
			} else {
				lbl_desc_process.alignment = NGUIText.Alignment.Right;
			}

	}

    public void enable_step_button(bool activeS) {

		step_button.GetComponent<BoxCollider> ().enabled = activeS;
		// The arrow sprite is looked up by name on each call.
		UISprite btnArrow = Extensions.FindChildByName(step_button.transform,"arrow").GetComponent<UISprite>();
		if (activeS) {
			btnArrow.color = enableColor;
		} else {
			btnArrow.color = disableColor;
		}
    }

	public void setup_title_trip(string title) { 
		lbl_title_process.text = title ;
    }
    public void setup_title_step(int currentStep, int maxStep) {     
        // For example, currentStep 3 and maxStep 7 show "3/7".
        label_number_process.text = currentStep + "/" + maxStep;
    }

    public void setup_title_arrow(bool isEnd) { 
        if(isEnd)
        {
            label_repeat_process.alpha = 1;
        }
        else
        {
            label_repeat_process.alpha = 0;
        }
    }


	/// <summary>
	/// Hides all five maps, then for each mapped system picks map_0 or map_1, the icon and that
	/// map's "point" children, which are reset to transparent white without animation. Muscular and
	/// skeletal only set the icon and leave map_0 and map_1 as they were. Any other system leaves
	/// every map hidden and an empty point list.
	/// </summary>
	public void setupGUISystem(AnatomySharedData.TYPE_SYSTEM tSystem){
		// SETUP MAP //
		digestive_map.SetActive (false);
		respiratory_map.SetActive (false);
		circulation_map.SetActive(false);
		excretory_map.SetActive (false);
		nervous_map.SetActive (false);

		List<Transform>  listPoints = new List<Transform>();
		switch (tSystem)
		{
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:

			map_0.SetActive (true);
			map_1.SetActive (false);
			icon_system_process.spriteName = "digestive_system";
			digestive_map.SetActive (true);
			listPoints = digestive_map.transform.FindChildsContains("point");
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			map_0.SetActive (false);
			map_1.SetActive (true);

			icon_system_process.spriteName = "respiratory_system";
			respiratory_map.SetActive (true);
			listPoints = respiratory_map.transform.FindChildsContains("point");
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			icon_system_process.spriteName = "central_nervous_system";
			map_0.SetActive (true);
			map_1.SetActive (false);
			nervous_map.SetActive (true);
			listPoints = nervous_map.transform.FindChildsContains("point");
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			map_0.SetActive (false);
			map_1.SetActive (true);

			icon_system_process.spriteName = "circulation_sytem";
			circulation_map.SetActive (true);
			listPoints = circulation_map.transform.FindChildsContains("point");
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			icon_system_process.spriteName = "excretory_system";
			map_0.SetActive (true);
			map_1.SetActive (false);
			excretory_map.SetActive (true);
			listPoints = excretory_map.transform.FindChildsContains("point");
			break;
		case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:
			icon_system_process.spriteName = "muscular_system";
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			icon_system_process.spriteName = "skeletal_system";
			break;
		default:
			break;

		}
			
		// These points are reset but not stored in listCurrentPoints, so the next enablePoint
		// resets only what it lit earlier.
		activeAllPoints (listPoints, false, new Color32(255,255,255,0));
	}

	/// <summary>
	/// For each point it restarts the TweenScale, forces scale 1, sets the colour and then runs or
	/// stops the tween. Each point therefore needs both a TweenScale and a UISprite.
	/// </summary>
	void activeAllPoints(List<Transform> points, bool enable,Color32 _color){
		if (points != null) {
			for (int i = 0; i < points.Count; i++) {

				points [i].GetComponent<TweenScale> ().ResetToBeginning ();
				points [i].transform.localScale = new Vector3 (1f, 1f, 1f);
				points [i].GetComponent<UISprite> ().color = _color;
				points [i].GetComponent<TweenScale> ().enabled = enable;
			
			}
		}
	
	}

	/// <summary>
	/// Resets the previous step's points, then lights this step's "point" + step children blue with
	/// a running scale tween. Some steps reuse an earlier marker: circulation steps 1, 6 and 7 all
	/// light point1, excretory step 2 lights point1, and nervous steps 4 and 5 light point3 and
	/// point1. A system without a case lights nothing but still replaces listCurrentPoints with an
	/// empty list.
	/// </summary>
	public void enablePoint(int step, AnatomySharedData.TYPE_SYSTEM tSystem){

		activeAllPoints (listCurrentPoints, false, new Color32(255,255,255,0));

        List<Transform> listPoints = new List<Transform>();
        switch (tSystem)
        {
			case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
				listPoints = digestive_map.transform.FindChildsContains("point" + step);
				break;
			case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
				listPoints = respiratory_map.transform.FindChildsContains("point" + step);
				break;
			case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
				if (step == 1 || step == 6 || step == 7) {//Repetidos
				
					listPoints = circulation_map.transform.FindChildsContains("point1");

				} else { 
					listPoints = circulation_map.transform.FindChildsContains("point" + step);
				}
				break;
			case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
				if (step == 2)
				{//Repetidos

					listPoints = excretory_map.transform.FindChildsContains("point1");

				}
				else
				{
					listPoints = excretory_map.transform.FindChildsContains("point" + step);
				}
				break;
			case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
				if (step == 4)
				{//Repetidos

					listPoints = nervous_map.transform.FindChildsContains("point3");

				}
				else if(step == 5) { 
				
					listPoints = nervous_map.transform.FindChildsContains("point1");

				}else { 
					listPoints = nervous_map.transform.FindChildsContains("point" + step);
				}
				break;
		}

        activeAllPoints(listPoints,true,new Color32(109,110,255,255));
        listCurrentPoints = listPoints;
    }
        #endregion
}
