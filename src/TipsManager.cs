/*
 * Builds a list of Tip entries for each system, with one entry per MBU name taken from
 * MainActivity's managerMBUs. Each entry counts how many localized texts Language.Get returns for
 * the keys name_tips_1, name_tips_2 and so on. Text containing "#!#" counts as no tip. Lookups
 * then pick a random numbered tip for a named MBU, or a random tip for the whole system, and
 * return an empty string when none is found.
 */
using System;
using System.Collections.Generic;

public class Tip
{

	/// <summary>
	/// Number of consecutive tips found starting at 1; getRandomTipDescription draws only from 1 up
	/// to this value.
	/// </summary>
	public int num_tips = 0;

	public string name = string.Empty;

	public Tip(string _name)
	{
		name = _name;
	}

	public string getRandomTipDescription(string system)
	{
		if (num_tips > 0) {
			
			// Range with int arguments excludes its upper bound, so adding 1 makes num_tips itself
			// reachable: with 3 tips it returns 1, 2 or 3.
			int random_tip = UnityEngine.Random.Range(1,num_tips + 1);
			return Language.Get(name+"_tips_"+random_tip,system);
		} else {
			return "";
		}

	}

}

public class TipsManager
{

	/// <summary>
	/// Limits the search in loadTips to keys 1 through 10, so each MBU holds at most 10 tips.
	/// </summary>
	private const int LIMIT_MAX_TIPS = 10;

	private List<Tip> digestive_system_Tips = new List<Tip>();
	private List<Tip> respiratory_system_Tips = new List<Tip>();
	private List<Tip> circulation_system_Tips = new List<Tip>();
	private List<Tip> muscular_system_Tips = new List<Tip>();
	private List<Tip> skeletal_system_Tips = new List<Tip>();
	private List<Tip> excretory_system_Tips = new List<Tip>();
	private List<Tip> central_nervous_system_Tips = new List<Tip>();
	private List<Tip> common_groups_Tips = new List<Tip>();
		
	public TipsManager()
	{
		Refresh ();

	}

	public void Refresh(){
		loadTips (AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM);
		loadTips (AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM);
		loadTips (AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM);
		loadTips (AnatomySharedData.TYPE_SYSTEM.COMMON_GROUPS);
		loadTips (AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM);
		loadTips (AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM);
		loadTips (AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM);
		loadTips (AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM);
	}

	public void loadTips(AnatomySharedData.TYPE_SYSTEM system){
		int num_MBU = MainActivity.getInstance ().managerMBUs.getSystemMBU (system).Length;
		// Clearing first means each Refresh rebuilds the list instead of adding to it.
		getSystemTips (system).Clear();
		for (int i = 0; i < num_MBU; i++) {
			Tip today_tip = new Tip (MainActivity.getInstance().managerMBUs.getSystemMBU(system)[i].name);
			string tipToday = "";
			int num_tip = 0;
			// Counting stops at the first text containing #!#, so a gap ends it early: if tips 1,
			// 2 and 4 exist, num_tips is 2 and tip 4 is never drawn.
			while (!tipToday.Contains("#!#") && num_tip < LIMIT_MAX_TIPS) {
				num_tip++;
				tipToday = Language.Get (MainActivity.getInstance().managerMBUs.getSystemMBU(system)[i].name+"_tips_"+num_tip,AnatomySharedData.getNameSystem(system)+"_System");
				if (!tipToday.Contains ("#!#"))
					today_tip.num_tips++;
			}
			// Every MBU gets a Tip even when num_tips stays 0, and such a Tip then returns an
			// empty string.
			getSystemTips (system).Add(today_tip);
		}
	}

	public string getTipFromMBU(string MBU_name, AnatomySharedData.TYPE_SYSTEM system){
		List<Tip> tlist = getSystemTips (system);
		if (tlist != null) {
			for (int i = 0; i < tlist.Count; i++) {
				// The first entry with a matching name is used; an unknown name falls through to
				// the empty string.
				if (tlist [i].name == MBU_name) {
					return tlist [i].getRandomTipDescription (AnatomySharedData.getNameSystem (system) + "_System");
				}
			}
		}
		return "";
	}

	public string getTipSystem(AnatomySharedData.TYPE_SYSTEM system){
		string tipToday = "#!#";
		int num_loops = 0;
		// Tries up to five random keys numbered 1 to 39, since Range excludes 40, and keeps the
		// first text that does not contain #!#.
		while (tipToday.Contains ("#!#") && num_loops < 5) {
			tipToday = Language.Get (AnatomySharedData.getNameSystem(system).ToLower () + "_tips_" + UnityEngine.Random.Range (1, 40),AnatomySharedData.getNameSystem(system)+"_System");
			num_loops++;
		}

		// After five misses the method returns an empty string rather than the #!# text.
		if (tipToday.Contains ("#!#")) {
			return "";
		} else {
			return tipToday;
		}
	}

	private List<Tip> getSystemTips(AnatomySharedData.TYPE_SYSTEM system){
		switch (system) {
		case AnatomySharedData.TYPE_SYSTEM.DIGESTIVE_SYSTEM:
			return digestive_system_Tips;
		case AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM:
			return respiratory_system_Tips;
		case AnatomySharedData.TYPE_SYSTEM.CIRCULATION_SYSTEM:
			return circulation_system_Tips;
		case AnatomySharedData.TYPE_SYSTEM.MUSCULAR_SYSTEM:
			return muscular_system_Tips;
		case AnatomySharedData.TYPE_SYSTEM.SKELETAL_SYSTEM:
			return skeletal_system_Tips;
		case AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM:
			return excretory_system_Tips;
		case AnatomySharedData.TYPE_SYSTEM.CENTRAL_NERVOUS_SYSTEM:
			return central_nervous_system_Tips;
		case AnatomySharedData.TYPE_SYSTEM.COMMON_GROUPS:
			return common_groups_Tips;
		default:
			break;
		}
		// Reached for any system type without a case; getTipFromMBU treats this null as having no
		// tips.
		return null;
	}
}
