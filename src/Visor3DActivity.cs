using System.Collections.Generic;
using UnityEngine;

/// <summary>Manager activity <c>Visor3DActivity</c> of the 3D visor</summary>
/// <remarks>The visor shows the body (<see cref="Visor_Manager"/>) through its own camera
/// (<see cref="noARCamera"/>), or, in augmented reality, on a marker. This activity controls the
/// modules: <see cref="Visor3DGUI">Visor3DGUI</see> (the tools of the visor: transparency,
/// description, curiosity, add system, the reproductive switch, the zoom slider),
/// <see cref="SelectedLabelGUI">SelectedLabelGUI</see> (the name of the selected part),
/// <see cref="InfoGUI">InfoGUI</see> (description, curiosity and the first-time help) and
/// <see cref="LabelsInfoActivity">LabelsInfoActivity</see> (the labels of every part).
/// A touch on a part selects it and notifies the observers (the exercises); a drag turns the
/// view; a pinch, or the slider on devices without multi-touch, zooms.</remarks>
public class Visor3DActivity : Activity, Observable
{
    #region Variables
    //activity control variable
    protected static Visor3DActivity _instance;

    //GUIs
    /// <summary>
    /// The tools of the visor
    /// </summary>
    public Visor3DGUI Visor_GUI;
    /// <summary>
    /// The name label of the selected part
    /// </summary>
    public SelectedLabelGUI SelectedLabel_GUI;
    /// <summary>
    /// Description, curiosity and first-time help panels
    /// </summary>
    public InfoGUI Info_GUI;
    private GameObject labelsButton;

    //camera
    private GameObject visorCamera;

    //camera constants
    public const float DEFAULT_DISTANCE = 2.5f;
    public const float MIN_DISTANCE = 0.4f;
    public const float MAX_DISTANCE = 4.0f;
    private const float MIN_TURN_X = -80f;
    private const float MAX_TURN_X = 80f;
    private const float TURN_SPEED = 0.5f;          // degrees a pixel of drag
    private const float PINCH_SPEED = 0.01f;        // distance a pixel of pinch
    private const float ZOOM_DAMPENING = 8f;
    private const float DRAG_THRESHOLD = 10f;       // pixels before a touch is a drag
    private const float HOLD_TIME = 0.3f;           // seconds before a still touch is a click

    /// <summary>
    /// Distance from the camera to its target that the camera goes to
    /// </summary>
    public float desiredDistance = DEFAULT_DISTANCE;
    private float currentDistance = DEFAULT_DISTANCE;
    private float turnX;
    private float turnY;
    private Transform cameraTarget;

    //touch
    private bool pressed;
    private bool pendingClick;
    private bool dragging;
    private Vector3 pressPosition;
    private Vector3 lastPosition;
    private float pressTime;
    private RaycastHit[] pressHits;

    //interactions
    private bool clickEnabled = true;
    private bool dragEnabled = true;
    private bool zoomEnabled = true;

    //selection
    /// <summary>
    /// What the last touch on the view hit
    /// </summary>
    public RaycastHit[] hits = new RaycastHit[0];
    /// <summary>
    /// Name of the selected part (without its side)
    /// </summary>
    public string selected_name = string.Empty;
    private GameObject selectedObject;
    private string selectedTip = string.Empty;
    private string selectedTitle = string.Empty;

    //add system
    private bool isAddShown;

    //reproductive switch
    private bool isFemale = true;

    //pose of the body ("AR": lying on the marker, "noAR": standing)
    private string pose = AugmentedRealityActivity.MODE_NO_AR;

    //observers of the selection
    private List<Observer> observers = new List<Observer>();

    //zoom slider
    private bool settingSlider;

    private string languageSheet = "Anatomy_General";
    #endregion

    //gets instance method
    /// <summary>
    /// Gets a Visor3DActivity singleton instance
    /// </summary>
    /// <returns>the instance</returns>
    public static Visor3DActivity getInstance()
    {
        if (Visor3DActivity._instance == null)
        {
            // Create GameObject and add attach dynamically
            Visor3DActivity._instance = new GameObject("Visor3D").AddComponent<Visor3DActivity>();
            ActivityManager.getInstance().register(Visor3DActivity._instance);
            Activity.moveToActivitiesGroup(Visor3DActivity._instance);
        }
        return Visor3DActivity._instance;
    }

