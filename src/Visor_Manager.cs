/*
 * Controls which 3D anatomy model groups are visible for the body system being studied.
 * loadMainSystem switches the skin, puts the chosen system's group in mainSystem and aligns its
 * children with the MBU list from MainActivity. It then builds one VSU per linked system, hides
 * them, moves objNull to that system's anchor and resets the camera. addLinkedSystem,
 * removeLinkedSystem and activeSystem toggle those groups later, and manageCommon_groups shows
 * each shared group (mouth, teeth, pulmonary and renal vessels) while any system owning it is
 * active. Awake and Start must run before loadMainSystem, since they fill child references and
 * create the VSU holders.
 */
using UnityEngine;
using System.Collections.Generic;

public class Visor_Manager : MonoBehaviour {
	public GameObject BodySystem;
	/// <summary>
	/// Moved to the anchor of the loaded system in loadMainSystem; both reproductive systems share
	/// nullReproductive, and a system with no case leaves it where it was.
	/// </summary>
	public GameObject objNull;
	public Transform nullRespiratory;
	public Transform nullDigestive;
	public Transform nullSkeletal;
	public Transform nullMuscular;
	public Transform nullCirculation;
	public Transform nullExcretory;
	public Transform nullNervous;
	public Transform nullReproductive;

	/// <summary>
	/// Holds the loaded system's group; its System value is replaced on each load.
	/// </summary>
	private VSU mainSystem;
	/// <summary>
	/// Filled only on the first load; later loads skip refilling it.
	/// </summary>
	private VSU common_groups;
	/// <summary>
	/// Replaced with a new list on every load, after the old entries have had cleanObjects called.
	/// </summary>
	private List<VSU> listLinkedSystems;

	//---------------------------------
	// Skin files
	//---------------------------------
	public GameObject skin_girl;
	public GameObject skin_boy;
	public GameObject skin_girl_neutral;
	public GameObject skin_boy_neutral;
	
	/// <summary>
	/// Null while a neutral skin is active, so callers of Skin_hair must handle null.
	/// </summary>
	private GameObject skin_hair;
	private GameObject skin_body;

	//-----------------------------
	// Particular systems
	//-----------------------------

	public GameObject digestive_system_group;
	public GameObject respiratory_system_group;
	public GameObject skeletal_system_group;
	public GameObject muscular_system_group;
	public GameObject circulatory_system_group;
	public GameObject excretory_system_group;
	/// <summary>
	/// The three urethra variants are found by their scene names here in Awake, before
	/// switchUrethra renames any of them.
	/// </summary>
	private GameObject excretory_urethra_girl;
	private GameObject excretory_urethra_boy;
	private GameObject excretory_urethra_neutral_boy;
	public GameObject central_nervous_system_group;
	public GameObject reproductive_boy_system_group;
	public GameObject reproductive_girl_system_group;
	public GameObject teeth_group;
	public GameObject mouth_group;
	public GameObject pulmonary_veins_arteries;
	public GameObject renal_veins_arteries;

	//-----------------------------
	// Animation groups
	//-----------------------------
	public GameObject teeth_group_anim;
	public GameObject mouth_group_anim;
	public GameObject circulation_group_anim;
	
	/// <summary>
	/// Systems whose active state decides whether each shared group shows; for example, the teeth
	/// group shows if digestive, respiratory or skeletal is active in the hierarchy.
	/// </summary>
	private GameObject[] mouth_common_group = new GameObject[2];
	private GameObject[] teeth_common_group = new GameObject[3];
	private GameObject[] pulmonary_veins_common_group = new GameObject[2];
	private GameObject[] renal_veins_common_group = new GameObject[2];
	
	//------------------------------------------------
	// getters setters
	//------------------------------------------------
	
	public GameObject Skin_hair {
		get { return this.skin_hair; }
	}

	public GameObject Skin_body {
		get { return this.skin_body; }
	}
	
	//------------------------------------------------
	
