/*
 * Drives the 3D viewer's on-screen controls: the alpha, description and tip buttons, the system
 * icon, the add-system popup with one state button per body system, and the male/female
 * reproductive icons. Awake hides the panel, and show() hides the action buttons again, so
 * showButtons must be called on its own to make them appear. touchOutGUI sets b_touch_outGUI, and
 * Update clears it on the next release of the primary mouse button. Whether the popup is open is
 * kept in Visor3DActivity.IsAddShown; closing the popup clears that flag and also deselects the
 * ADD_SYSTEM button in the anatomy bar.
 */
using UnityEngine;

public class Visor3DGUI : Gui {
		/* BINARY VARIABLES */
		public bool b_touch_outGUI;

		/* GUI COMPONENTS */
		// Buttons
		public GameObject alpha_btn;
		public GameObject descrip_btn;
		public GameObject tip_btn;
		public GameObject add_system;
		public GameObject male_icon;
		public GameObject female_icon;

		/// <summary>
		/// True only between showButtons and hideButtons; enableTipBtn does nothing while it is
		/// false.
		/// </summary>
		private bool b_visible;

		// Buttons for Select System
		public GameObject respiratoryButton;
		public GameObject circulationButton;
		public GameObject skeletalButton;
		public GameObject muscularButton;
		public GameObject digestiveButton;
		public GameObject excretoryButton;
		public GameObject nervousButton;
	    public GameObject reproductiveButton;

	    // The icon system 
		public UISprite system_icon;

		// The logo of Arabic texutre
		public UITexture arab_texture;

		// The slider to manage the zoom with this option
		public UISlider zoom_slider;
		public MyUIButtonColor zoom_slider_drag;

		/* BASIC METHODS */
		protected override void Awake() {
				base.Awake();
				// The panel starts hidden until something calls show().
				hide();
		}

		public override void show() {
				base.show();
				// Showing the panel leaves the action buttons off; they appear only through
				// showButtons.
				hideButtons();
		}

		public override void hide() {
				base.hide();
		}

		/* CONFIGURATION METHODS */
		public void configureButton(GameObject whichButton, GameObject parent, string method) { 
				// The button needs a ButtonSendMessage component; a click then sends the message
				// named by method to parent.
				whichButton.GetComponent<ButtonSendMessage>().target = parent;
				whichButton.GetComponent<ButtonSendMessage>().message = method;
		}

		public void touchOutGUI() { 
			b_touch_outGUI = true;
			// A touch outside the GUI closes the add-system popup if it is open.
			if (Visor3DActivity.getInstance().IsAddShown) {
				hideAddSystem();
			} 
		}

		/* VISIBILITY METHODS FOR BUTTONS */
		public void hideButtons() {
				alpha_btn.SetActive(false);
				descrip_btn.SetActive(false);
				tip_btn.SetActive(false);
				hideAddSystem();
				b_visible = false;
				// The zoom slider is turned off here only on multi-touch platforms, and
				// showButtons does not turn it back on.
				if (Platform.MultiTouch()) {
					this.zoom_slider.gameObject.SetActive(false);
				}
		}

		public void showSystemIcon() {
				system_icon.gameObject.SetActive(true);
		} 

		public void hideSystemIcon() {
				system_icon.gameObject.SetActive(false);
		}

		public void showArabLogo() {
		} 

		public void hideArabLogo() {
		}

		public void showButtons() {
				alpha_btn.SetActive(true);
				descrip_btn.SetActive(true);
				tip_btn.SetActive(true);
				// The tip button always starts disabled when shown, so enableTipBtn must come
				// after this call.
				enableTipBtn(false);
				b_visible = true;
		}

		public void enableTipBtn(bool b_enable_tip) {
			if (this.b_visible) {
				// Turning the collider off stops the tip button from receiving touches; enabling
				// it also switches the sprite to the other fixed color and replays the scale tween
				// from the start.
				this.tip_btn.GetComponent<BoxCollider>().enabled = b_enable_tip;
				if (b_enable_tip) {
					Color32 backgroundColor = new Color32(243, 177, 39, 255);			
					this.tip_btn.GetComponent<UISprite>().color =  backgroundColor;	
				} else {
					Color32 backgroundColor = new Color32(153, 53, 43, 255);			
					this.tip_btn.GetComponent<UISprite>().color = backgroundColor;
					
				}
				if (b_enable_tip) {
					this.tip_btn.GetComponent<TweenScale>().ResetToBeginning();
					this.tip_btn.GetComponent<TweenScale>().enabled = true;
				}
			}
		}

		/* UPDATE */
		private void Update() {
				/* To avoid check b_touch_outGUI always */
				if (Input.GetMouseButtonUp(0)) { 
						/* Recover status (Set to false) */
						b_touch_outGUI = false;
				}
		}