    #region Properties
    /// <summary>
    /// The visor's own camera (when augmented reality is off)
    /// </summary>
    public GameObject noARCamera
    {
        get { return visorCamera; }
    }

    /// <summary>
    /// The selected part; setting null deselects it
    /// </summary>
    public GameObject objectSelected
    {
        get { return selectedObject; }
        set
        {
            if (value == null)
                clearSelection();
            else
                selectedObject = value;
        }
    }

    /// <summary>
    /// Whether the window to add systems shows
    /// </summary>
    public bool IsAddShown
    {
        get { return isAddShown; }
        set { isAddShown = value; }
    }
    #endregion

    #region Control methods
    /// <summary>
    /// Method to initialize activity: shows the visor of the selected system
    /// </summary>
    /// <returns>boolean</returns>
    /// <seealso cref="Visor3DGUI.show">Visor3DGUI.show</seealso>
    /// <seealso cref="InfoGUI.showFeedBack_bar">InfoGUI.showFeedBack_bar</seealso>
    public override bool init()
    {
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        AnatomySharedData.TYPE_SYSTEM system = SystemSelectorActivity.getInstance().SelectedSystem;
        isFemale = system != AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM;

        enableAllInteractions();
        resetTransparency();

        Visor_GUI.show();
        Visor_GUI.setSystemIcon(system);
        Visor_GUI.showSystemIcon();
        if (isReproductive(system))
            Visor_GUI.ShowReproductiveIcon(isFemale);
        else
            Visor_GUI.HideReproductiveIcon();

        clearSelection();
        resetCamera();
        setState = State.OPENED;
        refreshLearnTools();

        if (isLearn())
        {
            // The first time, a help bar explains the tools
            if (AnatomyPlayerPrefs.feedback_info)
                Info_GUI.showFeedBack_bar(Visor_GUI.getNameSystemIcon(system));

            Analytics.GetInstance().SendScreen("Visor3D " + system.ToString());
        }

        return true;
    }

    /// <summary>
    /// Method to finish activity: hides the visor's GUIs and the body
    /// </summary>
    /// <returns>boolean</returns>
    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        if (LabelsInfoActivity.getInstance().state == State.OPENED)
            LabelsInfoActivity.getInstance().finish();
        else // an exercise hid the left halves of the double parts
            MainActivity.getInstance().managerMBUs.configureSystemForVisor(SystemSelectorActivity.getInstance().SelectedSystem);

        clearSelection();
        hideAddSystem();
        closeInfo(true);
        Visor_GUI.hide();
        SelectedLabel_GUI.hide();

        // The body hides with the visor
        Visor_Manager visor = MainActivity.getInstance().managerVisor;
        visor.activeSystem(false);
        visor.manageCommon_groups();

