/*
 * Keeps an uppercase name label on the GUI layer, placed over a chosen 3D object. Awake caches the
 * label, its container, the fade tween and the GUI camera, then hides. setName and setTarget
 * supply the text and the target, and show replays the fade-in. While visible, Update picks the
 * world camera and, in markerless AR, turns the label on or off from marker visibility. It then
 * maps the target's world position into GUI space and pulls the base sprite left so it stays on
 * screen.
 */
using UnityEngine;
using System;
using Vuforia;

public class SelectedLabelGUI : Gui {
	public UISprite lineSprite;
	public UITexture baseSprite;
	public UILabel label;

	public Transform targetTransform;
	public string labelKey;
	

	private UILabel selected_label;
	private GameObject selected_label_GO;
	private Vector3 targetPosition;
	private Camera guiCamera, mainCamera;
	private float maxWitdhLine;
	bool is_visible;
	UISprite line_sprite;
	static UIRoot currentRoot;

	float pixelSizeAdjustment;

	TweenAlpha selectedLabelAlpha;

		
	protected override void Awake(){
		base.Awake();
		selected_label = GameObject.Find("Label_background/Label").GetComponent<UILabel>();
		selected_label_GO = GameObject.Find("SelectedLabel");
		selectedLabelAlpha = GetComponent<TweenAlpha>();

		maxWitdhLine = lineSprite.width;
		
		// get cameras
		guiCamera = GameObject.Find("/UI Root/Camera").GetComponent<Camera>();
		mainCamera = Camera.main;
		


		hide();
	}


	public override void show()
	{
		base.show ();
		is_visible = true;
		// Rewinding before enabling makes every show replay the fade from its first value rather
		// than resume a finished tween.
		selectedLabelAlpha.ResetToBeginning();
		selectedLabelAlpha.enabled = true;
	}
	
	public override void hide()
	{
		base.hide ();
		is_visible = false;
	}

	public void setName(string selected_name){
		selected_label.text = selected_name.ToUpper();
	}

	public void setTarget(GameObject _target_GO){
		targetTransform = _target_GO.transform;
	}

	// Check AR visualization conditions

	bool checkConditions(){

		// True only on an AR platform whose camera state is markerless; every other case uses the
		// non-AR camera branch in Update.
		if (Platform.AR ()) {
			if (AugmentedRealityActivity.camState == VuforiaCamState.MARKERLESS) {
				return true;
			}
			return false;
		}

		return false;
	}

void Update(){
		if (is_visible) {
			
		if (checkConditions ()) {
				mainCamera = GameObject.Find ("ARCamera/Camera").camera;

				if (ClickPlayActivity.instance.isMarkerDefined) {

					if (GameObject.Find ("marker1")) {
						if (!GameObject.Find ("marker1").GetComponent<MyTrackableEventHandler> ().warper_visible) {
							selected_label_GO.SetActive (false);
						} else {
							selected_label_GO.SetActive(true);
						}
					} 

				} else {
					selected_label_GO.SetActive (false);
				}

				// Runs after the marker1 branch, so a visible marker2 turns the label back on even
				// when that branch switched it off.
				if(GameObject.Find("marker2").GetComponent<MyTrackableEventHandler> ().warper_visible){
					selected_label_GO.SetActive (true);
				}
		} else {
				mainCamera = Visor3DActivity.getInstance ().noARCamera.camera;
		}

		// currentRoot is static, so the root lookup happens once and is shared by every instance.
		if(currentRoot==null)
		{
			currentRoot = NGUITools.GetRoot(this.gameObject).GetComponent<UIRoot>();
		}
		pixelSizeAdjustment = currentRoot.pixelSizeAdjustment;

		ConvertPositionMainCameraToGUI();
		// Drops the depth carried over from WorldToScreenPoint so the label sits on the GUI plane.
		targetPosition.z = 0.0f;
		ClampTargetPosition();

		transform.position = targetPosition;
		}
	}

	void ClampTargetPosition(){
		baseSprite.transform.localPosition = Vector3.right * lineSprite.width;

		float maxX;
		// Example: Screen.width 1024, base width 200 and pixelSizeAdjustment 2 give 1024 - 100 + 2
		// = 926 screen pixels, which become a GUI world x.
		maxX = guiCamera.ScreenToWorldPoint(Vector3.right * (Screen.width - (baseSprite.width / pixelSizeAdjustment) + 2.0f)).x;    //the +2.0f means 2 pixels of padding in the right side

		// Only the right edge is limited; a target near the left, top or bottom is not moved.
		if(maxX < baseSprite.transform.position.x){
			baseSprite.transform.position = new Vector3(maxX,
			                                        baseSprite.transform.position.y,
			                                        baseSprite.transform.position.z);
		}
	}

	void ConvertPositionMainCameraToGUI()
	{
		Vector3 screenPosition = mainCamera.WorldToScreenPoint(targetTransform.position);
		targetPosition = guiCamera.ScreenToWorldPoint(screenPosition);
	}
}
