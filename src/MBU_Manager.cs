/*
 * Builds the body-part objects (MBU) for each anatomy system and applies select, hide, show and
 * visibility changes to their scene objects. Each system has a fixed name array. The constructor
 * allocates an MBU array and a question-count array of the same length, and MBU_CreateSystems
 * fills them: first it creates each MBU from localized text, then it counts that part's questions.
 * The getters map a TYPE_SYSTEM value to the matching array, so index i in a system's names, MBUs
 * and counts refers to the same part. hidden_MBUs records what hideMBU_GO hid so that
 * showHiddenMBUs can restore it.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class MBU_Manager
{
    /// <summary>
    /// One question count per part of each system, at the same index as the part's name.
    /// loadNumQuestions writes them, and a zero means no question text was found for that part.
    /// </summary>
    public int[] digestive_system_MBU_n_questions;
    public int[] respiratory_system_MBU_n_questions;
    public int[] circulation_system_MBU_n_questions;
    public int[] muscular_system_MBU_n_questions;
    public int[] skeletal_system_MBU_n_questions;
    public int[] excretory_system_MBU_n_questions;
    public int[] central_nervous_system_MBU_n_questions;
    public int[] reproductive_boy_system_MBU_n_questions;
    public int[] reproductive_girl_system_MBU_n_questions;

    /// <summary>
    /// Parts of each system, placed by createSystem at the index of the matching name. Entries stay
    /// null until MBU_CreateSystems runs.
    /// </summary>
    public MBU[] digestive_system;
    public MBU[] respiratory_system;
    public MBU[] circulation_system;
    public MBU[] muscular_system;
    public MBU[] skeletal_system;
    public MBU[] excretory_system;
    public MBU[] central_nervous_system;
    public MBU[] reproductive_boy_system;
    public MBU[] reproductive_girl_system;
    public MBU[] common_groups;

    //Lista del sistema digestivo
    private string[] digestive_system_MBU_names = new string[] { "salivary_glands","pharynx","esophagus",
        "stomach","small_intestine","ascending_colon","transverse_colon","descending_colon","sigmoid_colon",
        "appendix","rectum","anal_canal","liver","gallbladder","pancreas","spleen"};

    //Lista del sistema respiratorio
    private string[] respiratory_system_MBU_names = new string[] {"nasal_cavity","pharynx","larynx","trachea",
        "broncus","bronchioli","lungs","alveoli","pleura","diaphragm"};

    //Lista del sistema circulatorio
    private string[] circulation_system_MBU_names = new string[] {"veins","arteries","aorta","vena_cava",
        "coronary_arteries","coronary_veins","heart","ventricle","atrium","tricuspid_valve","mitral_valve",
        "aortic_valve","pulmonary_valve", "carotid", "subclavian", "femoral_artery", "iliac_artery", "iliac_vein",
        "femoral_vein","axillary_artery","descending_aorta","jugular_vein"};

    //Lista del sistema muscular
    private string[] muscular_system_MBU_names = new string[] {"frontal","temporalis","orbicularis_oris",
        "sternocleidomastoid","deltoid","pectoralis_major","biceps_brachii","serratus_anterior",
        "external_abdominal_oblique","brachioradialis","pectineus","sartorius","adductor_longus",
        "vastus_intermedius","tibialis_anterior","buccinator","intercostal_muscles","abductor_hand",
        "rectus_femoris","peroneus_longus","zygomaticus","vastus_lateralis","vastus_medialis","orbicularis_palpebral",
        "masseter","pectoralis_minor","internal_abdominal_oblique","rectus_abdominis","gracilis","occipital_belly",
        "splenius_capitis","levator_scapulae","rhomboideus","teres","gluteus_medius","semitendinosus","trapezius",
        "infraspinatus","latissimus_dorsi","triceps_brachii","gluteus_maximus","biceps_femoris","gastrocnemius",
        "soleus","coracobrachiali","brachialis","supraspinatus","longissimus","spinalis","iliocostalis",
        "levator_labii_superioris","depressor_labii_inferioris","risorius","transversus_abdominis","gluteus_minimus",
        "abductor_foot","extensors_foot","flexor_foot","semimembranosus","tibialis_posterior","adductor_brevis",
        "adductor_magnus","peroneus_brevis","tensor_fascia_latae","orbicularis_parpebral","subscapularis",
        "hand_flexors", "hand_muscles", "hand_extensors", "psoas", "iliacus"};

    //Lista del sistema esqueletico
    private string[] skeletal_system_MBU_names = new string[] { "femur","skull","jaw","clavide","scapule",
        "sternum","humerus","ulna","radius","carpus","metacarpus","phalanges_hand","hip","sacrum","coccyx",
        "patella","tibia","fibula","tarsus","metatarsus","phalanges_foot","fixed_ribs","false_ribs","floating_ribs",
        "cervical_vertebrae", "thoracic_vertebrae", "lumbar_vertebrae", "maxilla"};

    //Lista del sistema excretor
    private string[] excretory_system_MBU_names = new string[] { "adrenal_gland","bladder","kidney","ureter",
        "urethra"};

    //Lista del sistema nervioso central
    private string[] central_nervous_system_MBU_names = new string[] { "cerebrum","cerebellum",
        "medulla_oblongata","pons","spinal_cord","hypothalamus","pituitary", "peripheral_nervous_system", "midbrain", 
        "thalamus", "corpus_callosum", "septum_pellucidum"};

    //Lista del sistema reproductor masculino
    private string[] reproductive_boy_system_MBU_names = new string[] { "testicles", "epididymis", "vans_deferens",
        "penis", "seminal_vesicles","prostate_gland","cowpers_gland"};

    //Lista del sistema reproductor femenino
    private string[] reproductive_girl_system_MBU_names = new string[] { "ovaries", "fallopian_tube",
        "uterus", "vagina","cervix","endometrium"};

    /// <summary>
    /// These parts are built into common_groups using the Common_Groups_System sheet. Some names,
    /// such as pharynx and salivary_glands, also appear in a system list and so get a separate MBU
    /// in each. No question-count array exists for this group.
    /// </summary>
    private string[] common_groups_MBU_names = new string[] 
    { "pulmonary_vein", "pulmonary_artery", "teeth", "tongue", "salivary_glands",
        "pharynx", "larynx", "nasal_cavity", "mouth", "renal_artery", "renal_veins" };

    /// <summary>
    /// Parts hidden through hideMBU_GO, in the order they were hidden; an MBU hidden twice is
    /// listed twice.
    /// </summary>
    public List<MBU> hidden_MBUs = new List<MBU>();

    /// <summary>
    /// Only allocates: every MBU slot stays null and every count stays zero until MBU_CreateSystems
    /// is called, so before then the getters return arrays of nulls.
    /// </summary>
    public MBU_Manager()
    {
        digestive_system = new MBU[digestive_system_MBU_names.Length];
        respiratory_system = new MBU[respiratory_system_MBU_names.Length];
        circulation_system = new MBU[circulation_system_MBU_names.Length];
        muscular_system = new MBU[muscular_system_MBU_names.Length];
        skeletal_system = new MBU[skeletal_system_MBU_names.Length];
        excretory_system = new MBU[excretory_system_MBU_names.Length];
        central_nervous_system = new MBU[central_nervous_system_MBU_names.Length];
        reproductive_girl_system = new MBU[reproductive_girl_system_MBU_names.Length];
        reproductive_boy_system = new MBU[reproductive_boy_system_MBU_names.Length];
        common_groups = new MBU[common_groups_MBU_names.Length];

        // Count arrays exist for the nine systems only; the common groups have none.
        digestive_system_MBU_n_questions = new int[digestive_system_MBU_names.Length];
        respiratory_system_MBU_n_questions = new int[respiratory_system_MBU_names.Length];
        circulation_system_MBU_n_questions = new int[circulation_system_MBU_names.Length];
        muscular_system_MBU_n_questions = new int[muscular_system_MBU_names.Length];
        skeletal_system_MBU_n_questions = new int[skeletal_system_MBU_names.Length];
        excretory_system_MBU_n_questions = new int[excretory_system_MBU_names.Length];
        central_nervous_system_MBU_n_questions = new int[central_nervous_system_MBU_names.Length];
        reproductive_boy_system_MBU_n_questions = new int[reproductive_boy_system_MBU_names.Length];
        reproductive_girl_system_MBU_n_questions = new int[reproductive_girl_system_MBU_names.Length];
    }

    /// <summary>
    /// For each system, createSystem must run before loadNumQuestions, because the count loop reads
    /// each part's name from the freshly built MBU objects. The two reproductive systems and the
    /// common groups are built but their counts are not loaded here, so after construction those
    /// counts stay zero.
    /// </summary>
    public void MBU_CreateSystems()
    {
        createSystem(digestive_system_MBU_names, digestive_system, "Digestive_System");
        loadNumQuestions(AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM);
        createSystem(respiratory_system_MBU_names, respiratory_system, "Respiratory_System");
        loadNumQuestions(AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM);
        createSystem(muscular_system_MBU_names, muscular_system, "Muscular_System");
        loadNumQuestions(AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM);
        createSystem(skeletal_system_MBU_names, skeletal_system, "Skeletal_System");
        loadNumQuestions(AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM);
        createSystem(circulation_system_MBU_names, circulation_system, "Circulation_System");
        loadNumQuestions(AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM);
        createSystem(excretory_system_MBU_names, excretory_system, "Excretory_System");
        loadNumQuestions(AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM);
        createSystem(central_nervous_system_MBU_names, central_nervous_system, "Central_Nervous_System");
        loadNumQuestions(AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM);
        createSystem(reproductive_boy_system_MBU_names, reproductive_boy_system, "Reproductive_Boy_System");
        createSystem(reproductive_girl_system_MBU_names, reproductive_girl_system, "Reproductive_Girl_System");
        createSystem(common_groups_MBU_names, common_groups, "Common_Groups_System");

    }

    /// <summary>
    /// Builds new MBU objects in every slot, re-reading descriptions and question counts from
    /// Language. MBU instances held elsewhere, such as in hidden_MBUs or in an MBU_ident owner, are
    /// not replaced by this call.
    /// </summary>
    public void refreshSystems()
    {
        MBU_CreateSystems();
    }

    /// <summary>
    /// Fills system_MBUs in place, so it must be at least as long as system_MBU_names, which the
    /// constructor ensures. The system given to each MBU is the sheet name with "_System" removed:
    /// "Digestive_System" becomes "Digestive" and "Central_Nervous_System" becomes
    /// "Central_Nervous".
    /// </summary>
    private void createSystem(string[] system_MBU_names, MBU[] system_MBUs, string sheet_name)
    {
        for (int i = 0; i < system_MBU_names.Length; i++)
        {
            // Text keys are the part name plus a suffix, for example "stomach_descrip" and
            // "stomach_curiosity", looked up in the system's sheet.
            system_MBUs[i] = new MBU(system_MBU_names[i],
                                     Language.Get(system_MBU_names[i] + "_descrip", sheet_name),
                                     Language.Get(system_MBU_names[i] + "_curiosity", sheet_name),
                                     AnatomySharedData.getSystemByName(sheet_name.Replace("_System", string.Empty)));
        }
    }

    
    /*
     *  HMS (Herramientas de Manipulacion al Sistema) Methods
     * 
     */

    public void selectMBU_GO(GameObject GO)
    {
        // The object must carry an MBU_ident with its owner set. Unlike in hideMBU_GO and
        // showMBU_GO, an exception here is not caught.
        GO.GetComponent<MBU_ident>().MBU_owner.selectedGO();
    }
    public void deselectMBUs()
    {
        Visor3DActivity.getInstance().SelectedLabel_GUI.hide();
        // Only the direct children of each direct child of BodySystem are visited. Deeper objects,
        // and objects without an MBU_ident or without an owner, are skipped.
        foreach (Transform G in GameObject.Find("BodySystem").transform)
        {
            foreach (Transform g in G)
            {
                if (g.gameObject.GetComponent<MBU_ident>())
                    if (g.gameObject.GetComponent<MBU_ident>().MBU_owner != null)
                        g.gameObject.GetComponent<MBU_ident>().MBU_owner.deselectedGO();
            }
        }
    }
    /// <summary>
    /// If GetComponent or hideGO throws, the list add is skipped and the exception is swallowed, so
    /// the part is not recorded as hidden.
    /// </summary>
    public void hideMBU_GO(GameObject GO)
    {
        try
        {
            GO.GetComponent<MBU_ident>().MBU_owner.hideGO();
            // There is no duplicate check, so hiding the same object twice adds its MBU twice.
            hidden_MBUs.Add(GO.GetComponent<MBU_ident>().MBU_owner);
        }
        catch (Exception)
        {

        }
    }
    public void showMBU_GO(GameObject GO)
    {
        try
        {
            // Remove drops only the first matching entry, so an MBU hidden twice keeps one entry
            // and showHiddenMBUs will show it again. The removal comes before showGO, so the entry
            // is gone even if showGO throws.
            hidden_MBUs.Remove(GO.GetComponent<MBU_ident>().MBU_owner);
            GO.GetComponent<MBU_ident>().MBU_owner.showGO();
        }
        catch (Exception)
        {

        }
    }

    /// <summary>
    /// Each hidden part is shown again and, when it still has an MBU_ident, gets its material back
    /// through recoverMaterial.
    /// </summary>
    public void showHiddenMBUs()
    {
        try
        {
            foreach (MBU mbu in hidden_MBUs)
            {
                mbu.showGO();
                if (mbu.MBU_GO != null && mbu.MBU_GO.GetComponent<MBU_ident>()) // cleared or not a part: the others go on
                    mbu.MBU_GO.GetComponent<MBU_ident>().recoverMaterial();
            }
            // Clear runs only after the whole loop. If any entry throws, the catch skips the rest,
            // and every entry, shown or not, stays in the list.
            hidden_MBUs.Clear();
        }
        catch (Exception)
        {

        }
    }

    /*
     *  End HMS
     * 
     */

    // Getters

    public int getSystemSize(AnatomySharedData.TYPE_SYSTEM system, bool b_n_question = false)
    {
        // With b_n_question false, the result is the number of parts. With true, it counts the
        // parts whose question count is non-zero; for example, counts {2, 0, 3} give 2.
        if (b_n_question == false)
            return getSystemMBU(system).Length;
        else
        {
            int size = 0;
            // Needs a system that has a count array; getNQuestions has none for COMMON_GROUPS.
            for (int i = 0; i < getNQuestions(system).Length; i++)
            {
                if (getNQuestions(system)[i] != 0)
                    size++;
            }
            return size;
        }
    }

    /// <summary>
    /// Returns the manager's own array, not a copy, so a caller that changes it also changes the
    /// names that createSystem uses on the next rebuild.
    /// </summary>
    public string[] getSystemNames(AnatomySharedData.TYPE_SYSTEM system)
    {
        if (system == AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM)
            return digestive_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM)
            return respiratory_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM)
            return circulation_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM)
            return muscular_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM)
            return skeletal_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM)
            return excretory_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM)
            return central_nervous_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM)
            return reproductive_boy_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM)
            return reproductive_girl_system_MBU_names;
        else if (system == AnatomySharedData.TYPE_SYSTEM.COMMON_GROUPS)
            return common_groups_MBU_names;
        // Reached for any TYPE_SYSTEM value not matched above.
        return null;
    }

    /// <summary>
    /// Per-system name lists returned by getSystemExceptions; only the respiratory list has an
    /// entry.
    /// </summary>
    private string[] exceptions_respiratory = new string[] { "pleura" };
    private string[] exceptions_muscular = new string[] {};
    /// <summary>
    /// Systems other than respiratory and muscular get a fresh empty array rather than null.
    /// </summary>
    public string[] getSystemExceptions(AnatomySharedData.TYPE_SYSTEM system)
    {
        if (system == AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM)
            return exceptions_respiratory;
        else if (system == AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM)
            return exceptions_muscular;
        else return new string[0];
    }

    /// <summary>
    /// Returns the field itself. Because refreshSystems refills these arrays in place, a caller
    /// holding the array sees the rebuilt MBUs.
    /// </summary>
    public MBU[] getSystemMBU(AnatomySharedData.TYPE_SYSTEM system)
    {
        if (system == AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM)
            return digestive_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM)
            return respiratory_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM)
            return circulation_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM)
            return muscular_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM)
            return skeletal_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM)
            return excretory_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM)
            return central_nervous_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM)
            return reproductive_boy_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM)
            return reproductive_girl_system;
        else if (system == AnatomySharedData.TYPE_SYSTEM.COMMON_GROUPS)
            return common_groups;

        return null;
    }


    /// <summary>
    /// Same mapping as getSystemMBU but for question counts; COMMON_GROUPS has no case here.
    /// </summary>
    public int[] getNQuestions(AnatomySharedData.TYPE_SYSTEM system)
    {
        if (system == AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM)
            return digestive_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM)
            return respiratory_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM)
            return circulation_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM)
            return muscular_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM)
            return skeletal_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM)
            return excretory_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_BOY_SYSTEM)
            return reproductive_boy_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.REPRODUCTIVE_GIRL_SYSTEM)
            return reproductive_girl_system_MBU_n_questions;
        else if (system == AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM)
            return central_nervous_system_MBU_n_questions;

        // Returned for COMMON_GROUPS and for any unmatched value.
        return null;
    }

    /// <summary>
    /// Counts each part's questions by probing the localized sheet, whose name is the
    /// AnatomySharedData system name plus "_System". The system's MBUs must already exist, since
    /// their names build the keys.
    /// </summary>
    public void loadNumQuestions(AnatomySharedData.TYPE_SYSTEM system)
    {
        for (int i = 0; i < getSystemMBU(system).Length; i++)
        {
            string language_key = string.Empty;
            int n_question = 0;
            // Reads the keys "<part>_question_1", "<part>_question_2" and so on, until a value
            // contains the marker "#!#" or ten keys have been read, so ten is the most any part
            // can get.
            while (!language_key.Contains("#!#") && n_question < 10)
            {
                n_question++;
                language_key = Language.Get(getSystemMBU(system)[i].name + "_question_" + n_question, AnatomySharedData.getNameSystem(system) + "_System");
            }
            // The key that returned the marker is not counted. For example, if questions 1 and 2
            // are found and 3 gives the marker, n_question is 3 and 2 is stored. If all ten are
            // found, 10 is stored; if question 1 is missing, 0 is stored.
            getNQuestions(system)[i] = language_key.Contains("#!#") ? n_question - 1 : n_question;
        }
    }

    /// <summary>
    /// For respiratory, muscular or nervous exercises, turns off both rendering and clicking for a
    /// few left-side parts; other systems are left as they are. configureSystemForVisor turns these
    /// parts back on.
    /// </summary>
    public void configureSystemForExercise(AnatomySharedData.TYPE_SYSTEM system)
    {
        if (system == AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM)
        {
            // GameObject.Find searches the whole scene by name and returns only active objects, so
            // these parts must be active when this runs.
            GameObject.Find("pleura_left").GetComponent<MeshCollider>().enabled = false;
            GameObject.Find("pleura_left").GetComponent<MeshRenderer>().enabled = false;

            GameObject.Find("lungs_left").GetComponent<MeshCollider>().enabled = false;
            GameObject.Find("lungs_left").GetComponent<MeshRenderer>().enabled = false;
        }
        else if (system == AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM)
        {
            GameObject.Find("external_abdominal_oblique_left").GetComponent<MeshCollider>().enabled = false;
            GameObject.Find("external_abdominal_oblique_left").GetComponent<MeshRenderer>().enabled = false;

            GameObject.Find("internal_abdominal_oblique_left").GetComponent<MeshCollider>().enabled = false;
            GameObject.Find("internal_abdominal_oblique_left").GetComponent<MeshRenderer>().enabled = false;

            GameObject.Find("pectoralis_major_left").GetComponent<MeshCollider>().enabled = false;
            GameObject.Find("pectoralis_major_left").GetComponent<MeshRenderer>().enabled = false;

            GameObject.Find("transversus_abdominis_left").GetComponent<MeshCollider>().enabled = false;
            GameObject.Find("transversus_abdominis_left").GetComponent<MeshRenderer>().enabled = false;
        }
        else if (system == AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM)
        {
            // The nervous-system parts are looked up under the visor's group transform rather than
            // by a scene-wide search.
            MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebellum_left").GetComponent<MeshRenderer>().enabled = false;
            MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebellum_left").GetComponent<MeshCollider>().enabled = false;

            MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebrum_left").GetComponent<MeshRenderer>().enabled = false;
            MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebrum_left").GetComponent<MeshCollider>().enabled = false;
        }
    }

    /// <summary>
    /// In one call, re-enables every renderer and collider that configureSystemForExercise can
    /// disable, across all three systems. Lookups through the group transforms also reach inactive
    /// children.
    /// </summary>
    public void configureSystemForVisor(AnatomySharedData.TYPE_SYSTEM system)
    {
        MainActivity.getInstance().managerVisor.respiratory_system_group.transform.FindChild("pleura_left").GetComponent<MeshCollider>().enabled = true;
        MainActivity.getInstance().managerVisor.respiratory_system_group.transform.FindChild("pleura_left").GetComponent<MeshRenderer>().enabled = true;

        MainActivity.getInstance().managerVisor.respiratory_system_group.transform.FindChild("lungs_left").GetComponent<MeshCollider>().enabled = true;
        MainActivity.getInstance().managerVisor.respiratory_system_group.transform.FindChild("lungs_left").GetComponent<MeshRenderer>().enabled = true;

        // Only the right pleura's collider is enabled here; its renderer is left unchanged.
        MainActivity.getInstance().managerVisor.respiratory_system_group.transform.FindChild("pleura_right").GetComponent<MeshCollider>().enabled = true;

        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("external_abdominal_oblique_left").GetComponent<MeshCollider>().enabled = true;
        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("external_abdominal_oblique_left").GetComponent<MeshRenderer>().enabled = true;

        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("internal_abdominal_oblique_left").GetComponent<MeshCollider>().enabled = true;
        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("internal_abdominal_oblique_left").GetComponent<MeshRenderer>().enabled = true;

        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("pectoralis_major_left").GetComponent<MeshCollider>().enabled = true;
        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("pectoralis_major_left").GetComponent<MeshRenderer>().enabled = true;

        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("transversus_abdominis_left").GetComponent<MeshCollider>().enabled = true;
        MainActivity.getInstance().managerVisor.muscular_system_group.transform.FindChild("transversus_abdominis_left").GetComponent<MeshRenderer>().enabled = true;

        //CENTRAL NERVOUS SYSTEM
        MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebellum_left").GetComponent<MeshRenderer>().enabled = true;
        MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebellum_left").GetComponent<MeshCollider>().enabled = true;

        MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebrum_left").GetComponent<MeshRenderer>().enabled = true;
        MainActivity.getInstance().managerVisor.central_nervous_system_group.transform.FindChild("cerebrum_left").GetComponent<MeshCollider>().enabled = true;
    }

}
