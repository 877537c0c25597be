/*
 * Holds one exercise run. createQuestionList draws num_questions distinct structures at random
 * from the chosen system's MBU array, giving test questions three distractor names and quiz
 * questions localized statements. The caller advances current_question, and checkResult or
 * checkListResult writes question_result on the current question. calculatePoints and getTotalTime
 * later read question_result and time_for_solution across question_list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Exercise
{
    public int num_questions;                                // Number of questions
    public List<Question> question_list;                    // List of questions created
    public int current_question;                            // Current question number
    public int points;                                        // Number of points if is a quiz
    public int correct_answers;                                // Number of correct answers if it is a quiz
    public int incorrect_answers;                            // Number of incorrect answers if it is a quiz
    public Dictionary<int, int> answers_list;				// List of answers for a test
    /// <summary>
    /// Cap for answers_list counts: an entry is raised only while below p_random_range - 1, so with
    /// the default 2 the cap is 1 and entries that start at 1 stay there.
    /// </summary>
    public int p_random_range = 2;
	
	public Exercise(int _num_questions)
	{
		num_questions = _num_questions;
        current_question = 0;
        points = 0;
        correct_answers = 0;
        incorrect_answers = 0;
        question_list = new List<Question>();
        answers_list = new Dictionary<int,int>();
	}
	
    /* Create a list of "num_questions" questions randomly from the system selected 
     * Input --> TYPE_SYSTEM system_type --> System with the questions to create
     *           TYPE_EXERCISE qtype --> Quiz or Test*/
    public void createQuestionList(AnatomySharedData.TYPE_SYSTEM system_type, AnatomySharedData.TYPE_EXERCISE qtype, string[] exception_list)
    {
        question_list.Clear();

        // All posible structs to get randomly from
        List<int> ListQuestions = new List<int>();
		List<int> ListQuestionsAux = new List<int>();
        int Length = MainActivity.getInstance().managerMBUs.getSystemMBU(system_type).Length;
        for (int i = 0; i < Length; i++)
        {
            // Quizzes take only structures with a non-zero question count; other types take every
            // structure, and only tests also seed answers_list with 1 per index.
            if(qtype == AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE)
            {
                if (MainActivity.getInstance().managerMBUs.getNQuestions(system_type)[i] != 0)
                {
                    ListQuestions.Add(i);
					ListQuestionsAux.Add(i);
                }
            }
            else
            {

                ListQuestions.Add(i);
                if (qtype == AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE)
                {
                    answers_list.Add(i, 1);
                    ListQuestionsAux.Add(i);
                }
            }
        }
	
		// List.Remove(i) removes the value i, not position i, and does nothing when i is absent,
		// as does Dictionary.Remove.
		for(int i = 0; i < Length; ++i)
		{
			for(int j = 0; j < exception_list.Length; ++j)
			{
				if(MainActivity.getInstance().managerMBUs.getSystemMBU(system_type)[i].name == 
				   exception_list[j])
				{
					ListQuestions.Remove(i);
					answers_list.Remove(i);
					ListQuestionsAux.Remove(i);
				}
			}
		}
					
        // Get randomly num_questions
        for (int i = 0; i < num_questions; i++)
        {

            // Randomly get a question community
            int index = UnityEngine.Random.Range(0, ListQuestions.Count);
            int value = ListQuestions[index];

            MBU[] temp_mbu = MainActivity.getInstance().managerMBUs.getSystemMBU(system_type);
            string structure = temp_mbu[value].name;

            // Creating the question and setting it into the positions given
            Question question = new Question(i, structure, qtype);
            question_list.Add(question);

            if(qtype == AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE)
            {
                // List of posible incorrect answers
                List<int> ListIncorrectAnswers = new List<int>();
                // The pool is rebuilt from the full auxiliary list for each question, so answers
                // of earlier questions can still appear as distractors.
                for (int j = 0; j < ListQuestionsAux.Count; j++)
                    ListIncorrectAnswers.Add(ListQuestionsAux[j]);
				
                ListIncorrectAnswers.Remove(ListQuestions[index]);
                string[] incorrect_answer_list = new string[3];
                // Each draw removes its pick, so the three distractors differ from one another and
                // from the solution; this needs at least four entries in ListQuestionsAux.
                for (int k = 0; k < 3; k++)
                {
                    int answer_index = UnityEngine.Random.Range(0, ListIncorrectAnswers.Count);
                    incorrect_answer_list[k] = MainActivity.getInstance().managerMBUs.getSystemMBU(system_type)[ListIncorrectAnswers[answer_index]].name;
                    if (answers_list[ListIncorrectAnswers[answer_index]] < p_random_range - 1)
                        answers_list[ListIncorrectAnswers[answer_index]]++;
                    ListIncorrectAnswers.Remove(ListIncorrectAnswers[answer_index]);
                }
                question.DefineIncorrectAnswers(incorrect_answer_list[0], incorrect_answer_list[1], incorrect_answer_list[2]);
            }
            if (qtype == AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE)
            {
                // Keys are numbered from 1 up to the structure's question count, e.g. a count of 3
                // looks up <solution>_question_1 to _3 in the system's section; texts containing
                // #!# are not added, so a question may get fewer statements than its count.
                for (int j = 1; j <= MainActivity.getInstance().managerMBUs.getNQuestions(system_type)[ListQuestions[index]]; j++)
				{
					if(!Language.Get(question.solution + "_question_" + j, AnatomySharedData.getNameSystem(system_type) + "_System").Contains("#!#"))
                    question.AddQuestionEnuntiate(Language.Get(question.solution + "_question_" + j, AnatomySharedData.getNameSystem(system_type) + "_System"));
				}
            }
            ListQuestions.Remove(ListQuestions[index]);
        }
    }

    public void printQuestionList()
    {
        for (int i = 0; i < question_list.Count; i++)
            Debug.Log(" Question " + i + ": Find the " + question_list[i].solution);
    }

    public void calculatePoints()
    {
        // All totals restart from zero, so repeated calls give the same result. A correct answer
        // scores 10 plus time_for_solution truncated, e.g. 7.6 gives 17; NOT_SOLVED_YET, INCORRECT
        // and TIME_OUT all count as incorrect.
        correct_answers = 0;
        incorrect_answers = 0;
        points = 0;

        for (int i = 0; i < question_list.Count; i++)
        {
            if (question_list[i].question_result == Question.ResultType.CORRECT)
            {
                correct_answers++;
                points += 10; // 10 points for correct solution
                points += (int)question_list[i].time_for_solution; // 1 poit per second plus
            }
            else
            {
                incorrect_answers++;
            }
        }

        if (points < 0)
            points = 0;
    }

    /* Gets the time used on this exercise */
    public float getTotalTime(float time_per_exercise)
    {
        float total_time_used = 0.0f;
        for (int i = 0; i < question_list.Count; i++)
        {
            // Each question adds time_per_exercise - time_for_solution + 1, e.g. 20 and 12.0 give
            // 9; every entry counts, answered or not.
            total_time_used += (time_per_exercise - question_list[i].time_for_solution + 1);
        }
        return total_time_used;
    }

    /* Check if the question selected is the correct one */
    public void checkResult(string selected)
    {
        // The solution is compared first; an empty selection otherwise means no answer and is
        // recorded as TIME_OUT rather than INCORRECT.
        if (selected == question_list[current_question].solution)
        {
            question_list[current_question].question_result = Question.ResultType.CORRECT;
        }
        else if (selected == string.Empty)
        {
            question_list[current_question].question_result = Question.ResultType.TIME_OUT;
        }
        else
        {
            question_list[current_question].question_result = Question.ResultType.INCORRECT;
        }
    }

    /* Check an array of hits */
    public GameObject checkListResult(RaycastHit[] hits)
    {
        // Null, empty, or a first hit whose name contains Camera all count as no answer; only
        // hits[0] is checked for Camera.
        if (hits == null)
        {
            question_list[current_question].question_result = Question.ResultType.TIME_OUT;
            return null;
        }
        if (hits.Length == 0)
        {
            question_list[current_question].question_result = Question.ResultType.TIME_OUT;
            return null;
        }
        if (hits[0].transform.gameObject.name.Contains("Camera"))
        {
            question_list[current_question].question_result = Question.ResultType.TIME_OUT;
            return null;
        }
        for (int i = 0; i < hits.Length; i++)
        {
            RaycastHit hit = hits[i];

            // It if not GUI/Menu item somehow
            if (hit.transform.gameObject.layer != LayerMask.NameToLayer("GUI"))
            {
                // Side suffixes are stripped so both halves of a pair match one solution, e.g.
                // Femur_left becomes Femur; Replace removes every occurrence, not just a trailing
                // one.
                string name = hit.transform.gameObject.name.Replace("_left", string.Empty);
                name = name.Replace("_right", string.Empty);
                if (name == question_list[current_question].solution)
                {
                    question_list[current_question].question_result = Question.ResultType.CORRECT;
                    return hit.transform.gameObject;
                }
            }
        }
        // Reached when no non-GUI hit matches, including when every hit is on the GUI layer.
        question_list[current_question].question_result = Question.ResultType.INCORRECT;
        return null;
    }
}
