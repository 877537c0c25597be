using CD;
using GUI;
using System;
using UnityEngine;

/// <summary>Manager activity <c>MainActivity</c> for application</summary>
/// <remarks>This activity controls the modules:...</remarks>
public class MainActivity : Activity, Observer
{
    //activity control variable
    protected static MainActivity _instance;

    //managers variables
    public MBU_Manager managerMBUs;
    public TipsManager managerTips;
    public Visor_Manager managerVisor;
    public LoadingGUI Loading_GUI;

    //camera
    public Camera mainCamera;
    //camera NGUI
    public Camera cameraNGUI;
    //camera for Guided AR's
    GameObject parentCamera_path;
    public Camera mainCamera_path;

    //visor3Dactivity manager for particular situations
    public string current_menu;
    //ONBACK DELEGATE
    /// <summary>
    /// Delegate to configure back button platform event
    /// </summary>
    public delegate void onBack();
    /// <summary>
    /// onBack delegate event
    /// </summary>
    public onBack onBackPress;

    //ActivityInterface
    private object _observable;

    //gets instance method
    /// <summary>
    /// Gets a MainActivity singleton instance
    /// </summary>
    /// <returns></returns>
    public static MainActivity getInstance()
    {
        if (MainActivity._instance == null)
        {
            // Create GameObject and add attach dynamically
            MainActivity._instance = new GameObject("MainActivity").AddComponent<MainActivity>();
            ActivityManager.getInstance().register(MainActivity._instance);
            Activity.moveToActivitiesGroup(MainActivity._instance);
            ActivityManager.getInstance().addActivityToExceptionList(MainActivity._instance);
        }
        return MainActivity._instance;
    }

    #region Control methods
    /// <summary>
    /// Method to initialize activity
    /// </summary>
    /// <returns>boolean</returns>
    /// <seealso cref="managerVisor">managerVisor Variable</seealso>
    /// <seealso cref="managerMBUs">managerMBUs Variable</seealso>
    /// <seealso cref="managerTips">managerTips Variable</seealso>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        managerVisor = GameObject.Find("Main").GetComponent<Visor_Manager>();
        managerMBUs = new MBU_Manager();
        managerMBUs.MBU_CreateSystems();
        managerTips = new TipsManager();

        AnatomyBarActivity.instance.init();
        AnatomyMainMenuActivity.getInstance().init();

        AnatomyOptionsActivity.instance.FillColors(
            new Color32(246, 178, 33, 255),
            new Color32(223, 137, 19, 255),
            new Color32(247, 203, 107, 255),
            new Color32(153, 53, 43, 255),
            new Color32(118, 86, 16, 255),
            new Color32(153, 53, 43, 255),
            new Color32(118, 86, 16, 255),
            new Color32(118, 86, 16, 255),
            new Color32(247, 203, 107, 255),
            new Color32(118, 86, 16, 255),
            new Color32(118, 86, 16, 255));

        Visor3DActivity.getInstance().freeze();

        #region MATCH GESTURES ARguides
        if (Platform.AR())
        {
            AugmentedRealityActivity.instance.init();
            AugmentedRealityActivity.instance.toggleMode("noAR");
        }
        #endregion

        setState = State.OPENED;

        return true;
    }

    /// <summary>
    /// Method to finish activity
    /// </summary>
    /// <returns>boolean</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        setState = State.CLOSED;
        return true;
    }
    #endregion

    #region Observer Methods
    public void setObservable(Observable observable)
    {
        _observable = observable;
    }

    public void update(System.Object obj = null)
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return;

        // For now only Tablets move Visor3D using a texture
        if (ClickPlayActivity.instance.isMarkerDefined)
        {
            Visor3DActivity.getInstance().attachToMarker1();
        }
        else
        {
            Visor3DActivity.getInstance().attachToMarker2(false);
        }
    }
    #endregion

    #region ArGuides+GestureMatchGame
    //change between normal camera and exe camera mode 
    public void switchMainCameras(bool isPathCamera)
    {
        if (isPathCamera)
        {
            mainCamera.gameObject.SetActive(false);
            parentCamera_path.SetActive(true);
        }
        else
        {
            mainCamera.gameObject.SetActive(true);
            parentCamera_path.SetActive(false);
        }
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        //camera
        mainCamera = GameObject.Find("/noARCamera").GetComponent<Camera>();

        parentCamera_path = GameObject.Find("/noARCamera_path");
        mainCamera_path = parentCamera_path.transform.FindChildByName("camera").GetComponent<Camera>();
        switchMainCameras(false);

        //camera NGUI
        cameraNGUI = GameObject.Find("/UI Root/Camera").camera;
        Loading_GUI = GameObject.Find("/UI Root/Camera/LoadingGUI").GetComponent<LoadingGUI>();
    }

    void Start()
    {
#if !UNITY_EDITOR
		
		if(Platform.Tablet())
		{
      GameObject.Find("UserDefinedTargetBuilder").GetComponent<MyUserDefinedTargetEventHandler>().Attach(this);
		}
#endif
    }

    void Update()
    {
        // Update method for hardWare control
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            TriggerOnBack();
        }

    }
    #endregion
    /// <summary>
    /// Trigger onBackPress else nothing to do
    /// </summary>
    /// <seealso cref="onBackPress">onBackPress Variable</seealso>
    public void TriggerOnBack()
    {
        if (onBackPress != null)
        {
            onBackPress();
        }

    }

    #region Helper methods
    #endregion

    #region Coroutines
    #endregion
}