        freeze();
        setState = State.CLOSED;
        return true;
    }

    /// <summary>
    /// Freezes the visor: touches, drags and zooms do nothing
    /// </summary>
    public override void freeze()
    {
        base.freeze();
        pressed = false;
        pendingClick = false;
        dragging = false;
        refreshLearnTools();
    }

    /// <summary>
    /// Unfreezes the visor
    /// </summary>
    public override void unfreeze()
    {
        base.unfreeze();
        refreshLearnTools();
    }

    /// <summary>
    /// Enables touches, drags and zooms
    /// </summary>
    public void enableAllInteractions()
    {
        clickEnabled = true;
        dragEnabled = true;
        zoomEnabled = true;
    }

    /// <summary>
    /// Disables touches, drags and zooms
    /// </summary>
    public void disableAllInteractions()
    {
        clickEnabled = false;
        dragEnabled = false;
        zoomEnabled = false;
        pendingClick = false;
        dragging = false;
    }

    /// <summary>
    /// Enables or disables the touches that select parts
    /// </summary>
    /// <param name="enable">whether touches select</param>
    public void enableClick(bool enable)
    {
        clickEnabled = enable;
        if (!enable)
            pendingClick = false;
    }

    /// <summary>
    /// Goes one step back inside the visor: closes what is open over it
    /// </summary>
    /// <returns>true when something was closed, false when the visor itself must be left</returns>
    public bool handleOnBack()
    {
        if (LabelsInfoActivity.getInstance().state == State.OPENED)
        {
            LabelsInfoActivity.getInstance().finish();
            return true;
        }
        if (Info_GUI.isShown)
        {
            closeInfo(false);
            return true;
        }
        if (isAddShown)
        {
            hideAddSystem();
            return true;
        }
        return false;
    }
    #endregion

    #region Observable methods
    /// <summary>
    /// Attaches an observer that is notified when a touch hits a part
    /// </summary>
    /// <param name="observer">the observer</param>
    public void attach(Observer observer)
    {
        if (observer == null || observers.Contains(observer))
            return;

        observers.Add(observer);
        observer.setObservable(this);
    }

    private void notifyObservers(GameObject part)
    {
        foreach (Observer observer in observers.ToArray())
            observer.update(part);
    }
    #endregion

    #region Camera methods
    /// <summary>
    /// Puts the camera back: in front of the system, at the default distance
    /// </summary>
    public void resetCamera()
    {
        cameraTarget = null;
        turnX = 0f;
        turnY = 0f;
        desiredDistance = DEFAULT_DISTANCE;
        currentDistance = DEFAULT_DISTANCE;
        pressed = false;
        pendingClick = false;
        dragging = false;
        setSliderValue(DEFAULT_DISTANCE);
        placeCamera();
    }

    /// <summary>
    /// Points the camera at a part (the test exercise)
    /// </summary>
    /// <param name="partName">name of the part (without its side)</param>
    public void selectTarget(string partName)
    {
        clearSelection();

        Transform part = findPart(partName);
        if (part == null)
            part = findPart(partName + "_left");
        if (part != null)
            cameraTarget = part;

        placeCamera();
    }

    /// <summary>
    /// Sets the pose of the body
    /// </summary>
    /// <param name="mode">"AR": lying on the marker; "noAR": standing</param>
    public void poseBody(string mode)
    {
        pose = mode == AugmentedRealityActivity.MODE_AR ? AugmentedRealityActivity.MODE_AR : AugmentedRealityActivity.MODE_NO_AR;

        GameObject body = bodySystem();
        if (body == null)
            return;

        if (pose == AugmentedRealityActivity.MODE_AR)
            body.transform.localRotation = Quaternion.Euler(90f, 0f, 0f);
        else
            body.transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Puts the body on the marker that the user defined (marker1)
    /// </summary>
    public void attachToMarker1()
    {
        attachToMarker(MyUserDefinedTargetEventHandler.TARGET_NAME);
    }

    /// <summary>
    /// Puts the body on the printed marker (marker2)
    /// </summary>
    /// <param name="waitForTracking">whether the body hides until the marker is tracked (false: it
    /// shows as the mode says)</param>
    public void attachToMarker2(bool waitForTracking)
    {
        MyTrackableEventHandler handler = attachToMarker("marker2");
        if (handler != null && waitForTracking && !handler.IsTracked)
            handler.hideChild();
    }

    private MyTrackableEventHandler attachToMarker(string markerName)
    {
        if (!Platform.AR())
            return null;

        GameObject body = bodySystem();
        GameObject marker = GameObject.Find(markerName);
        if (body == null || marker == null)
            return null;

        if (body.transform.parent != marker.transform)
        {
            // What the old marker hid shows again before the body leaves it
            if (body.transform.parent != null)
            {
                foreach (MyTrackableEventHandler oldHandler in body.transform.parent.GetComponents<MyTrackableEventHandler>())
                    oldHandler.showChild();
            }

            body.transform.parent = marker.transform;
            body.transform.localPosition = Vector3.zero;
            poseBody(pose);
        }

        MyTrackableEventHandler handler = marker.GetComponent<MyTrackableEventHandler>();
        handler.refreshChild();
        return handler;
    }
    #endregion

    #region Selection methods
    /// <summary>
    /// Sets the material of the selected part (both sides of a double part)
    /// </summary>
    /// <param name="material">the material</param>
    public void setMaterial(Material material)
    {
        if (selectedObject == null || material == null)
            return;

        selectedObject.renderer.material = material;

        MBU_ident ident = selectedObject.GetComponent<MBU_ident>();
        if (ident != null && ident.MBU_owner != null && ident.MBU_owner.b_double)
        {
            GameObject other = ident.MBU_owner.MBU_GO == selectedObject ? ident.MBU_owner.MBU_GO2 : ident.MBU_owner.MBU_GO;
            if (other != null)
                other.renderer.material = material;
        }
    }

    // Selects a touched part: its name label, the tools of the visor, the observers
    private void selectPart(GameObject part)
    {
        MBU_ident ident = part.GetComponent<MBU_ident>();
        MBU mbu = ident.MBU_owner;

        MainActivity.getInstance().managerMBUs.deselectMBUs();
        MainActivity.getInstance().managerMBUs.selectMBU_GO(part);

        selectedObject = part;
        selected_name = mbu.name;

        // Name from the part's own system sheet, else from the common groups
        AnatomySharedData.TYPE_SYSTEM system = mbu.system_type;
        if (system == AnatomySharedData.TYPE_SYSTEM.DEFAULT)
            system = SystemSelectorActivity.getInstance().SelectedSystem;
        selectedTitle = Language.Get(selected_name, AnatomySharedData.getNameSystem(system) + "_System");
        if (selectedTitle.Contains("#!#"))
            selectedTitle = Language.Get(selected_name, "Common_Groups_System");

        SelectedLabel_GUI.setName(selectedTitle);
        SelectedLabel_GUI.setTarget(part);
        SelectedLabel_GUI.show();

        // The tools of the visor, in Learn
        if (isLearn())
        {
            selectedTip = MainActivity.getInstance().managerTips.getTipFromMBU(selected_name, system);
            if (string.IsNullOrEmpty(selectedTip) || selectedTip.Contains("#!#"))
                selectedTip = mbu.curiosity;

            Visor_GUI.showButtons();
            Visor_GUI.enableTipBtn(!string.IsNullOrEmpty(selectedTip));
        }
    }

    // Deselects the selected part
    private void clearSelection()
    {
        MBU_Manager manager = MainActivity.getInstance().managerMBUs;
        if (manager != null)
            manager.deselectMBUs();
        else
            SelectedLabel_GUI.hide();

        selectedObject = null;
        selected_name = string.Empty;
        selectedTip = string.Empty;
        selectedTitle = string.Empty;

        if (Visor_GUI.isShown)
            Visor_GUI.hideButtons();
    }

    // A click on the view: select what was touched, or clear
    private void processClick()
    {
        pendingClick = false;
        if (!clickEnabled || _state != State.OPENED || condition != State.OPENING)
            return;

        // A touch closes what is open over the view
        if (Info_GUI.isShown)
            closeInfo(false);
        if (isAddShown)
            Visor_GUI.touchOutGUI();

        hits = pressHits != null ? pressHits : new RaycastHit[0];

        GameObject part = touchedPart(hits);
        if (part != null)
        {
            selectPart(part);
            notifyObservers(part);
            hits = new RaycastHit[0]; // handled: a later time-out finds no touch
        }
        else
        {
            clearSelection();
        }
    }

    // The first hit that is a part of the body
    private GameObject touchedPart(RaycastHit[] touchHits)
    {
        foreach (RaycastHit hit in touchHits)
        {
            if (hit.transform == null)
                continue;

            GameObject go = hit.transform.gameObject;
            if (go.layer == LayerMask.NameToLayer("GUI") && LayerMask.NameToLayer("GUI") != 0)
                continue;

            MBU_ident ident = go.GetComponent<MBU_ident>();
            if (ident != null && ident.MBU_owner != null)
                return go;
        }
        return null;
    }
    #endregion

    #region Add system methods
    /// <summary>
    /// Shows the window to add or remove the linked systems (again: hides it)
    /// </summary>
    public void showAddSystem()
    {
        if (isAddShown)
        {
            hideAddSystem();
            return;
        }

        GameObject mainButton = systemButton(SystemSelectorActivity.getInstance().SelectedSystem);
        Visor_GUI.resetTweenScale();
        Visor_GUI.showAddSystem(mainButton);
        isAddShown = true;
    }

    /// <summary>
    /// Hides the window to add systems
    /// </summary>
    public void hideAddSystem()
    {
        if (Visor_GUI.isShown)
            Visor_GUI.hideAddSystem();
        else
            isAddShown = false;
    }

    /// <summary>
    /// Resets the window to add systems: no linked system added; excretory is off when the main
    /// system has no link with it
    /// </summary>
    public void resetAddSystem()
    {
        AnatomySharedData.TYPE_SYSTEM system = SystemSelectorActivity.getInstance().SelectedSystem;

        // The buttons wake when their window first shows
        bool wasActive = Visor_GUI.add_system.activeSelf;
        Visor_GUI.add_system.SetActive(true);
        Visor_GUI.resetAddSystem(hasLink(system, AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM));
        Visor_GUI.add_system.SetActive(wasActive);

        Visor_GUI.setSystemIcon(system);
        hideAddSystem();
    }

    // Adds or removes a linked system
    private void toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM tSystem)
    {
        AnatomySharedData.TYPE_SYSTEM mainSystem = SystemSelectorActivity.getInstance().SelectedSystem;
        if (tSystem == mainSystem || !hasLink(mainSystem, tSystem))
            return;

        GameObject button = systemButton(tSystem);
        switch (Visor_GUI.getTypeButton(button))
        {
            case StateButton.TypeStateButton.NOSELECTED_STATE:
                MainActivity.getInstance().managerVisor.addLinkedSystem(tSystem);
                Visor_GUI.setTypeButtonSystem(StateButton.TypeStateButton.SELECTED_STATE, button);
                break;
            case StateButton.TypeStateButton.SELECTED_STATE:
                clearSelection();
                MainActivity.getInstance().managerVisor.removeLinkedSystem(tSystem);
                Visor_GUI.setTypeButtonSystem(StateButton.TypeStateButton.NOSELECTED_STATE, button);
                break;
            default:
                return;
        }
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);
    }

    private GameObject systemButton(AnatomySharedData.TYPE_SYSTEM tSystem)
    {
        switch (tSystem)
        {
            case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM: return Visor_GUI.respiratoryButton;
            case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM: return Visor_GUI.circulationButton;
            case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM: return Visor_GUI.skeletalButton;
            case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM: return Visor_GUI.muscularButton;
            case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM: return Visor_GUI.digestiveButton;
            case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM: return Visor_GUI.excretoryButton;
            case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM: return Visor_GUI.nervousButton;
            default: return Visor_GUI.reproductiveButton;
        }
    }
    #endregion

    #region Helper methods
    // The visor of Learn (not an exercise)
    private bool isLearn()
    {
        return AnatomyBarActivity.instance.Location == AnatomyBarActivity.LocationBar.LEARN_VISOR_LOC;
    }

    // The labels button shows in the visor of Learn only, while it runs or shows the labels
    private void refreshLearnTools()
    {
        if (labelsButton == null)
            return;

        labelsButton.SetActive(_state == State.OPENED && isLearn() &&
            (condition == State.OPENING || LabelsInfoActivity.getInstance().state == State.OPENED));
    }

    private static bool isReproductive(AnatomySharedData.TYPE_SYSTEM tSystem)
    {
        return tSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM ||
               tSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM;
    }

    // Whether a system is linked with the main system
    private static bool hasLink(AnatomySharedData.TYPE_SYSTEM mainSystem, AnatomySharedData.TYPE_SYSTEM tSystem)
    {
        AnatomySharedData.TYPE_SYSTEM[] links;
        switch (mainSystem)
        {
            case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM: links = AnatomySharedData.digestive_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM: links = AnatomySharedData.respiration_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM: links = AnatomySharedData.circulation_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM: links = AnatomySharedData.excretor_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM: links = AnatomySharedData.nervous_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM: links = AnatomySharedData.skeletal_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM: links = AnatomySharedData.muscular_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM: links = AnatomySharedData.reproductive_boy_system_links; break;
            case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM: links = AnatomySharedData.reproductive_girl_system_links; break;
            default: return false;
        }
        return System.Array.IndexOf(links, tSystem) >= 0;
    }

    // The body (as the rest of the project finds it)
    private GameObject bodySystem()
    {
        return GameObject.Find("BodySystem");
    }

    // A part of the body by its exact name (no blank object is made)
    private Transform findPart(string partName)
    {
        GameObject body = bodySystem();
        return body != null ? findChild(body.transform, partName) : null;
    }

    private static Transform findChild(Transform parent, string childName)
    {
        foreach (Transform child in parent)
        {
            if (child.name == childName)
                return child;
            Transform found = findChild(child, childName);
            if (found != null)
                return found;
        }
        return null;
    }

    // Parts made transparent show opaque again
    private void resetTransparency()
    {
        GameObject body = bodySystem();
        if (body == null)
            return;

        foreach (MBU_ident ident in body.GetComponentsInChildren<MBU_ident>(true))
        {
            if (ident.b_is_transparent)
            {
                ident.b_is_transparent = false;
                ident.recoverMaterial();
            }
        }
    }

    // Hides the description, curiosity or help panel (force: the help too, without marking it seen)
    private void closeInfo(bool force)
    {
        if (!Info_GUI.isShown)
            return;

        if (force)
            Info_GUI.gameObject.SetActive(false);
        else
            Info_GUI.hide();
    }

    // The camera of the touches: the device's in augmented reality, else the visor's
    private Camera touchCamera()
    {
        if (Platform.AR() && AugmentedRealityActivity.IsAR)
            return GameObject.Find("ARCamera/Camera").camera;
        return noARCamera.camera;
    }

    private RaycastHit[] castTouch(Vector3 screenPosition)
    {
        Camera cam = touchCamera();
        if (cam == null)
            cam = Camera.main;
        if (cam == null)
            return new RaycastHit[0];

        Ray ray = cam.ScreenPointToRay(screenPosition);
        return Physics.RaycastAll(ray);
    }

    // Places the visor's camera around its target
    private void placeCamera()
    {
        if (noARCamera == null)
            return;

        Vector3 center = Vector3.zero;
        if (cameraTarget != null)
        {
            center = cameraTarget.position;
        }
        else
        {
            Visor_Manager visor = MainActivity.getInstance().managerVisor;
            if (visor != null && visor.objNull != null)
                center = visor.objNull.transform.position;
        }

        Quaternion rotation = Quaternion.Euler(turnX, turnY, 0f);
        noARCamera.transform.rotation = rotation;
        noARCamera.transform.position = center - rotation * Vector3.forward * currentDistance;
    }

    private static float distanceToSlider(float value)
    {
        return Mathf.Clamp01((MAX_DISTANCE - value) / (MAX_DISTANCE - MIN_DISTANCE));
    }

    private void setSliderValue(float value)
    {
        if (Visor_GUI == null || Visor_GUI.zoom_slider == null)
            return;

        settingSlider = true;
        Visor_GUI.zoom_slider.value = distanceToSlider(value);
        settingSlider = false;
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        //camera
        visorCamera = GameObject.Find("/noARCamera");

        //GUIs
        Visor_GUI = GameObject.Find("Visor3DGUI").GetComponent<Visor3DGUI>();
        SelectedLabel_GUI = GameObject.Find("SelectedLabelGUI").GetComponent<SelectedLabelGUI>();
        Info_GUI = GameObject.Find("InfoGUI").GetComponent<InfoGUI>();

        //visor tools
        Visor_GUI.configureButton(Visor_GUI.alpha_btn, gameObject, "alphaButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.descrip_btn, gameObject, "descripButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.tip_btn, gameObject, "tipButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.male_icon, gameObject, "maleButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.female_icon, gameObject, "femaleButtonMethod");

        //add system
        Visor_GUI.configureButton(Visor_GUI.respiratoryButton, gameObject, "respiratoryButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.circulationButton, gameObject, "circulationButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.skeletalButton, gameObject, "skeletalButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.muscularButton, gameObject, "muscularButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.digestiveButton, gameObject, "digestiveButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.excretoryButton, gameObject, "excretoryButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.nervousButton, gameObject, "nervousButtonMethod");
        Visor_GUI.configureButton(Visor_GUI.reproductiveButton, gameObject, "reproductiveButtonMethod");

        //labels of every part
        labelsButton = Visor_GUI.transform.FindChildByName("labels_btn").gameObject;
        Visor_GUI.configureButton(labelsButton, gameObject, "labelsButtonMethod");
        labelsButton.SetActive(false);

        //zoom slider
        if (Visor_GUI.zoom_slider != null)
            EventDelegate.Add(Visor_GUI.zoom_slider.onChange, new EventDelegate.Callback(onZoomSlider));

        //info panels and first-time help close when clicked
        Info_GUI.configureButtons(gameObject, "closeInfoMethod");
        if (Info_GUI.descrip_panel != null)
            Visor_GUI.configureButton(Info_GUI.descrip_panel, gameObject, "closeInfoMethod");
        if (Info_GUI.tip_panel != null)
            Visor_GUI.configureButton(Info_GUI.tip_panel, gameObject, "closeInfoMethod");
    }

    void Update()
    {
        if (_state != State.OPENED)
            return;

        if (condition == State.OPENING)
            handleInput();
        else
            pendingClick = false;

        // The visor's camera follows the zoom
        if (!AugmentedRealityActivity.IsAR)
        {
            desiredDistance = Mathf.Clamp(desiredDistance, MIN_DISTANCE, MAX_DISTANCE);
            currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Mathf.Clamp01(Time.deltaTime * ZOOM_DAMPENING));
            if (Mathf.Abs(currentDistance - desiredDistance) < 0.001f)
                currentDistance = desiredDistance;
            placeCamera();
        }
    }

    // Touches: a click selects, a drag turns the view, a pinch zooms
    private void handleInput()
    {
        // Pinch (multi-touch devices)
        if (Platform.MultiTouch() && Input.touchCount >= 2)
        {
            pendingClick = false;
            dragging = true;

            Touch touch0 = Input.GetTouch(0);
            Touch touch1 = Input.GetTouch(1);
            Vector2 previous0 = touch0.position - touch0.deltaPosition;
            Vector2 previous1 = touch1.position - touch1.deltaPosition;
            float previousSpan = (previous0 - previous1).magnitude;
            float span = (touch0.position - touch1.position).magnitude;

            if (zoomEnabled && !AugmentedRealityActivity.IsAR)
                desiredDistance = Mathf.Clamp(desiredDistance - (span - previousSpan) * PINCH_SPEED, MIN_DISTANCE, MAX_DISTANCE);
            return;
        }

        Vector3 position = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            pressed = true;
            dragging = false;
            pendingClick = true;
            pressPosition = position;
            lastPosition = position;
            pressTime = Time.time;
            pressHits = clickEnabled ? castTouch(position) : null;
        }
        else if (Input.GetMouseButton(0))
        {
            if (!pressed)
            {
                // A drag that began outside the visor
                pressed = true;
                pendingClick = false;
                pressPosition = position;
                lastPosition = position;
            }

            if (!dragging && (position - pressPosition).magnitude > DRAG_THRESHOLD)
            {
                dragging = true;
                pendingClick = false;
            }

            if (dragging && dragEnabled && !AugmentedRealityActivity.IsAR)
            {
                Vector3 delta = position - lastPosition;
                turnY += delta.x * TURN_SPEED;
                turnX = Mathf.Clamp(turnX - delta.y * TURN_SPEED, MIN_TURN_X, MAX_TURN_X);
            }
            lastPosition = position;

            // A still touch held a while is a click
            if (pendingClick && Time.time - pressTime >= HOLD_TIME)
                processClick();
        }

        if (Input.GetMouseButtonUp(0))
        {
            if (pendingClick)
                processClick();
            pressed = false;
            pendingClick = false;
            dragging = false;
        }
    }
    #endregion

    #region Event methods
    // Zoom slider (devices without multi-touch)
    private void onZoomSlider()
    {
        if (settingSlider || _state != State.OPENED || condition != State.OPENING)
            return;

        if (zoomEnabled)
            desiredDistance = Mathf.Lerp(MAX_DISTANCE, MIN_DISTANCE, Visor_GUI.zoom_slider.value);
        else
            setSliderValue(desiredDistance);
    }

    // Transparency of the selected part
    private void alphaButtonMethod()
    {
        if (selectedObject == null)
            return;

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

        MBU_ident ident = selectedObject.GetComponent<MBU_ident>();
        MBU mbu = ident.MBU_owner;
        bool transparent = !ident.b_is_transparent;

        ident.b_is_transparent = transparent;
        if (mbu != null && mbu.b_double)
        {
            GameObject other = mbu.MBU_GO == selectedObject ? mbu.MBU_GO2 : mbu.MBU_GO;
            if (other != null)
                other.GetComponent<MBU_ident>().b_is_transparent = transparent;
        }
        if (mbu != null && mbu.MBU_GO != selectedObject)
            mbu.MBU_GO.GetComponent<MBU_ident>().b_is_transparent = transparent;

        // Selected again, it shows the selected material of its transparency
        MainActivity.getInstance().managerMBUs.deselectMBUs();
        MainActivity.getInstance().managerMBUs.selectMBU_GO(selectedObject);
        SelectedLabel_GUI.show();
    }

    // Description of the selected part
    private void descripButtonMethod()
    {
        if (selectedObject == null)
            return;

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        MBU mbu = selectedObject.GetComponent<MBU_ident>().MBU_owner;
        string description = mbu != null ? mbu.description : string.Empty;
        if (string.IsNullOrEmpty(description))
            description = Language.Get("no_description", languageSheet);

        Info_GUI.setInfo(selectedTitle, description);
        // The first-time help leaves the panels hidden
        Info_GUI.descrip_panel.SetActive(true);
        Info_GUI.showDescription();
    }

    // Curiosity (tip) of the selected part
    private void tipButtonMethod()
    {
        if (selectedObject == null || string.IsNullOrEmpty(selectedTip))
            return;

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        Info_GUI.setTip(Language.Get("title_tip", languageSheet), selectedTip);
        Info_GUI.tip_panel.SetActive(true);
        Info_GUI.showTip();
    }

    // Click on an info panel or on the first-time help
    private void closeInfoMethod()
    {
        closeInfo(false);
    }

    // Labels of every part of the system
    private void labelsButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        if (LabelsInfoActivity.getInstance().state == State.OPENED)
        {
            LabelsInfoActivity.getInstance().finish();
        }
        else
        {
            clearSelection();
            hideAddSystem();
            closeInfo(false);
            LabelsInfoActivity.getInstance().init();
            refreshLearnTools();
        }
    }

    // Reproductive switch
    private void maleButtonMethod()
    {
        switchReproductive(false);
    }

    private void femaleButtonMethod()
    {
        switchReproductive(true);
    }

    private void switchReproductive(bool female)
    {
        AnatomySharedData.TYPE_SYSTEM system = SystemSelectorActivity.getInstance().SelectedSystem;
        if (!isReproductive(system) || female == isFemale || condition != State.OPENING)
            return;

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

        isFemale = female;
        system = female ? AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM : AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM;
        SystemSelectorActivity.getInstance().SelectedSystem = system;

        clearSelection();
        MainActivity.getInstance().managerVisor.loadMainSystem(system, female);
        MainActivity.getInstance().managerVisor.manageCommon_groups();

        resetAddSystem();
        Visor_GUI.switchReproductiveIcon(female);

        Analytics.GetInstance().SendEvent("Learn", "Reproductive switch", system.ToString());
    }

    // Add system window
    private void respiratoryButtonMethod() { toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM); }
    private void circulationButtonMethod() { toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM); }
    private void skeletalButtonMethod() { toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM); }
    private void muscularButtonMethod() { toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM); }
    private void digestiveButtonMethod() { toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM); }
    private void excretoryButtonMethod() { toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM); }
    private void nervousButtonMethod() { toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM); }
    private void reproductiveButtonMethod() { toggleLinkedSystem(isFemale ? AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM : AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM); }
    #endregion
}
