/*
 * Tracks progress through a fixed sequence of PU steps for one anatomy system at a time. The
 * constructor builds an array of PU objects for each system, numbered from 1 and given a name per
 * system, then selects the digestive system. Setup_System chooses a system and resets to the first
 * step. Next_Step moves forward until it reports the end, and Current_system exposes the PU at the
 * current index.
 */
using UnityEngine;

public class PU_Manager  {

	//Max Number of systems

	private const int number_digestive 	= 7;
	/// <summary>
	/// These counts set each system's array length and are also returned by get_number_steps, so
	/// changing one changes both the PU count and the step limit.
	/// </summary>
	private const int number_respiration 	= 6;
	private const int number_circulation 	= 8;
	private const int number_urine 		= 5;
	private const int number_reflex 		= 7;
	private const int number_movement 		= 2;
	

	//Array of systems
	private PU[] digestive_system;
	private PU[] respiration_system;
	private PU[] circulation_system;
	private PU[] urine_system;
	private PU[] reflex_system;
	private PU[] movement_system;


	//Type system
	private AnatomySharedData.TYPE_SYSTEM t_system;
	/// <summary>
	/// Updated by Setup_System, by Reset_System and after each Next_Step that advances.
	/// </summary>
	private PU current_system;

	/// <summary>
	/// Zero-based index into the active system's array. Setting Current_Step does not update
	/// Current_system; call Reset_System or get_system afterwards to match them.
	/// </summary>
	private int current_step;
	private int n_steps;

	public PU_Manager(){
		// init_systems replaces these arrays right away with new arrays of the same lengths.
		digestive_system = new PU[number_digestive];
		respiration_system = new PU[number_respiration];
		circulation_system = new PU[number_circulation];
		urine_system  = new PU[number_urine];
		reflex_system  = new PU[number_reflex];
		movement_system = new PU[number_movement];
		init_systems ();
		// Digestive is selected by default, so Current_system already holds a PU right after
		// construction.
		Setup_System (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM);
	}

	public int N_Steps {
		get {
			return n_steps;
		}
	}

	public int Current_Step {
		get {
			return current_step;
		}
		set {
			current_step = value;
		}
	}

	public PU Current_system {
		get {
			return this.current_system;
		}
	}

	private void init_systems(){
		this.digestive_system = init_system (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM);
		this.respiration_system = init_system (AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM);
		this.circulation_system = init_system (AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM);
		this.urine_system = init_system (AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM);
		this.reflex_system = init_system (AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM);
		this.movement_system = init_system (AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM);
	}

	private PU[] init_system( AnatomySharedData.TYPE_SYSTEM tSystem){
		int num_total = 0;
		// Any system type not listed keeps num_total at 0 and name empty, which gives an empty
		// array.
		string name = string.Empty;
		switch (tSystem) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			num_total = number_digestive;
			name = "digestive";
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			num_total = number_respiration;
			name = "respiration";
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			num_total = number_circulation;
			name = "circulation";
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			num_total = number_urine;
			name = "escretory";
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			num_total = number_reflex;
			name = "reflex_action";
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			num_total = number_movement;
			name = "movement";
			break;
		default:
			break;
		}

		PU[] sistem = new PU[num_total];

		for (int i = 0; i < num_total; i++) {
			// PU numbers start at 1 while array indices start at 0. For example, digestive holds
			// PU("digestive",1) through PU("digestive",7) at indices 0 to 6.
			sistem [i] = new PU ( name, i+1 );
		}

		return sistem;
	}

	public void Setup_System (AnatomySharedData.TYPE_SYSTEM _tsystem){
		t_system = _tsystem;
		// The step is reset to 0 before get_system so the lookup reads the first PU of the new
		// system.
		current_step = 0;
		n_steps = get_number_steps (t_system);
		current_system = get_system ();
	}

	public void Reset_System(){
		current_step = 0;
		current_system = get_system ();
	}

	/// <summary>
	/// Throws IndexOutOfRangeException when current_step falls outside the active array, for
	/// example after setting Current_Step. Returns null for a system type with no case.
	/// </summary>
	public PU get_system(){
		PU step = null;
		switch (t_system) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			step = this.digestive_system [current_step];
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			step = this.respiration_system [current_step];
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			step = this.circulation_system [current_step];
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			step = this.urine_system [current_step];
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			step = this.reflex_system [current_step];
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			step = this.movement_system [current_step];
			break;
		default:
			break;
		}

		return step;
	}

	/// <summary>
	/// Must return the same counts as init_system, or n_steps will not match the array length.
	/// </summary>
	private int get_number_steps( AnatomySharedData.TYPE_SYSTEM tSystem){
		int num_total = 0;
		switch (tSystem) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			num_total = number_digestive;
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			num_total = number_respiration;
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			num_total = number_circulation;
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			num_total = number_urine;
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			num_total = number_reflex;
			break;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			num_total = number_movement;
			break;
		default:
			break;
		}

		return num_total;
	}

	/// <summary>
	/// Refreshes every PU of the active system. SKELETAL_SYSTEM has no case here, so nothing is
	/// refreshed while it is selected.
	/// </summary>
	public void Refresh(){
		switch (t_system) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			for (int i = 0; i < digestive_system.Length; i++) {
				(digestive_system[i]).Refresh();
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			for (int i = 0; i < respiration_system.Length; i++) {
				(respiration_system[i]).Refresh();
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			for (int i = 0; i < circulation_system.Length; i++) {
				(circulation_system[i]).Refresh();
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			for (int i = 0; i < urine_system.Length; i++) {
				(urine_system[i]).Refresh();
			}
			break;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			for (int i = 0; i < reflex_system.Length; i++) {
				(reflex_system[i]).Refresh();
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Returns true at the end and false otherwise. With 6 respiratory steps, calls from step 0
	/// move to steps 1 through 5; the call made at step 5 leaves the index and PU unchanged and
	/// returns true.
	/// </summary>
	public bool Next_Step(){
		bool end_of_course = false;
		if (current_step + 1 < n_steps) {
			current_step = current_step + 1;
			current_system = get_system();
		} else {
			end_of_course = true;
		}

		return end_of_course;
	}
}