	void Awake() {
		// Defaults to the girl skin's parts; each named child must exist, since FindChild returns
		// null and reading gameObject from it throws.
		skin_hair = skin_girl.transform.FindChild("hair").gameObject;
		skin_body = skin_girl.transform.FindChild("body").gameObject;
		excretory_urethra_girl = excretory_system_group.transform.FindChildByName("urethra_1").gameObject;
		excretory_urethra_boy = excretory_system_group.transform.FindChildByName("urethra_2").gameObject;
		excretory_urethra_neutral_boy = excretory_system_group.transform.FindChildByName("urethra_3").gameObject;

		// Filled here rather than in the field initializers because the group references are
		// inspector-assigned instance fields.
		mouth_common_group [0] = digestive_system_group;
		mouth_common_group [1] = respiratory_system_group;
		teeth_common_group [0] = digestive_system_group;
		teeth_common_group [1] = respiratory_system_group;
		teeth_common_group [2] = skeletal_system_group;
		pulmonary_veins_common_group [0] = respiratory_system_group;
		pulmonary_veins_common_group [1] = circulatory_system_group;
		renal_veins_common_group [0] = excretory_system_group;
		renal_veins_common_group [1] = circulatory_system_group;
	}

	// Use this for initialization
	void Start () {
		// The VSU holders are created here, so calling loadMainSystem before Start would
		// dereference null.
		mainSystem = new VSU (AnatomySharedData.TYPE_SYSTEM.DEFAULT);
		common_groups = new VSU(AnatomySharedData.TYPE_SYSTEM.COMMON_GROUPS);
		listLinkedSystems=new List<VSU>();
	}

	/***************************************************************/

