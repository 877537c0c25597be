/*
 * Binds an exercise screen's four text labels and start button by scene object name in Awake,
 * blanks the labels and hides the screen; setStartBtnFunction later routes the button's click
 * message to a method on an Activity.
 */
using UnityEngine;

public class ExerciseGUI : Gui{

	//General
	public UILabel Question_enunciate_label;
	public UILabel Timer_label;
	public UILabel Exercise_report_label;
	public UILabel Feedback_label;
	public GameObject Start_btn;
	

	protected override void Awake(){
		Question_enunciate_label = GameObject.Find ("Question_enunciate").GetComponent<UILabel> ();
		Timer_label = GameObject.Find ("Timer_label").GetComponent<UILabel> ();
		Exercise_report_label = GameObject.Find ("Exercise_report_label").GetComponent<UILabel> ();
		Feedback_label = GameObject.Find ("Feedback_label").GetComponent<UILabel> ();
		
		Start_btn = GameObject.Find ("Start_exercise_btn");
		
		Question_enunciate_label.text = string.Empty;
		Timer_label.text = string.Empty;
		Exercise_report_label.text = string.Empty;
		Feedback_label.text = string.Empty;

		hide ();
	}

	public void setStartBtnFunction(Activity owner, string func){
		// A null owner or function name leaves the button's previous target and function
		// unchanged.
		if (func != null && owner != null) {
			Start_btn.GetComponent<UIButtonMessage> ().target = owner.gameObject;
			Start_btn.GetComponent<UIButtonMessage> ().functionName = func;

		}
	}
	
	
	
}
