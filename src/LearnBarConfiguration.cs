/*
 * Drives a four-button bar (add systems, process, RA, body position) whose buttons are found by
 * child name under this object. Each click is routed by ButtonSendMessage to a handler method on
 * this same object, and the class tracks which button is highlighted. deselectedAll is the common
 * reset: it clears every highlight, then re-highlights RA when the platform supports AR, RA is
 * allowed and AppPlayerPrefs.AR is true. Awake must run before init or any handler, because every
 * sprite field is looked up there. The handlers call the Visor3DActivity, ProcessManagerActivity
 * and AugmentedRealityActivity singletons, and RA mode also resets the body pose and the position
 * icon through poseUp.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LearnBarConfiguration : BarConfiguration
{
    #region VARIABLES
    /// <summary>
    /// Because selectButton calls deselectedAll before comparing, that comparison sees NONE, so it
    /// passes for every button other than NONE.
    /// </summary>
    private buttonLearn currentSelected;
    // Bar items
    GameObject addSystemButton;
    /// <summary>
    /// Each button has an icon child, a shadow child and its own background sprite. A highlight is
    /// shown only through shadow alpha 0.3 plus colorSelected on the background.
    /// </summary>
    UISprite iconAddSystem;
    UISprite bgAddSystem;
    UISprite shadowAddSystem;
    bool addSystemOpen;

    GameObject processButton;
    UISprite iconProcess;
    UISprite shadowProcess;
    UISprite bgProcess;
    bool enableProcessButton;

    GameObject RAButton;
    UISprite iconRA;
    UISprite shadowRA;
    UISprite bgRA;

    GameObject positionBodyButton;
    UISprite iconPositionBody;
    UISprite shadowPositionBody;
    UISprite bgPositionBody;
    //Variable to choose the correct icon
    bool poseUp;
    // Colors
    private Color32 colorSelected = new Color32(246, 178, 33, 255);
    private Color32 colorDeselected = new Color32(251, 121, 21, 255);
    /// <summary>
    /// colorEnable and colorDisable tint only the icon, in enableButton and enableRAButton; the
    /// background keeps colorDeselected.
    /// </summary>
    private Color32 colorEnable = new Color32(255, 255, 255, 255);
    private Color32 colorDisable = new Color32(246, 178, 33, 255);

    /// <summary>
    /// Changed only by ToogleRA, and set true in Awake. When it is false, init, deselectedAll and
    /// handleAddSystem grey out the RA icon, and handleRA shows a permission popup instead of
    /// switching modes.
    /// </summary>
    private bool enableButtonRA = true;

    #endregion
    #region FUNCTIONS
    /// <summary>
    /// configureAllButtons needs the four button objects found first, so it runs after all lookups.
    /// </summary>
    private void Awake()
    {
        addSystemButton = Extensions.FindChildByName(this.transform, "btnAddSystems").gameObject;
        processButton = Extensions.FindChildByName(this.transform, "btnProcess").gameObject;
        RAButton = Extensions.FindChildByName(this.transform, "btnRA").gameObject;
        positionBodyButton = Extensions.FindChildByName(this.transform, "btnPositionBody").gameObject;

        iconAddSystem = Extensions.FindChildByName(addSystemButton.transform, "icon").GetComponent<UISprite>();
        iconProcess = Extensions.FindChildByName(processButton.transform, "icon").GetComponent<UISprite>();
        iconRA = Extensions.FindChildByName(RAButton.transform, "icon").GetComponent<UISprite>();
        iconPositionBody = Extensions.FindChildByName(positionBodyButton.transform, "icon").GetComponent<UISprite>();

        shadowAddSystem = Extensions.FindChildByName(addSystemButton.transform, "shadow").GetComponent<UISprite>();
        shadowProcess = Extensions.FindChildByName(processButton.transform, "shadow").GetComponent<UISprite>();
        shadowRA = Extensions.FindChildByName(RAButton.transform, "shadow").GetComponent<UISprite>();
        shadowPositionBody = Extensions.FindChildByName(positionBodyButton.transform, "shadow").GetComponent<UISprite>();

        bgAddSystem = addSystemButton.GetComponent<UISprite>();
        bgProcess = processButton.GetComponent<UISprite>();
        bgRA = RAButton.transform.GetComponent<UISprite>();
        bgPositionBody = positionBodyButton.GetComponent<UISprite>();

        configureAllButtons();
        enableButtonRA = true;
    }

    /// <summary>
    /// Resets highlights first. On AR platforms it then either shows RA and reapplies the saved AR
    /// mode through setupAR, or greys the RA icon. On other platforms both RA and position buttons
    /// are made invisible and unclickable.
    /// </summary>
    public override void init()
    {
        deselectedAll();
        if (Platform.AR())
        {
            if (enableButtonRA)
            {
                showButton(buttonLearn.RA);
                setupAR();
            }
            else
            {
                enableRAButton(false);
            }

        }
        else
        {
            showButton(buttonLearn.RA, false);	
            showButton(buttonLearn.POSITION_BODY, false);	
        }
    }

    public void deselectAddSystem()
    {
        shadowAddSystem.alpha = 0;
        bgAddSystem.color = colorDeselected;
        
    }

    /// <summary>
    /// Clears every shadow and background and hides the position button. It then restores the state
    /// that survives deselection: with AR available, RA allowed and AppPlayerPrefs.AR true, RA
    /// stays highlighted, the position button reappears and process is disabled.
    /// </summary>
    public void deselectedAll() {
        shadowAddSystem.alpha = 0;
        shadowProcess.alpha = 0;
        shadowRA.alpha = 0;
        shadowPositionBody.alpha = 0;
       
        bgAddSystem.color = colorDeselected;
        bgProcess.color = colorDeselected;
        bgRA.color = colorDeselected;
        bgPositionBody.color = colorDeselected;
        addSystemOpen = false;
        currentSelected = buttonLearn.NONE;
        showButton(buttonLearn.POSITION_BODY, false);
        if (Platform.AR())
        {
            if (enableButtonRA)
            {
                if (AppPlayerPrefs.AR)
                {
                    shadowRA.alpha = 0.3f;
                    bgRA.color = colorSelected;
                    showButton(buttonLearn.POSITION_BODY);
					enableButton(buttonLearn.PROCESS, false);
				}
            }
            else
            {
                enableRAButton(false);
            }
        }
        else
        {
            showButton(buttonLearn.POSITION_BODY, false);
			showButton(buttonLearn.RA, false);
		}
		// Process availability is recomputed on every deselection, replacing any state set earlier
		// through enableProcess.
		handleProccessButton ();
	}

	/// <summary>
	/// Process is enabled only when AppPlayerPrefs.AR is false and the selected system is not
	/// muscular, skeletal or either reproductive one. For example, DIGESTIVE_SYSTEM outside AR
	/// enables it, while SKELETAL_SYSTEM or any system in AR disables it; enableButton also drops
	/// its highlight either way.
	/// </summary>
	public void handleProccessButton(){
		if (!AppPlayerPrefs.AR) {
			if (SystemSelectorActivity.getInstance ().SelectedSystem == AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM ||
				SystemSelectorActivity.getInstance ().SelectedSystem == AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM ||
				SystemSelectorActivity.getInstance ().SelectedSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM ||
				SystemSelectorActivity.getInstance ().SelectedSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM) {
				enableButton (buttonLearn.PROCESS, false);
			} else {
				enableButton (buttonLearn.PROCESS, true);
			}
		} else {
			enableButton (buttonLearn.PROCESS, false);
		}
	}

    public override void finish()
    {

    }
    #endregion

    #region BUTTONS
    /// <summary>
    /// Clicks arrive by message name, so these strings must match the public handlers
    /// handleAddSystem, handleProcess, handleRA and handlePositionBody; renaming a handler means
    /// changing its string here.
    /// </summary>
    private void configureAllButtons() {
        ButtonSendMessage buttonAdd = addSystemButton.GetComponent<ButtonSendMessage>();
        buttonAdd.target = this.gameObject;
        buttonAdd.message = "handleAddSystem";

        ButtonSendMessage buttonAnimation = processButton.GetComponent<ButtonSendMessage>();
        buttonAnimation.target = this.gameObject;
        buttonAnimation.message = "handleProcess";

        ButtonSendMessage buttonRA = RAButton.GetComponent<ButtonSendMessage>();
        buttonRA.target = this.gameObject;
        buttonRA.message = "handleRA";

        ButtonSendMessage buttonPos = positionBodyButton.GetComponent<ButtonSendMessage>();
        buttonPos.target = this.gameObject;
        buttonPos.message = "handlePositionBody";
    }
    
    /// <summary>
    /// Always starts from deselectedAll, so at most the chosen button plus a persisted RA highlight
    /// remain lit. Choosing RA also shows the position button and disables process.
    /// </summary>
    private void selectButton(buttonLearn tButton)
    {
        deselectedAll();
        if (currentSelected != tButton)
        {
            currentSelected = tButton;
            switch (currentSelected)
            {
                case buttonLearn.ADD_SYSTEM:
                    shadowAddSystem.alpha = 0.3f;
                    bgAddSystem.color = colorSelected;
                 
                    break;
                case buttonLearn.POSITION_BODY:
                    shadowPositionBody.alpha = 0.3f;
                    bgPositionBody.color = colorSelected;
                    break;
                case buttonLearn.PROCESS:
                    shadowProcess.alpha = 0.3f;
                    bgProcess.color = colorSelected;
                    break;
                case buttonLearn.RA:
                    shadowRA.alpha = 0.3f;
                    bgRA.color = colorSelected;
                    showButton(buttonLearn.POSITION_BODY);
					enableButton (buttonLearn.PROCESS, false);
                    break;

                default:
                    break;
            }
        }
        
    }

    //Show or hidden a GUIElement
    private void showButton(buttonLearn tButton, bool isShow = true)
    {
        // Hiding sets the widget alpha to 0 and turns off the BoxCollider, so the button is both
        // invisible and unclickable. NONE leaves tWidget null and changes nothing.
        UIWidget tWidget = null;
        switch (tButton)
        {
            case buttonLearn.ADD_SYSTEM:
                tWidget = addSystemButton.GetComponent<UIWidget>();
                addSystemButton.GetComponent<BoxCollider>().enabled = isShow;
                break;
            case buttonLearn.POSITION_BODY:
                tWidget = positionBodyButton.GetComponent<UIWidget>();
                positionBodyButton.GetComponent<BoxCollider>().enabled = isShow;
                break;
            case buttonLearn.PROCESS:
                tWidget = processButton.GetComponent<UIWidget>();
                processButton.GetComponent<BoxCollider>().enabled = isShow;
                break;
            case buttonLearn.RA:
                tWidget = RAButton.GetComponent<UIWidget>();
                RAButton.GetComponent<BoxCollider>().enabled = isShow;
                break;
            default:
                break;
        }

        if (tWidget != null)
        {
            if (isShow)
            {
                tWidget.alpha = 1;
            }
            else
            {
                tWidget.alpha = 0;
            }
        }
    }
    //Lock or Unlock a button
    public void enableProcess(bool enable) {
        enableProcessButton = enable;
        // A later deselectedAll recomputes the process button through handleProccessButton, so
        // this state lasts only until then.
        enableButton(buttonLearn.PROCESS, enableProcessButton);
    }

    /// <summary>
    /// Unlike showButton, this keeps the button visible: disabling turns off the collider and tints
    /// only the icon. In every case the shadow and background are reset, so enabling or disabling
    /// also removes a highlight; the RA case does nothing outside AR platforms.
    /// </summary>
    private void enableButton(buttonLearn tButton, bool enable)
    {
        switch (tButton)
        {
            case buttonLearn.ADD_SYSTEM:
                shadowAddSystem.alpha = 0;
                bgAddSystem.color = colorDeselected;

                addSystemButton.GetComponent<BoxCollider>().enabled = enable;
                if (enable)
                {
                    iconAddSystem.color = colorEnable;
                }
                else
                {
                    iconAddSystem.color = colorDisable;
                }
                break;
            case buttonLearn.POSITION_BODY:
                shadowPositionBody.alpha = 0;
                bgPositionBody.color = colorDeselected;

                positionBodyButton.GetComponent<BoxCollider>().enabled = enable;
                if (enable)
                {
                    iconPositionBody.color = colorEnable;
                }
                else
                {
                    iconPositionBody.color = colorDisable;
                }
                break;
            case buttonLearn.PROCESS:
                shadowProcess.alpha = 0;
                bgProcess.color = colorDeselected;

                processButton.GetComponent<BoxCollider>().enabled = enable;
                if (enable)
                {
                    iconProcess.color = colorEnable;
                }
                else
                {
                    iconProcess.color = colorDisable;
                }
                break;
            case buttonLearn.RA:
                if (Platform.AR())
                {
                    shadowRA.alpha = 0;
                    bgRA.color = colorDeselected;

                    RAButton.GetComponent<BoxCollider>().enabled = enable;
                    if (enable)
                    {
                        iconRA.color = colorEnable;
                    }
                    else
                    {
                        iconRA.color = colorDisable;
                    }
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Changes only looks: it clears the RA highlight and tints the icon but leaves the collider
    /// alone. A disallowed RA button therefore still receives clicks, and handleRA answers them
    /// with the permission popup.
    /// </summary>
    private void enableRAButton(bool enable)
    {
        shadowRA.alpha = 0;
        bgRA.color = colorDeselected;
        if (enable)
        {
            iconRA.color = colorEnable;
        }
        else
        {
            iconRA.color = colorDisable;
        }
    }
    #endregion

    #region HANDLE CALLBACKES
    /// <summary>
    /// Highlights add-system and opens the add-system view. It then re-shows RA on AR platforms
    /// (greying it when disallowed) and keeps RA hidden elsewhere.
    /// </summary>
    public void handleAddSystem()
    {
        selectButton(buttonLearn.ADD_SYSTEM);
        Visor3DActivity.getInstance().showAddSystem();
        if (Platform.AR())
        {
            if (enableButtonRA)
            {
                showButton(buttonLearn.RA);
            }
            else
            {
                enableRAButton(false);
            }
        }
        else
        {
            showButton(buttonLearn.RA, false);
        }
    }

    /// <summary>
    /// The model is cleared, the camera reset and the viewer frozen before the process starts. The
    /// bar configuration is switched after ProcessManagerActivity.init, and an analytics event
    /// records the selected system name.
    /// </summary>
    public void handleProcess() {
        //Show process
        selectButton(buttonLearn.PROCESS);
        //Hide all lyers in Model3D
        MainActivity.getInstance().managerVisor.removeAllLinkedSystem();
        //Reset camera position
        Visor3DActivity.getInstance().resetCamera();
        //Deselected Object in 3dModel
        Visor3DActivity.getInstance().objectSelected = null;
        //The model3D is no clickable
        Visor3DActivity.getInstance().freeze();
        //Reorganizing 3Dmodel
        MainActivity.getInstance().managerVisor.activeSystem(true);

        // Start Process
        ProcessManagerActivity.getInstance().init();
        AnatomyBarActivity.instance.LoadConfiguration(true, 0, false);

        Analytics.GetInstance().SendEvent("Learn", "Start process", SystemSelectorActivity.getInstance().SelectedSystem.ToString());

    }
    #endregion

    /// <summary>
    /// Reapplies the saved AR mode. When AppPlayerPrefs.AR is true, it switches the view to "AR"
    /// and highlights RA, attaching to the first marker only if one is defined. It starts with the
    /// "AR" pose and stand_up icon; otherwise it only hides the position button, and on non-AR
    /// platforms it does nothing.
    /// </summary>
    public void setupAR()
    {
		if(Platform.AR())
        {
			if (AppPlayerPrefs.AR) {
				AugmentedRealityActivity.instance.toggleMode ("AR");
				ClickPlayActivity.instance.init ();

				selectButton (buttonLearn.RA);
				if (ClickPlayActivity.instance.isMarkerDefined) {
					Visor3DActivity.getInstance ().attachToMarker1 ();
				}
				Visor3DActivity.getInstance().poseBody("AR");
				poseUp = false;
				iconPositionBody.spriteName = "stand_up";
				showButton (buttonLearn.POSITION_BODY);
			}else{
                showButton(buttonLearn.POSITION_BODY, false);
            }
		}
    }

	/// <summary>
	/// Shows the RA loading overlay for the selected system, waits 0.1 s, then runs handleRA.
	/// </summary>
	IEnumerable raLoading(){
		MainActivity.getInstance ().Loading_GUI.showLoading_RA(SystemSelectorActivity.getInstance().SelectedSystem);
		yield return new WaitForSeconds (0.1f);
		handleRA ();
	}

	#region HANDLE CALLBAKES
	/// <summary>
	/// The camera state picks the direction. Any state other than stop turns AR on, persists
	/// AppPlayerPrefs.AR = true, highlights RA and resets the pose to "AR" with poseUp false. A
	/// stopped camera switches to "noAR", clears the preference, deselects everything, moves the
	/// model to the second marker and hides the position button. On every path, including non-AR
	/// platforms, the add-system view is hidden and the process is finished.
	/// </summary>
	public void handleRA ()
	{
        if (Platform.AR())
        {
            if (enableButtonRA)
            {
                if (AugmentedRealityActivity.camState != AugmentedRealityActivity.CameraState.stop)
                {
                    ClickPlayActivity.instance.init();
                    AugmentedRealityActivity.instance.toggleMode("AR");
                    AppPlayerPrefs.AR = true;
                    selectButton(buttonLearn.RA);

                    if (ClickPlayActivity.instance.isMarkerDefined)
                    {
                        Visor3DActivity.getInstance().attachToMarker1();
                    }
                    Visor3DActivity.getInstance().resetCamera();
                    Visor3DActivity.getInstance().poseBody("AR");
                    poseUp = false;
                    iconPositionBody.spriteName = "stand_up";
                    showButton(buttonLearn.POSITION_BODY);
                }
                else
                {
                    AugmentedRealityActivity.instance.toggleMode("noAR");
                    AppPlayerPrefs.AR = false;
                    deselectedAll();
                    Visor3DActivity.getInstance().attachToMarker2(false);
                    Visor3DActivity.getInstance().resetCamera();
                    // GameObject.Find returns null when no active object is named marker2, so this
                    // line needs that object active in the scene.
                    GameObject.Find("marker2").GetComponent<MyTrackableEventHandler>().showChild();
                    Visor3DActivity.getInstance().poseBody("noAR");

                    showButton(buttonLearn.POSITION_BODY, false);
                }
            }
            else
            {
                PopupActivity.instance.ShowPopupOneButton(Language.Get("popup_permissionRA", "General"), this.gameObject, "popupPermisionRA", true);
            }
        }
       
		Visor3DActivity.getInstance().hideAddSystem();
        ProcessManagerActivity.getInstance().finish();
    }

    /// <summary>
    /// Receiver named in handleRA's ShowPopupOneButton call; it only closes the popup.
    /// </summary>
    public void popupPermisionRA() { 
        PopupActivity.instance.ClosePopup();
    }

	/// <summary>
	/// Two-state toggle. From poseUp false it applies the "noAR" pose with the lie_down icon and
	/// sets poseUp true; the next press returns to the "AR" pose and stand_up.
	/// </summary>
	public void handlePositionBody ()
	{
		if (poseUp) {
			Visor3DActivity.getInstance().poseBody("AR");
			poseUp = false;
			iconPositionBody.spriteName = "stand_up";
		} else {
			poseUp = true;
			Visor3DActivity.getInstance().poseBody("noAR");
			iconPositionBody.spriteName = "lie_down";
		}
    }

    /// <summary>
    /// Stores the RA permission and restyles the icon only. Showing, hiding and highlighting follow
    /// on the next init, deselectedAll or handleAddSystem.
    /// </summary>
    public void ToogleRA(bool enableRA)
    {
        enableButtonRA = enableRA;
	    enableRAButton(enableButtonRA);
    }
    #endregion
    #region GET SETTERS
    /// <summary>
    /// NONE means nothing is highlighted; showButton and enableButton do nothing for it.
    /// </summary>
    public enum buttonLearn { NONE, ADD_SYSTEM, PROCESS, RA, POSITION_BODY }
    #endregion
}
