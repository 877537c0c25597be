/*
 * Colours a button's background sprite and its child "icon" sprite to show one of four states,
 * remembering the last state applied. Awake caches both sprites, Start applies the initial state,
 * and later callers switch states through setStateButton.
 */
using UnityEngine;

public class StateButton : MonoBehaviour {
	public enum TypeStateButton{SELECTED_HIGHLIGHT, SELECTED_STATE, NOSELECTED_STATE, DISABLE_STATE}
	private UISprite backgroundButton;
	private UISprite iconButton;
	public string nameButton;
	private Color32 colorHightlightBackground     = new Color32(251, 121, 21, 255);

	private Color32 colorIconHightlight           = new Color32(153,  53, 43,255);

	private Color32 colorBackground               = new Color32(247, 203, 107,255);
	private Color32 colorIconDeselected           = new Color32(251, 121, 21,255);

	private Color32 colorIconSelected             = new Color32(153,  53, 43,255);
	private Color32 colorIconDisable               = new Color32(198,  141, 58,255);
	
	private TypeStateButton currentStateButton    = TypeStateButton.NOSELECTED_STATE;

	public TypeStateButton CurrentStateButton {
		get{ return currentStateButton; }
	}
	
	void Awake () { 
		backgroundButton = GetComponent<UISprite>();
        // Looks only for a child named "icon". Both sprites must be cached here before
        // setStateButton runs, since it writes to both.
        iconButton = this.transform.FindChildByName("icon").GetComponent<UISprite>();
	}
	// Use this for initialization
	void Start () {
		// Reapplies NOSELECTED_STATE, or whatever state setStateButton set between Awake and
		// Start.
		setStateButton(currentStateButton);
	}
	
	public void setStateButton(TypeStateButton tState){
		currentStateButton = tState;
		// Only SELECTED_HIGHLIGHT changes the background colour. The other three states share
		// colorBackground and differ only in icon tint.
		switch(tState){
		
		case TypeStateButton.SELECTED_HIGHLIGHT:
			backgroundButton.color = colorHightlightBackground;
			iconButton.color = colorIconHightlight;
			break;
		case TypeStateButton.NOSELECTED_STATE:
			backgroundButton.color = colorBackground;
			iconButton.color = colorIconDeselected;
			break;
		case TypeStateButton.SELECTED_STATE:
			backgroundButton.color = colorBackground;
			iconButton.color = colorIconSelected;
			break;
		case TypeStateButton.DISABLE_STATE:
			backgroundButton.color = colorBackground;
			iconButton.color = colorIconDisable;
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