		/******************************/
		/* BUTTONS SYSTEM WINDOW MENU */
		/******************************/

		/* ADD SYSTEM AT HUMAN BODY */
		public void resetAddSystem(bool enableExcretory) {
				// Every system button returns to the not-selected state, except that excretory
				// depends on the flag and reproductive is always disabled.
				this.system_icon.gameObject.SetActive(true);

				this.respiratoryButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.NOSELECTED_STATE);
				this.circulationButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.NOSELECTED_STATE);
				this.skeletalButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.NOSELECTED_STATE);
				this.muscularButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.NOSELECTED_STATE);
				this.digestiveButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.NOSELECTED_STATE);

				if (enableExcretory) { 
						this.excretoryButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.NOSELECTED_STATE);
				} else { 
						this.excretoryButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.DISABLE_STATE);
				}

				this.nervousButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.NOSELECTED_STATE);
			    this.reproductiveButton.GetComponent<StateButton>().setStateButton(StateButton.TypeStateButton.DISABLE_STATE);
		}

		public void showAddSystem(GameObject btnSystemHightlight) {
				this.add_system.SetActive(true);

				StateButton btnSelected = btnSystemHightlight.GetComponent<StateButton>();
				// Only the given button is highlighted; the other buttons keep whatever state
				// resetAddSystem gave them.
				btnSelected.setStateButton(StateButton.TypeStateButton.SELECTED_HIGHLIGHT);
		}

		public StateButton.TypeStateButton getTypeButton(GameObject btnSystemHightlight) {
				return btnSystemHightlight.GetComponent<StateButton>().CurrentStateButton;
		}

		public void setTypeButtonSystem(StateButton.TypeStateButton newState, GameObject btnSystemHightlight) {
				btnSystemHightlight.GetComponent<StateButton>().setStateButton(newState);
		}

		/* TWEEN EFFECTS OF ADD SYSTEM */
		public void resetTweenScale() {
				TweenScale ts = add_system.GetComponent<TweenScale>();

				// Rewinding before enabling makes the popup's scale tween replay from its first
				// frame each time.
				ts.ResetToBeginning();
				ts.enabled = true;
		}

		/* HIDE ADD SYSTEM */
		public void hideAddSystem() {
				// The flag is cleared and the tween rewound before the popup is deactivated, so
				// the next opening starts from the tween's beginning.
				Visor3DActivity.getInstance().IsAddShown = false;
				resetTweenScale();

				add_system.SetActive(false);

				// Desactivate REAL Green Circles of BottomBar Main
				AnatomyBarActivity.instance.deselectButton(LearnBarConfiguration.buttonLearn.ADD_SYSTEM);
		}

		public string getNameSystemIcon(AnatomySharedData.TYPE_SYSTEM tSystem) {
			// Both reproductive variants share one sprite name, and any system not listed falls
			// back to the digestive sprite.
			switch (tSystem) {
				case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:          return "circulation_system";
				case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:      return "central_nervous_system";
				case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:            return "digestive_system";
				case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:            return "excretory_system";
				case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:             return "muscular_system";
				case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:          return "respiratory_system";
				case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:             return "skeletal_system";
		        case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM:     return "reproductive_system";
		        case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM:    return "reproductive_system";       
				default:                                                        return "digestive_system";
			}
		} 

		public void setSystemIcon(AnatomySharedData.TYPE_SYSTEM tSystem) {
				system_icon.spriteName = getNameSystemIcon(tSystem);
		}

	    /******************************/
	    /* RERPODUCTIVE CHECKER ICONOS */
	    /******************************/

	    public void ShowReproductiveIcon(bool isSelectedFemale) {
		   this.male_icon.SetActive(true);
		   this.female_icon.SetActive(true);       

		   // Both icons are made visible first, then one of them is given the selected color.
		   switchReproductiveIcon(isSelectedFemale);
	    }

	    public void HideReproductiveIcon() {
		    this.male_icon.SetActive(false);
		    this.female_icon.SetActive(false);
	    }

	    public void switchReproductiveIcon(bool isSelectedFemale) {
		    UISprite male_icon_spr   = this.male_icon.GetComponent<UISprite>();
		    UISprite female_icon_spr = this.female_icon.GetComponent<UISprite>();

		    Color32 colorSelected   = new Color32(251, 121, 21,  255);
		    Color32 colorNoSelected = new Color32(247, 203, 107, 255);
		        
		    // The chosen sex gets colorSelected and the other icon gets colorNoSelected, so
		    // exactly one icon shows as selected.
		    if (isSelectedFemale) {
			    female_icon_spr.color = colorSelected;
			    male_icon_spr.color   = colorNoSelected;
		    } else {
			    female_icon_spr.color = colorNoSelected;
			    male_icon_spr.color   = colorSelected;
		    }
	    }
}