	public void loadMainSystem(AnatomySharedData.TYPE_SYSTEM tSystem, bool isFemale = true){

		// Must run first: SwitchSkin sets AnatomySharedData.is_arabic, which the reproductive
		// check below reads.
		SwitchSkin(isFemale);

		mainSystem.System = tSystem;
		// Clears the previous main and linked objects before the lists are rebuilt for the new
		// system.
		mainSystem.cleanObjects ();
		//clean linked systems
		for(int i=0;i<listLinkedSystems.Count;i++){
			listLinkedSystems[i].cleanObjects ();
		}
		listLinkedSystems=new List<VSU>();
		createMainSystem (isFemale);
		showMainSystem ();

		// deshabilitamos el penis right en pictures si estamos en arabe
		if(tSystem == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM
		   && AnatomySharedData.is_arabic){

			// Index 0 is the single group createMainSystem just added, the boy reproductive group
			// in this case.
			var mainReproductive = mainSystem.ListGameObjects[0];
			if(mainReproductive != null){
				var penisRight = mainReproductive.transform.FindChild("penis_right")
					.gameObject;
				penisRight.SetActive(false);
			}
		}

		// Each case adds the system's link array as hidden linked systems; addLinkedList skips any
		// entry equal to the main system, so a link array may safely include it.
		switch (tSystem) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			for(int i=0;i<AnatomySharedData.digestive_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.digestive_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullDigestive.transform.position.x,this.nullDigestive.transform.position.y,this.nullDigestive.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			for(int i=0;i<AnatomySharedData.respiration_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.respiration_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullRespiratory.transform.position.x,this.nullRespiratory.transform.position.y,this.nullRespiratory.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			for(int i=0;i<AnatomySharedData.skeletal_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.skeletal_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullSkeletal.transform.position.x,this.nullSkeletal.transform.position.y,this.nullSkeletal.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:
			for(int i=0;i<AnatomySharedData.muscular_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.muscular_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullMuscular.transform.position.x,this.nullMuscular.transform.position.y,this.nullMuscular.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			for(int i=0;i<AnatomySharedData.circulation_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.circulation_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullCirculation.transform.position.x,this.nullCirculation.transform.position.y,this.nullCirculation.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			for(int i=0;i<AnatomySharedData.nervous_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.nervous_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullNervous.transform.position.x,this.nullNervous.transform.position.y,this.nullNervous.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			for(int i=0;i<AnatomySharedData.excretor_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.excretor_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullExcretory.transform.position.x,this.nullExcretory.transform.position.y,this.nullExcretory.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM:
			for(int i=0;i<AnatomySharedData.reproductive_boy_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.reproductive_boy_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullReproductive.transform.position.x,this.nullReproductive.transform.position.y,this.nullReproductive.transform.position.z);
			break;
		case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM:
			for(int i=0;i<AnatomySharedData.reproductive_girl_system_links.Length;i++){
				AnatomySharedData.TYPE_SYSTEM tS=AnatomySharedData.reproductive_girl_system_links[i];
				addLinkedList(tS, isFemale);
			}
			objNull.transform.position= new Vector3(this.nullReproductive.transform.position.x,this.nullReproductive.transform.position.y,this.nullReproductive.transform.position.z);
			break;
		default:
			break;
		}
		// Resets the camera and clears any selection, since the previously selected object may
		// belong to a system no longer shown.
		Visor3DActivity.getInstance ().resetCamera ();
		Visor3DActivity.getInstance ().objectSelected = null;
		// The linked systems were activated by alignWithMBU only to register their parts with the
		// MBUs; here they are hidden until addLinkedSystem enables one.
		removeAllLinkedSystem ();
		createCommon_groups ();

		
	}
	/****************************************************************/
	
	
	void createMainSystem(bool isFemale){
		// Adds exactly one group per known system; an unknown type leaves mainSystem empty, and
		// showMainSystem then activates nothing.
		switch (mainSystem.System) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			mainSystem.addGameObjectToList (digestive_system_group);
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			mainSystem.addGameObjectToList(respiratory_system_group);
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			mainSystem.addGameObjectToList(skeletal_system_group);
			break;
		case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:
			mainSystem.addGameObjectToList(muscular_system_group);
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			mainSystem.addGameObjectToList(circulatory_system_group);
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			mainSystem.addGameObjectToList(excretory_system_group);
			switchUrethra(isFemale);
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			mainSystem.addGameObjectToList(central_nervous_system_group);
			break;
		case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM:
			mainSystem.addGameObjectToList(reproductive_boy_system_group);
			break;
		case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM:
			mainSystem.addGameObjectToList(reproductive_girl_system_group);
			break;
		default:
			break;
		}
		// Recomputes the shared groups from the groups' current active state.
		manageCommon_groups ();
	}
	
	void showMainSystem(){
		// The MBU array comes from MainActivity's manager for the current system; a null array
		// makes alignWithMBU do nothing.
		MBU[] mbus = MainActivity.getInstance().managerMBUs.getSystemMBU(mainSystem.System);
		alignWithMBU(mainSystem.ListGameObjects, mbus);
	}
	/// <summary>
	/// Resets all three variants to their Awake names and hides them, then activates one and
	/// renames it "urethra" so name lookups reach the chosen variant.
	/// </summary>
	private void switchUrethra(bool isFemale){
		excretory_urethra_girl.name = "urethra_1";
		excretory_urethra_neutral_boy.name = "urethra_2";
		excretory_urethra_boy.name = "urethra_3";
		excretory_urethra_girl.SetActive (false);
		excretory_urethra_neutral_boy.SetActive (false);
		excretory_urethra_boy.SetActive (false);
		if (isFemale) {
			excretory_urethra_girl.SetActive (true);
			excretory_urethra_girl.name = "urethra";
			excretory_urethra_girl.SetActive (true);
		} else {
			// The male case activates excretory_urethra_boy; excretory_urethra_neutral_boy is left
			// hidden by this method.
			excretory_urethra_boy.SetActive (true);
			excretory_urethra_boy.name = "urethra";
		}
	}
	
	/// <summary>
	/// Builds a VSU for one linked system and registers its parts with that system's MBUs; a type
	/// equal to the main system is ignored so its group is not listed twice.
	/// </summary>
	void addLinkedList(AnatomySharedData.TYPE_SYSTEM new_system, bool isFemale){
		if (new_system != mainSystem.System) {
			VSU new_list = new VSU(new_system);
			switch (new_system) {
			case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
				new_list.addGameObjectToList (digestive_system_group);
				break;
			case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
				new_list.addGameObjectToList (respiratory_system_group);
				break;
			case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
				new_list.addGameObjectToList (skeletal_system_group);
				break;
			case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:
				new_list.addGameObjectToList (muscular_system_group);
				break;
			case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
				new_list.addGameObjectToList (circulatory_system_group);
				break;
			case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
				new_list.addGameObjectToList (excretory_system_group);
					// A linked excretory system also chooses the urethra variant for the current
					// sex.
					switchUrethra(isFemale);
				break;
			case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
				new_list.addGameObjectToList (central_nervous_system_group);
				break;
			case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM:
				new_list.addGameObjectToList (reproductive_boy_system_group);
				break;
			case AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM:
				new_list.addGameObjectToList (reproductive_girl_system_group);
				break;
			default:
				break;
			}
			listLinkedSystems.Add (new_list);
			MBU[] mbus= MainActivity.getInstance().managerMBUs.getSystemMBU(new_list.System);
			alignWithMBU(new_list.ListGameObjects, mbus);	
		}
	}
	
	/// <summary>
	/// Links every direct child of the four shared groups to the common-groups MBU list once; the
	/// Count check makes later loads return immediately.
	/// </summary>
	void createCommon_groups(){
		if (common_groups.ListGameObjects.Count > 0) // the same parts on every load: linked once
			return;
		MBU[] mbus= MainActivity.getInstance().managerMBUs.common_groups;
		foreach(Transform child in teeth_group.transform){
			this.common_groups.addGameObjectToList(child.gameObject);
			linkCommon_groupsMBU (child.gameObject, mbus);
		}

		foreach(Transform child in mouth_group.transform){
			this.common_groups.addGameObjectToList(child.gameObject);
			linkCommon_groupsMBU (child.gameObject, mbus);
		}
		foreach(Transform child in pulmonary_veins_arteries.transform){
			this.common_groups.addGameObjectToList(child.gameObject);
			linkCommon_groupsMBU (child.gameObject, mbus);
		}
		foreach(Transform child in renal_veins_arteries.transform){
			this.common_groups.addGameObjectToList(child.gameObject);
			linkCommon_groupsMBU (child.gameObject, mbus);
		}
	}
	
	/// <summary>
	/// Strips a side suffix before matching, so a child named "kidney_left" matches the MBU named
	/// "kidney" with isLeftRight true; only the first MBU with that name is linked, and a child
	/// with no match stays unlinked.
	/// </summary>
	void linkCommon_groupsMBU(GameObject auxNChild, MBU[] listMbu){		
		
		bool isLeftRight=false;
		string nameGO;
		if(auxNChild.name.Contains("_left")){
			nameGO= auxNChild.name.Replace("_left", string.Empty);
			isLeftRight=true;
		}else if(auxNChild.name.Contains("_right")){
			nameGO=auxNChild.name.Replace("_right", string.Empty);
			isLeftRight=true;
		}else{
			nameGO=auxNChild.name;
		}		
		
		for(int j=0;j<listMbu.Length;j++){
				string nameMBU=listMbu[j].name;
				if(nameMBU.Equals(nameGO)){
					listMbu[j].setGO(auxNChild, isLeftRight);
					break;
				}
		}	
	}
	/// <summary>
	/// Compares only the top-level groups in mainSystem, not their children, and returns null when
	/// none has that name.
	/// </summary>
	GameObject findGameObjectInMainSystem(string name){
		bool isFinded=false;
		GameObject myGo=null;
		foreach(GameObject go in mainSystem.ListGameObjects)
			{
				if(name.Equals(go.name)){
					myGo=go;
					isFinded=true;
					break;
				}
		}
		return myGo;
	}

	/// <summary>
	/// For each group, every direct child whose suffix-stripped name matches an MBU is linked and
	/// activated, and the group is activated if at least one child matched. For example, children
	/// "lungs_left" and "trachea" with only a "lungs" MBU activate just lungs_left. Unmatched
	/// children keep their current active state.
	/// </summary>
	void alignWithMBU(List<GameObject> listGameObj, MBU[] listMbu){
		if(listMbu!=null)
			foreach(GameObject go in listGameObj){	
			
			bool show_go=false;
			for(int a=0;a<go.transform.childCount;a++){
				string nameGoChild=go.transform.GetChild(a).name;
				string nameToCompare=string.Empty;
				bool isLeftRight=false;
				if(nameGoChild.Contains("_left")){
					nameToCompare= nameGoChild.Replace("_left", string.Empty);
					isLeftRight=true;
				}else if(nameGoChild.Contains("_right")){
					nameToCompare=nameGoChild.Replace("_right", string.Empty);
					isLeftRight=true;
				}else{
					nameToCompare=nameGoChild;
				}
				
				bool isFinded=false;
				
				for(int j=0;j<listMbu.Length;j++){
					string nameMBU=listMbu[j].name;
					if(nameMBU.Equals(nameToCompare)){
						isFinded=true;
						listMbu[j].setGO(go.transform.GetChild(a).gameObject, isLeftRight);
						break;
					}
				}
				if(isFinded){
					show_go=true;
					go.transform.GetChild(a).gameObject.SetActive(true);
					
				}	
			}
			if(show_go){
				go.SetActive(true);
			}
		}
	}
	/********************************************/
	
	
	public void activeSystem(bool active){
		foreach(GameObject go in mainSystem.ListGameObjects){
			go.SetActive(active);
		}
		if(!active){	
			removeAllLinkedSystem();
		}
	}
	
	/// <summary>
	/// Only systems added by the last loadMainSystem can be enabled; an unlinked type changes
	/// nothing except the shared-group recompute.
	/// </summary>
	public void addLinkedSystem(AnatomySharedData.TYPE_SYSTEM tSystem){
		
		for(int i=0;i<listLinkedSystems.Count;i++){
			
			if(listLinkedSystems[i].System==tSystem){
				listLinkedSystems[i].enableObjects(true);
			}
			
		}
		manageCommon_groups ();
		
	}

	/// <summary>
	/// activeInHierarchy is false if the system or any parent is inactive; setting i to 1000 ends a
	/// loop at the first active system. With digestive off and respiratory on, the mouth group
	/// still shows.
	/// </summary>
	public void manageCommon_groups(){
		bool hasToActive = false;
		for (int i=0; i < mouth_common_group.Length; i++) {
			if (mouth_common_group [i].activeInHierarchy) {
				hasToActive=true;
				i=1000;
			}
		}
		mouth_group.SetActive (hasToActive);
		hasToActive = false;
		for (int i=0; i < teeth_common_group.Length; i++) {
			if (teeth_common_group [i].activeInHierarchy) {
				hasToActive=true;
				i=1000;
			}
		}
		teeth_group.SetActive (hasToActive);
		hasToActive = false;
		for (int i=0; i < pulmonary_veins_common_group.Length; i++) {
			if (pulmonary_veins_common_group [i].activeInHierarchy) {
				hasToActive=true;
				i=1000;
			}
		}
		pulmonary_veins_arteries.SetActive (hasToActive);
		hasToActive = false;
		for (int i=0; i < renal_veins_common_group.Length; i++) {
			if (renal_veins_common_group [i].activeInHierarchy) {
				hasToActive=true;
				i=1000;
			}
		}
		renal_veins_arteries.SetActive (hasToActive);
	}
	/// <summary>
	/// Hides every linked entry of that type, then recomputes the shared groups so a vessel or
	/// mouth group owned only by it disappears.
	/// </summary>
	public void removeLinkedSystem(AnatomySharedData.TYPE_SYSTEM tSystem){
		for(int i=0;i<listLinkedSystems.Count;i++){
			if(listLinkedSystems[i].System==tSystem){
				listLinkedSystems[i].enableObjects(false);
			}
		}
		manageCommon_groups ();
	}
	
	/// <summary>
	/// Unlike removeLinkedSystem, this does not recompute the shared groups.
	/// </summary>
	public void removeAllLinkedSystem(){
		
		for(int i=0;i<listLinkedSystems.Count;i++){
			listLinkedSystems[i].enableObjects(false);
		}
		
	}

	//Switchear boy arabic
	public void SwitchArabicBoy(){
		//si estamos en arabe desactivamos el penis right
		if(AppPlayerPrefs.language == "AR"){
			GameObject penisRight = mainSystem.findObjInList("penis_right");
			penisRight.SetActive(false);
		}
	}

	/// <summary>
	/// Sets the shared is_arabic flag and activates exactly one of the four skins. The neutral
	/// skins have no hair child, so skin_hair becomes null. Each skin's body child has its own
	/// name: body, body_boy, body_neutral or body_boy_neutral.
	/// </summary>
	public void SwitchSkin(bool isFemale){
		var isArabic = false;
		AnatomySharedData.is_arabic = false;
		if(AppPlayerPrefs.language == "AR"){
			AnatomySharedData.is_arabic = true;
			isArabic = true;
		}
		//activamos el body correspondiente a cada sexo
		if(isFemale){
			this.skin_boy.SetActive(false);
			this.skin_boy_neutral.SetActive(false);

			if(isArabic){
				skin_girl.SetActive(false);
				skin_girl_neutral.SetActive(true);
				this.skin_hair = null;
				this.skin_body = skin_girl_neutral.transform.FindChild("body_neutral").gameObject;
			}else{
				skin_girl.SetActive(true);
				skin_girl_neutral.SetActive(false);
				//girl
				this.skin_hair = skin_girl.transform.FindChild("hair").gameObject;
				this.skin_body = skin_girl.transform.FindChild("body").gameObject;
			}
		}else{
			this.skin_girl.SetActive(false);
			this.skin_girl_neutral.SetActive(false);

			if(isArabic){
				skin_boy.SetActive(false);
				skin_boy_neutral.SetActive(true);
				this.skin_hair = null;
				this.skin_body = skin_boy_neutral.transform.FindChild("body_boy_neutral").gameObject;
			}else{
				skin_boy.SetActive(true);
				skin_boy_neutral.SetActive(false);
				//boy
				this.skin_hair = skin_boy.transform.FindChild("hair").gameObject;
				this.skin_body = skin_boy.transform.FindChild("body_boy").gameObject;
			}
		}
	}

	/****************************************************************/
	
	
	
	public GameObject FindObjectInMainSystem(string nameObj){
		return mainSystem.findObjInList(nameObj);
	}
	
	/// <summary>
	/// Swaps the static mouth for the animated one; a later manageCommon_groups call sets
	/// mouth_group from the systems' state and can undo this.
	/// </summary>
	public void SwitchMouth(bool isAnim){
		if(isAnim){
			this.mouth_group.SetActive(false);
			this.mouth_group_anim.SetActive(true);
		}else{
			this.mouth_group.SetActive(true);
			this.mouth_group_anim.SetActive(false);
		}
	}
	/// <summary>
	/// Same swap for the teeth; manageCommon_groups also overwrites teeth_group's active state.
	/// </summary>
	public void SwitchTeeth(bool isAnim){
		if(isAnim){
			this.teeth_group.SetActive(false);
			this.teeth_group_anim.SetActive(true);
		}else{
			this.teeth_group.SetActive(true);
			this.teeth_group_anim.SetActive(false);
		}
	}
	/// <summary>
	/// The renal vessels are hidden with the circulatory group during animation; leaving animation
	/// shows both, whatever their state was before.
	/// </summary>
	public void SwitchCirculation(bool isAnim){
		if(isAnim){
			this.circulation_group_anim.SetActive(true);
			this.circulatory_system_group.SetActive(false);
			this.renal_veins_arteries.SetActive(false);
		}else{
			this.circulation_group_anim.SetActive(false);
			this.circulatory_system_group.SetActive(true);
			this.renal_veins_arteries.SetActive(true);
			//para las venas de los rinones
		}
	}
	
	/// <summary>
	/// Toggles both lungs and both pleurae; each of the four named children must exist under the
	/// respiratory group.
	/// </summary>
	public void SwitchLungs(bool enable){
		this.respiratory_system_group.transform.FindChild("lungs_left").gameObject.SetActive(enable);
		this.respiratory_system_group.transform.FindChild("lungs_right").gameObject.SetActive(enable);
		this.respiratory_system_group.transform.FindChild("pleura_left").gameObject.SetActive(enable);
		this.respiratory_system_group.transform.FindChild("pleura_right").gameObject.SetActive(enable);
	}

	// set true/false to the child of the system
	public void showEsophagus(bool show){
		
		if (show) {
			this.digestive_system_group.SetActive(true);
			for(int i=0; i<this.digestive_system_group.transform.childCount; i++){
				GameObject temp = this.digestive_system_group.transform.GetChild(i).gameObject;
				if(temp.name == "esophagus"){
					temp.SetActive(true);
				}else{
					temp.SetActive(false);
				}
			}
		} else {
			for(int i=0; i<this.digestive_system_group.transform.childCount; i++){
				GameObject temp = this.digestive_system_group.transform.GetChild(i).gameObject;
				temp.SetActive(true);
			}
			this.digestive_system_group.SetActive(false);
		}
	}

	// set true/false to the child of the system
	public void showPleura(bool show){
		
		// Affects only the left lung and left pleura; the right side keeps its state.
		if (show) {
			this.respiratory_system_group.transform.FindChildByName("lungs_left").gameObject.SetActive(true);
			this.respiratory_system_group.transform.FindChildByName("pleura_left").gameObject.SetActive(true);
		} else {
			this.respiratory_system_group.transform.FindChildByName("lungs_left").gameObject.SetActive(false);
			this.respiratory_system_group.transform.FindChildByName("pleura_left").gameObject.SetActive(false);
		}
	}

	// set true/false to the child of the system
	public void showKidneyExcretory(bool show){
		
		// Toggles both kidneys together; the rest of the excretory group is untouched.
		if (show) {
			this.excretory_system_group.transform.FindChildByName("kidney_left").gameObject.SetActive(true);
			this.excretory_system_group.transform.FindChildByName("kidney_right").gameObject.SetActive(true);
		} else {
			this.excretory_system_group.transform.FindChildByName("kidney_left").gameObject.SetActive(false);
			this.excretory_system_group.transform.FindChildByName("kidney_right").gameObject.SetActive(false);
		}
		
	}
}
