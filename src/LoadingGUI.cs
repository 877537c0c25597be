/*
 * Loading overlay with two layouts: a system-loading one and an RA one. show picks between them
 * from is_loading_ra, which both public entry points set before calling show. Each entry point
 * sets the system icon (both reproductive systems share one sprite) and a localized label, then
 * restarts this object's TweenAlpha. show also sets that tween's delay from wait and the chosen
 * layout.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LoadingGUI : Gui
{
    #region VARIABLES

    //CAMERA
    public GameObject loading_system;
    public UISprite system_icon_0;
    public UILabel loading_label_0;
    public UILabel titleTip_label;
    public UILabel tip_label;

    public GameObject quote_left;
    public GameObject quote_right;


    /// <summary>
    /// TweenAlpha on this object; both loaders reset and re-enable it, and show sets its delay.
    /// </summary>
    TweenAlpha alpha;
    /// <summary>
    /// Time.time at the last show; waitCorout measures what is left of a 6 s window from it.
    /// </summary>
    float show_ini_moment;
    float wait_time;
    /// <summary>
    /// showLoading_RA sets this true, and showLoadingSystem leaves it false.
    /// </summary>
    bool wait;

    public GameObject loading_RA;
    public UISprite system_icon_Ra;
    public UILabel loading_label_Ra;

    private bool is_loading_ra;
    #endregion

    private bool b_update = true;

    #region FUNTCIONS
    // Use this for initialization
    protected override void Awake()
    {
        // The tween is fetched before hide runs, so the overlay starts hidden.
        base.Awake();
        alpha = this.gameObject.GetComponent<TweenAlpha>();
        hide();


    }

    /// <summary>
    /// The delay is 6 s only when wait is set for a non-RA load, otherwise 0.5 s. For example,
    /// showLoading_RA sets wait true but also is_loading_ra, which gives 0.5 s.
    /// </summary>
    public override void show()
    {
        base.show();

        if (is_loading_ra)
        {
            loading_system.SetActive(false);
            loading_RA.SetActive(true);
        }
        else
        {
            loading_system.SetActive(true);
            loading_RA.SetActive(false);
        }

        show_ini_moment = Time.time;        
        b_update = true;
        if (wait)
        {
            if (!is_loading_ra)
            {
                alpha.delay = 6f;
            }
            else { alpha.delay = .5f; }
        }
        else
        {
            alpha.delay = .5f;
        }

       
    }

    public override void hide()
    {
        base.hide();
        b_update = false;
    }

    /// <summary>
    /// The icon name is the lower-cased system name plus "_system"; for example, a name of
    /// "Nervous" gives "nervous_system".
    /// </summary>
    public void showLoadingSystem(AnatomySharedData.TYPE_SYSTEM tSystem, bool _wait=true)
    {
        is_loading_ra = false;
        
        // SKIN IN LOADING //
        if (tSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM || tSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM)
        {
            // FIXED FOR REPRODUCTIVE //
            system_icon_0.spriteName = "reproductive_system";
        }
        else
        {
            system_icon_0.spriteName = AnatomySharedData.getNameSystem(tSystem).ToLower() + "_system";
        }

        // CHANGE LANGUAGE LOADING //
        loading_label_0.text = Language.Get("loading", "Anatomy_General");

        // TIPS LOADING  //
        string tipMsn = MainActivity.getInstance().managerTips.getTipSystem(tSystem);
        // A non-empty tip shows the tip title and text; an empty tip only hides the title.
        if (tipMsn != string.Empty)
        {
            titleTip_label.GetComponent<UIWidget>().alpha = 1;
            tip_label.text = tipMsn;
            titleTip_label.text = Language.Get("titleTipLoading", "Anatomy_General");
        }
        else
        {
            titleTip_label.GetComponent<UIWidget>().alpha = 0;
        }

        // ACTIVE LOADING  //
        alpha.ResetToBeginning();
        alpha.enabled = true;
        wait = _wait;
		wait = false;

        // ADD QUOTE LOADING //
        if (!wait)
        {
            // On this path the tip is cleared again and the quotes hidden, leaving only icon and
            // label visible.
            tip_label.text = string.Empty;
            titleTip_label.GetComponent<UIWidget>().alpha = 0;

            system_icon_0.GetComponent<UIWidget>().alpha = 1;
            loading_label_0.GetComponent<UIWidget>().alpha = 1;
            quote_left.SetActive(false);
            quote_right.SetActive(false);
        }
        else
        {
            system_icon_0.GetComponent<UIWidget>().alpha = 1;
            loading_label_0.GetComponent<UIWidget>().alpha = 1;
            quote_left.SetActive(true);
            quote_right.SetActive(true);
            
        }

        show();

    }

    IEnumerator waitCorout()
    {
        yield return new WaitForSeconds(0.1f);

        if (wait)
        {
            // Remaining part of 6 s since show, clamped to 0..6. For example, shown at 10.0 s and
            // run at 10.1 s, the delay is 5.9 s.
            wait_time = 6 - (Time.time - show_ini_moment);
            wait_time = Mathf.Clamp(wait_time, 0, 6);

            this.gameObject.GetComponent<TweenAlpha>().delay = wait_time;
            b_update = false;
        }

    }

    public void showLoading_RA(AnatomySharedData.TYPE_SYSTEM tSystem){

        is_loading_ra = true;

		loading_system.SetActive (false);
		loading_RA.SetActive (true);

		// LOADING ICON //
        // SKIN IN LOADING //
        if (tSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM || tSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM)
        {
            // FIXED FOR REPRODUCTIVE //
            system_icon_Ra.spriteName = "reproductive_system";
        }
        else
        {
            system_icon_Ra.spriteName = AnatomySharedData.getNameSystem(tSystem).ToLower() + "_system";
        }


		// The plain "loading" text is used when AR is already on; otherwise the "loading_ra" text
		// is used.
		if (AppPlayerPrefs.AR)
			loading_label_Ra.text = Language.Get ("loading", "Anatomy_General");
		else
			loading_label_Ra.text = Language.Get ("loading_ra", "Anatomy_General");

		alpha.ResetToBeginning();
		alpha.enabled = true;
		wait = true;

		show ();
	}

    #endregion
}
