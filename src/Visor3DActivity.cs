/*
 * Runs the 3D body viewer. It opens and closes the viewer's screens, turns touches into part
 * selection and into orbiting and zooming of the viewer's own camera, and manages the
 * linked-systems window and the reproductive switch. Update reads input only while the activity is
 * OPENED and its condition is OPENING. A press records the raycast hits, a drag past a threshold
 * turns the camera, and a pinch or the zoom slider sets desiredDistance. A release with no drag
 * hands the saved hits to processClick, which selects a part and passes it to each attached
 * observer. clearSelection resets the selection fields together.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>Manager activity <c>Visor3DActivity</c> of the 3D visor</summary>
/// <remarks>This activity controls the modules: Visor3DGUI, SelectedLabelGUI, InfoGUI and LabelsInfoActivity</remarks>
public class Visor3DActivity : Activity, Observable
{
    #region Variables
    //activity control variable
    protected static Visor3DActivity _instance;

    //GUIs
    public Visor3DGUI Visor_GUI;
    public SelectedLabelGUI SelectedLabel_GUI;
    public InfoGUI Info_GUI;
    /// <summary>
    /// Found under Visor_GUI in Awake; refreshLearnTools alone decides whether it is visible.
    /// </summary>
    private GameObject labelsButton;

    //camera constants
    public const float DEFAULT_DISTANCE = 2.5f;
    public const float MIN_DISTANCE = 0.4f;
    public const float MAX_DISTANCE = 4.0f;
    /// <summary>
    /// Pitch limits in degrees for turnX, so a vertical drag cannot tip the camera over the top or
    /// bottom of the body.
    /// </summary>
    private const float MIN_TURN_X = -80f;
    private const float MAX_TURN_X = 80f;
    private const float TURN_SPEED = 0.5f;          // degrees a pixel of drag
    private const float PINCH_SPEED = 0.01f;        // distance a pixel of pinch
    /// <summary>
    /// Fraction per second of the remaining zoom gap that Update closes. At 60 fps the factor is
    /// 8/60 ≈ 0.133, so a jump from 2.5 to 4.0 moves 0.2 to 2.7 on the first frame.
    /// </summary>
    private const float ZOOM_DAMPENING = 8f;
    private const float DRAG_THRESHOLD = 10f;       // pixels before a touch is a drag

    /// <summary>
    /// The zoom goal, clamped to MIN_DISTANCE..MAX_DISTANCE; pinch, slider and resetCamera write
    /// it, and Update eases currentDistance toward it.
    /// </summary>
    public float desiredDistance = DEFAULT_DISTANCE;
    private float currentDistance = DEFAULT_DISTANCE;
    /// <summary>
    /// Pitch (about X) and yaw (about Y) of the camera in degrees; only yaw is unbounded.
    /// </summary>
    private float turnX;
    private float turnY;
    /// <summary>
    /// Part the camera orbits; null means it orbits the visor manager's objNull object.
    /// </summary>
    private Transform cameraTarget;

    //touch
    private bool pendingClick;
    /// <summary>
    /// Stays true through a pinch, so the touch that remains afterwards turns the view instead of
    /// counting as a click.
    /// </summary>
    private bool dragging;
    private Vector3 pressPosition;
    private Vector3 lastPosition;
    /// <summary>
    /// Raycast hits taken at the moment of the press, not the release, so the part under the finger
    /// at touch-down is the one that gets selected.
    /// </summary>
    private RaycastHit[] pressHits;

    //interactions
    private bool clickEnabled = true;
    private bool moveEnabled = true;    // drag and zoom

    //selection
    public RaycastHit[] hits = new RaycastHit[0];
    /// <summary>
    /// Mesh name of the selected part's owner, used as the key for its title and its tip.
    /// </summary>
    public string selected_name = string.Empty;
    private GameObject selectedObject;
    private string selectedTip = string.Empty;
    /// <summary>
    /// Localized title and tip cached by selectPart for the description and tip buttons; empty when
    /// nothing is selected.
    /// </summary>
    private string selectedTitle = string.Empty;

    //reproductive switch
    private bool isFemale = true;

    //pose of the body ("AR": lying on the marker, "noAR": standing)
    private string pose = AugmentedRealityActivity.MODE_NO_AR;

    private List<Observer> observers = new List<Observer>();

    //zoom slider set from here, not by the user
    private bool settingSlider;

    private const string languageSheet = "Anatomy_General";
    #endregion

    //gets instance method
    /// <summary>
    /// Gets a Visor3DActivity singleton instance
    /// </summary>
    /// <returns></returns>
    public static Visor3DActivity getInstance()
    {
        // Lazy creation: AddComponent runs Awake at once on the new active object, so the GUIs are
        // already found before the instance is registered and grouped.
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
    /// <summary>The visor's own camera (augmented reality off)</summary>
    public GameObject noARCamera { get; private set; }

    /// <summary>The selected part; setting null deselects it</summary>
    public GameObject objectSelected
    {
        get { return selectedObject; }
        set
        {
            // Setting null deselects fully. The info panel is hidden only when a part's
            // description or tip panel is open, so the first-time help stays visible.
            if (value == null)
            {
                clearSelection();
                if (Info_GUI.descrip_panel.activeSelf || Info_GUI.tip_panel.activeSelf) // the part's panel, not the first-time help
                    Info_GUI.hide();
            }
            else
                selectedObject = value;
        }
    }

    public bool IsAddShown { get; set; }
    #endregion

    #region Control methods
    public override bool init()
    {
        // Returns false without re-initialising when the viewer is already opened or opening.
        if (_state == State.OPENED || _state == State.OPENING)
            return false; // Do nothing

        AnatomySharedData.TYPE_SYSTEM system = SystemSelectorActivity.getInstance().SelectedSystem;
        // Every system except the boy's reproductive one starts the switch as female, including
        // the non-reproductive systems.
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

        // Runs after Visor_GUI.show so the Visor_GUI.isShown check inside clearSelection holds and
        // the tool buttons get hidden.
        clearSelection();
        resetCamera();
        // The state must be OPENED before refreshLearnTools, which shows the labels button only in
        // that state.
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

    public override bool finish()
    {
        if (_state == State.CLOSED || _state == State.CLOSING)
            return false; // Do nothing

        // When the labels overlay is open, its own finish restores the body; otherwise the system
        // layout is configured again for the viewer.
        if (LabelsInfoActivity.getInstance().state == State.OPENED)
            LabelsInfoActivity.getInstance().finish();
        else // an exercise hid the left halves of the double parts
            MainActivity.getInstance().managerMBUs.configureSystemForVisor(SystemSelectorActivity.getInstance().SelectedSystem);

        clearSelection();
        hideAddSystem();
        if (Info_GUI.isShown) // the help too, without marking it seen
            Info_GUI.gameObject.SetActive(false);
        Visor_GUI.hide();
        SelectedLabel_GUI.hide();

        // The body hides with the visor
        Visor_Manager visor = MainActivity.getInstance().managerVisor;
        visor.activeSystem(false);
        visor.manageCommon_groups();

        // freeze runs while the state is still OPENED, and then the state becomes CLOSED.
        freeze();
        setState = State.CLOSED;
        return true;
    }

    public override void freeze()
    {
        base.freeze();
        refreshLearnTools();
    }

    public override void unfreeze()
    {
        base.unfreeze();
        refreshLearnTools();
    }

    public void enableAllInteractions()
    {
        clickEnabled = true;
        moveEnabled = true;
    }

    public void disableAllInteractions()
    {
        clickEnabled = false;
        moveEnabled = false;
    }

    public void enableClick(bool enable)
    {
        clickEnabled = enable;
    }

    /// <summary>Back inside the visor: closes what is open over it</summary>
    /// <returns>false when the visor itself must be left</returns>
    public bool handleOnBack()
    {
        // Closes the topmost overlay first, in this priority: labels, info panel, add-system
        // window. It returns false only when none was open.
        if (LabelsInfoActivity.getInstance().state == State.OPENED)
            LabelsInfoActivity.getInstance().finish();
        else if (Info_GUI.isShown)
            Info_GUI.hide();
        else if (IsAddShown)
            hideAddSystem();
        else
            return false;
        return true;
    }
    #endregion

    #region Observable methods
    public void attach(Observer observer)
    {
        // An observer that is already attached is ignored, so it never gets the same update twice.
        if (observers.Contains(observer))
            return;

        observers.Add(observer);
        // Links the observer back to this activity once it is in the list.
        observer.setObservable(this);
    }
    #endregion

    #region Camera methods
    public void resetCamera()
    {
        cameraTarget = null;
        turnX = 0f;
        turnY = 0f;
        desiredDistance = DEFAULT_DISTANCE;
        currentDistance = DEFAULT_DISTANCE;
        settingSlider = true;
        // The slider runs from far (0) to near (1): (4.0 − 2.5) / (4.0 − 0.4) = 1.5 / 3.6 ≈ 0.417.
        // Fed back through onZoomSlider, Lerp(4.0, 0.4, 0.417) gives 2.5 again.
        Visor_GUI.zoom_slider.value = Mathf.Clamp01((MAX_DISTANCE - DEFAULT_DISTANCE) / (MAX_DISTANCE - MIN_DISTANCE));
        settingSlider = false;
        // The camera is placed at once rather than waiting for the next Update.
        placeCamera();
    }

    /// <summary>Points the camera at a part (the test exercise)</summary>
    public void selectTarget(string partName)
    {
        // Clears the selection first, so a highlight from an earlier click does not stay on
        // another part.
        clearSelection();

        Transform part = findPart(partName);
        if (part == null)
            part = findPart(partName + "_left");
        if (part != null)
            cameraTarget = part;

        placeCamera();
    }

    /// <summary>"AR": the body lies on the marker; "noAR": it stands</summary>
    public void poseBody(string mode)
    {
        pose = mode;
        // In AR the body is turned 90° about X so that it lies flat on the marker; otherwise the
        // local rotation is reset to identity.
        bodySystem().transform.localRotation = mode == AugmentedRealityActivity.MODE_AR ? Quaternion.Euler(90f, 0f, 0f) : Quaternion.identity;
    }

    /// <summary>Puts the body on the marker that the user defined</summary>
    public void attachToMarker1()
    {
        attachToMarker(MyUserDefinedTargetEventHandler.TARGET_NAME);
    }

    /// <summary>Puts the body on the printed marker (waitForTracking: hidden until the marker is tracked)</summary>
    public void attachToMarker2(bool waitForTracking)
    {
        MyTrackableEventHandler handler = attachToMarker("marker2");
        // Hides the body until the printed marker is tracked; with waitForTracking false it shows
        // straight away.
        if (handler != null && waitForTracking && !handler.IsTracked)
            handler.hideChild();
    }

    private MyTrackableEventHandler attachToMarker(string markerName)
    {
        // Without AR support nothing is moved and null is returned, which attachToMarker2 checks.
        if (!Platform.AR())
            return null;

        GameObject body = bodySystem();
        GameObject marker = GameObject.Find(markerName);
        // The body is re-parented only when it changes marker, so repeated calls on the same
        // marker just refresh its handler.
        if (body.transform.parent != marker.transform)
        {
            // What the old marker hid shows again before the body leaves it
            if (body.transform.parent != null)
            {
                // Any child that the previous marker's handlers had hidden is shown again before
                // the body is taken away from it.
                foreach (MyTrackableEventHandler oldHandler in body.transform.parent.GetComponents<MyTrackableEventHandler>())
                    oldHandler.showChild();
            }

            body.transform.parent = marker.transform;
            body.transform.localPosition = Vector3.zero;
            // Assigning the parent keeps the world rotation and changes the local one, so the pose
            // is applied again relative to the new marker.
            poseBody(pose);
        }

        MyTrackableEventHandler handler = marker.GetComponent<MyTrackableEventHandler>();
        // Runs every time, whether or not the body moved.
        handler.refreshChild();
        return handler;
    }
    #endregion

    #region Selection methods
    /// <summary>Sets the material of the selected part (both sides of a double part)</summary>
    public void setMaterial(Material material)
    {
        // Does nothing when no part is selected.
        if (selectedObject == null)
            return;

        selectedObject.renderer.material = material;
        GameObject other = otherSide(selectedObject);
        if (other != null)
            other.renderer.material = material;
    }

    // The other side of a double part
    private static GameObject otherSide(GameObject part)
    {
        MBU mbu = part.GetComponent<MBU_ident>().MBU_owner;
        // A single part has no other side. For a double part the result is whichever of the two
        // objects was not passed in.
        if (!mbu.b_double)
            return null;
        return mbu.MBU_GO == part ? mbu.MBU_GO2 : mbu.MBU_GO;
    }

    // Selects a touched part: its name label, the tools of the visor
    private void selectPart(GameObject part)
    {
        MBU mbu = part.GetComponent<MBU_ident>().MBU_owner;

        // Clears all highlights before highlighting the new part, so only one part is ever marked.
        MainActivity.getInstance().managerMBUs.deselectMBUs();
        MainActivity.getInstance().managerMBUs.selectMBU_GO(part);

        selectedObject = part;
        selected_name = mbu.name;

        // Name from the part's own system sheet, else from the common groups
        AnatomySharedData.TYPE_SYSTEM system = mbu.system_type;
        // Parts of the common groups carry DEFAULT, so their title lookup uses the currently
        // selected system's sheet.
        if (system == AnatomySharedData.TYPE_SYSTEM.DEFAULT)
            system = SystemSelectorActivity.getInstance().SelectedSystem;
        selectedTitle = Language.Get(selected_name, AnatomySharedData.getNameSystem(system) + "_System");
        // A result containing "#!#" is treated as a missing key, and the name is then looked up in
        // the common-groups sheet.
        if (selectedTitle.Contains("#!#"))
            selectedTitle = Language.Get(selected_name, "Common_Groups_System");

        SelectedLabel_GUI.setName(selectedTitle);
        SelectedLabel_GUI.setTarget(part);
        SelectedLabel_GUI.show();

        // The tools of the visor, in Learn
        if (isLearn())
        {
            selectedTip = MainActivity.getInstance().managerTips.getTipFromMBU(selected_name, system);
            // When the tips manager has no usable tip (empty, or containing "#!#"), the part's
            // curiosity text is used; the tip button turns on only if the result is non-empty.
            if (string.IsNullOrEmpty(selectedTip) || selectedTip.Contains("#!#"))
                selectedTip = mbu.curiosity;

            Visor_GUI.showButtons();
            Visor_GUI.enableTipBtn(!string.IsNullOrEmpty(selectedTip));
        }
    }

    private void clearSelection()
    {
        // The highlight, the cached strings and the tool buttons are reset together, so the tool
        // handlers never see a partial selection.
        MainActivity.getInstance().managerMBUs.deselectMBUs();

        selectedObject = null;
        selected_name = string.Empty;
        selectedTip = string.Empty;
        selectedTitle = string.Empty;

        // The buttons are only touched while the viewer GUI is shown.
        if (Visor_GUI.isShown)
            Visor_GUI.hideButtons();
    }

    // A click on the view: select what was touched and notify the observers, or clear
    private void processClick()
    {
        pendingClick = false;
        // The pending flag is cleared first, so even an ignored click cannot fire twice.
        if (!clickEnabled)
            return;

        // A touch closes what is open over the view
        if (Info_GUI.isShown)
            Info_GUI.hide();
        // A touch outside the add-system window is reported to the GUI, which handles closing it.
        if (IsAddShown)
            Visor_GUI.touchOutGUI();

        hits = pressHits;

        GameObject part = null;
        // The first hit whose object has an MBU_ident with an owner wins; hits without one, such
        // as colliders of other objects, are skipped.
        foreach (RaycastHit hit in hits)
        {
            MBU_ident ident = hit.transform.GetComponent<MBU_ident>();
            if (ident != null && ident.MBU_owner != null)
            {
                part = hit.transform.gameObject;
                break;
            }
        }

        if (part != null)
        {
            selectPart(part);
            // The observers are enumerated over a copy, so an observer can attach others during
            // update without breaking the loop.
            foreach (Observer observer in observers.ToArray())
                observer.update(part);
            hits = new RaycastHit[0]; // handled: a later time-out finds no touch
        }
        else
        {
            // A click on empty space, or on objects that are not parts, clears the selection.
            clearSelection();
        }
    }
    #endregion

    #region Add system methods
    /// <summary>Shows the window to add or remove the linked systems (again: hides it)</summary>
    public void showAddSystem()
    {
        // A second press of the same button closes the window.
        if (IsAddShown)
        {
            hideAddSystem();
            return;
        }

        Visor_GUI.resetTweenScale();
        // The selected system's own button is passed in when the window opens.
        Visor_GUI.showAddSystem(systemButton(SystemSelectorActivity.getInstance().SelectedSystem));
        IsAddShown = true;
    }

    public void hideAddSystem()
    {
        // When the viewer GUI is hidden, only the flag is reset here; when it is shown, closing
        // the window is handed to Visor_GUI.
        if (Visor_GUI.isShown)
            Visor_GUI.hideAddSystem();
        else
            IsAddShown = false;
    }

    /// <summary>No linked system added; excretory is off when the main system has no link with it</summary>
    public void resetAddSystem()
    {
        AnatomySharedData.TYPE_SYSTEM system = SystemSelectorActivity.getInstance().SelectedSystem;

        // The buttons wake when their window first shows
        bool wasActive = Visor_GUI.add_system.activeSelf;
        Visor_GUI.add_system.SetActive(true);
        // The excretory button is enabled only when excretory is linked with the main system.
        Visor_GUI.resetAddSystem(hasLink(system, AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM));
        // The window's earlier active state is restored, so resetting does not open it.
        Visor_GUI.add_system.SetActive(wasActive);

        Visor_GUI.setSystemIcon(system);
        hideAddSystem();
    }

    // Adds or removes a linked system
    private void toggleLinkedSystem(AnatomySharedData.TYPE_SYSTEM tSystem)
    {
        AnatomySharedData.TYPE_SYSTEM mainSystem = SystemSelectorActivity.getInstance().SelectedSystem;
        // Clicks on the main system's own button, or on a system that is not linked to it, are
        // ignored.
        if (tSystem == mainSystem || !hasLink(mainSystem, tSystem))
            return;

        GameObject button = systemButton(tSystem);
        // The button's current state decides the action: not selected adds the system, selected
        // removes it. Any other state returns without sound.
        switch (Visor_GUI.getTypeButton(button))
        {
            case StateButton.TypeStateButton.NOSELECTED_STATE:
                MainActivity.getInstance().managerVisor.addLinkedSystem(tSystem);
                Visor_GUI.setTypeButtonSystem(StateButton.TypeStateButton.SELECTED_STATE, button);
                break;
            case StateButton.TypeStateButton.SELECTED_STATE:
                // The selection is cleared before the linked system is removed.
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
            // Both reproductive systems, and any other value, map to the single reproductive
            // button.
            default: return Visor_GUI.reproductiveButton;
        }
    }
    #endregion

    #region Helper methods
    private bool isLearn()
    {
        return AnatomyBarActivity.instance.Location == AnatomyBarActivity.LocationBar.LEARN_VISOR_LOC;
    }

    // The labels button shows in the visor of Learn only, while it runs or shows the labels
    private void refreshLearnTools()
    {
        // The labels button shows only while the viewer is OPENED in the Learn location, and only
        // while its condition is OPENING or the labels overlay is open. The second case keeps the
        // button visible so it can close the overlay.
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
        // Picks the list of linked systems for the main system. The girl's reproductive system and
        // any unlisted value, DEFAULT included, use the girl's list.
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
            default: links = AnatomySharedData.reproductive_girl_system_links; break;
        }
        // For example, hasLink(DIGESTIVE, EXCRETORY) is true only if EXCRETORY appears in
        // digestive_system_links.
        return System.Array.IndexOf(links, tSystem) >= 0;
    }

    private GameObject bodySystem()
    {
        // Looked up by name on every call; the result is not cached.
        return GameObject.Find("BodySystem");
    }

    // A part of the body by its exact name (no blank object is made)
    private Transform findPart(string partName)
    {
        return Extensions.findDepthFirst(bodySystem().transform, partName);
    }

    // Parts made transparent show opaque again
    private void resetTransparency()
    {
        // Inactive children are included too, so hidden parts are also restored to opaque.
        foreach (MBU_ident ident in bodySystem().GetComponentsInChildren<MBU_ident>(true))
        {
            if (ident.b_is_transparent)
            {
                ident.b_is_transparent = false;
                ident.recoverMaterial();
            }
        }
    }

    // Places the visor's camera around its target
    private void placeCamera()
    {
        // Orbits the chosen part, or the visor manager's objNull object when there is none.
        Vector3 center = cameraTarget != null ? cameraTarget.position : MainActivity.getInstance().managerVisor.objNull.transform.position;
        Quaternion rotation = Quaternion.Euler(turnX, turnY, 0f);
        noARCamera.transform.rotation = rotation;
        // The camera sits currentDistance behind the center along its view direction. With both
        // turns at 0 and a distance of 2.5, it is at center − (0, 0, 2.5) and looks along +Z at
        // the center.
        noARCamera.transform.position = center - rotation * Vector3.forward * currentDistance;
    }
    #endregion

    #region Unity methods
    void Awake()
    {
        //camera
        noARCamera = GameObject.Find("/noARCamera");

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
        // Hidden until init and refreshLearnTools decide otherwise.
        Visor_GUI.configureButton(labelsButton, gameObject, "labelsButtonMethod");
        labelsButton.SetActive(false);

        //zoom slider
        EventDelegate.Add(Visor_GUI.zoom_slider.onChange, new EventDelegate.Callback(onZoomSlider));

        //info panels and first-time help close when clicked
        Info_GUI.configureButtons(gameObject, "closeInfoMethod");
        // A click on either open panel closes it through closeInfoMethod, just like the info GUI's
        // own buttons.
        Visor_GUI.configureButton(Info_GUI.descrip_panel, gameObject, "closeInfoMethod");
        Visor_GUI.configureButton(Info_GUI.tip_panel, gameObject, "closeInfoMethod");
    }

    void Update()
    {
        if (_state != State.OPENED)
            return;

        // Input is read only while the condition is OPENING. In any other condition, a press
        // already under way is dropped so it cannot fire a click later.
        if (condition == State.OPENING)
            handleInput();
        else
            pendingClick = false;

        // The visor's camera follows the zoom
        if (!AugmentedRealityActivity.IsAR)
        {
            // The target is clamped again here because desiredDistance is public and may have been
            // set from outside.
            desiredDistance = Mathf.Clamp(desiredDistance, MIN_DISTANCE, MAX_DISTANCE);
            currentDistance = Mathf.Lerp(currentDistance, desiredDistance, Mathf.Clamp01(Time.deltaTime * ZOOM_DAMPENING));
            // Snaps the last 0.001 so the lerp ends on the exact value instead of creeping toward
            // it forever.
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
            // The spans before and after this frame's movement. If the fingers move 100 pixels
            // further apart, desiredDistance drops by 100 × 0.01 = 1.0, so the view zooms in.
            float previousSpan = ((touch0.position - touch0.deltaPosition) - (touch1.position - touch1.deltaPosition)).magnitude;
            float span = (touch0.position - touch1.position).magnitude;

            if (moveEnabled && !AugmentedRealityActivity.IsAR)
                desiredDistance = Mathf.Clamp(desiredDistance - (span - previousSpan) * PINCH_SPEED, MIN_DISTANCE, MAX_DISTANCE);
            // A pinch frame skips the mouse handling completely.
            return;
        }

        Vector3 position = Input.mousePosition;

        if (Input.GetMouseButtonDown(0))
        {
            dragging = false;
            pendingClick = true;
            pressPosition = position;
            lastPosition = position;
            // The ray is cast through the AR camera or the viewer's camera, whichever is rendering
            // the body.
            pressHits = Physics.RaycastAll(touchCamera().ScreenPointToRay(position));
        }
        else if (Input.GetMouseButton(0))
        {
            // Past 10 pixels from the press point the touch becomes a drag for the rest of the
            // press and can no longer click.
            if (!dragging && (position - pressPosition).magnitude > DRAG_THRESHOLD)
            {
                dragging = true;
                pendingClick = false;
            }

            if (dragging && moveEnabled && !AugmentedRealityActivity.IsAR)
            {
                Vector3 delta = position - lastPosition;
                // A 20-pixel move to the right adds 10° of yaw. An upward move lowers the pitch,
                // which then stays within ±80°.
                turnY += delta.x * TURN_SPEED;
                turnX = Mathf.Clamp(turnX - delta.y * TURN_SPEED, MIN_TURN_X, MAX_TURN_X);
            }
            // Updated even when turning is disabled, so enabling it mid-drag does not cause a
            // jump.
            lastPosition = position;
        }

        if (Input.GetMouseButtonUp(0))
        {
            // processClick runs on release only when no drag or pinch cancelled the press.
            if (pendingClick)
                processClick();
            dragging = false;
        }
    }

    // The camera of the touches: the device's in augmented reality, else the visor's
    private Camera touchCamera()
    {
        if (AugmentedRealityActivity.IsAR)
            return GameObject.Find("ARCamera/Camera").camera;
        return noARCamera.camera;
    }
    #endregion

    #region Event methods
    // Zoom slider (devices without multi-touch)
    private void onZoomSlider()
    {
        // Writes are ignored while resetCamera sets the slider, while moving is disabled, or
        // outside the OPENING condition. Slider 0 gives 4.0 and slider 1 gives 0.4.
        if (!settingSlider && moveEnabled && condition == State.OPENING)
            desiredDistance = Mathf.Lerp(MAX_DISTANCE, MIN_DISTANCE, Visor_GUI.zoom_slider.value);
    }

    // Transparency of the selected part
    private void alphaButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

        // Relies on a selected part; the tool buttons are shown only after selectPart has stored
        // one.
        MBU_ident ident = selectedObject.GetComponent<MBU_ident>();
        // Both sides of a double part share the same transparency flag.
        ident.b_is_transparent = !ident.b_is_transparent;
        GameObject other = otherSide(selectedObject);
        if (other != null)
            other.GetComponent<MBU_ident>().b_is_transparent = ident.b_is_transparent;

        // Selected again, it shows the selected material of its transparency
        MainActivity.getInstance().managerMBUs.deselectMBUs();
        MainActivity.getInstance().managerMBUs.selectMBU_GO(selectedObject);
        SelectedLabel_GUI.show();
    }

    // Description of the selected part
    private void descripButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        // The title comes from the cached selectedTitle and the text from the part's owner.
        Info_GUI.setInfo(selectedTitle, selectedObject.GetComponent<MBU_ident>().MBU_owner.description);
        Info_GUI.showDescription();
    }

    // Curiosity (tip) of the selected part
    private void tipButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        Info_GUI.setTip(Language.Get("title_tip", languageSheet), selectedTip);
        Info_GUI.showTip();
    }

    // Click on an info panel or on the first-time help
    private void closeInfoMethod()
    {
        // Does nothing when no info panel is open.
        if (Info_GUI.isShown)
            Info_GUI.hide();
    }

    // Labels of every part of the system
    private void labelsButtonMethod()
    {
        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.button);

        // The button toggles the labels overlay.
        if (LabelsInfoActivity.getInstance().state == State.OPENED)
        {
            LabelsInfoActivity.getInstance().finish();
        }
        else
        {
            // Before the overlay opens, the selection, the add-system window and any info panel
            // are closed.
            clearSelection();
            hideAddSystem();
            closeInfoMethod();
            LabelsInfoActivity.getInstance().init();
            // Refreshed after init so the button stays visible to close the overlay.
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
        // Pressing the current sex's icon, or pressing outside the OPENING condition, does nothing
        // and plays no sound.
        if (female == isFemale || condition != State.OPENING)
            return;

        SoundManagerActivity.instance.PlaySound(SoundManagerActivity.toggle);

        isFemale = female;
        AnatomySharedData.TYPE_SYSTEM system = female ? AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM : AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM;
        // The selected system is updated first, because resetAddSystem reads it for the links and
        // the icon.
        SystemSelectorActivity.getInstance().SelectedSystem = system;

        clearSelection();
        // The selection was cleared before the other body loads, so no part of the old system
        // stays selected.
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
    /// <summary>
    /// The reproductive button always targets the reproductive system of the sex currently chosen
    /// by the switch.
    /// </summary>
    private void reproductiveButtonMethod() { toggleLinkedSystem(isFemale ? AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM : AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM); }
    #endregion
}
