using UnityEngine;
using System;
using System.Collections.Generic;

public class Question
{
	public enum ResultType{NOT_SOLVED_YET, CORRECT, INCORRECT, TIME_OUT};
	
	// Constructor of a Question
	public Question(int _id, string _solution, AnatomySharedData.TYPE_EXERCISE type)
	{
        id = _id;
        // Stays NOT_SOLVED_YET until checked; calculatePoints scores anything but CORRECT as
        // incorrect.
        question_result = ResultType.NOT_SOLVED_YET;
        question_type = type;
		// calculatePoints adds the truncated value to the score, and getTotalTime subtracts it.
		time_for_solution = 0.00f;
		solution = _solution;
		incorrect_answers = new List<string>();
        // Both lists start empty, never null.
        question_enuntiates = new List<string>();
	}

    /* DEFINE INTERNALS OF THE QUESTION */
	// Define the incorrect answers for the question
	public void DefineIncorrectAnswers(string answer1, string answer2, string answer3)
    {
        // Clearing first leaves exactly three entries however often this is called.
        incorrect_answers.Clear();
        incorrect_answers.Add(answer1);
        incorrect_answers.Add(answer2);
        incorrect_answers.Add(answer3);
    }

    public void AddQuestionEnuntiate(string enuntiate)
    {
        question_enuntiates.Add(enuntiate);
    }

	// Identification number of the question
    public int id;

	// Solution of the question
	public string solution;

	// List of three incorrect answers
	public List<string> incorrect_answers;

	// Score obtained for the question (10 points + time used to solve)
	public float time_for_solution;

	// Result of the resolution of the question
	public ResultType question_result;

    // Type of question
    public AnatomySharedData.TYPE_EXERCISE question_type;

    // List of enuntiates associated to this question
    public List<string> question_enuntiates;
}
