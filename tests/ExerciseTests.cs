/*
 * Plays the Find, Test and Quiz exercises through the screen text and also drives Exercise and
 * Question directly. The checks cover scoring, correct and wrong counts, timeouts, retry, settings
 * kept over a restart, how question lists are built, and the bounds of the setting selectors. Line
 * pulls one value from the screen text. Named and Asked turn the shown title or question back into
 * a part name, using Language and the MBU_Manager of the running session.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class ExerciseTests
{
    const AnatomySharedData.TYPE_SYSTEM RESPIRATORY = AnatomySharedData.TYPE_SYSTEM.RESPIRATORY_SYSTEM;

    /// <summary>
    /// Finds the first line that contains the path followed by ": " and returns the rest of that
    /// line, without any trailing " (colour NAME)". Multiline lets $ match at each line end. The
    /// path need not start the line, so "upperBar/textQuestion" also matches inside
    /// "ExerciseFindGUI/upperBar/textQuestion". For example, "buttonQuestion/title: 06 (colour
    /// white)" gives "06", and a missing path gives null.
    /// </summary>
    static string Line(string screen, string path) { Match m = Regex.Match(screen, Regex.Escape(path) + ": (.*?)( \\(colour \\w+\\))?$", RegexOptions.Multiline); return m.Success ? m.Groups[1].Value : null; }

    // The part that a Find title names ("FIND THE LUNGS" -> lungs)
    static string Named(string screen)
    {
        // Builds the uppercased "enunciate" + " " + NAME_art title for each respiratory part and
        // returns the first part whose title matches. First throws if no part matches.
        string title = Line(screen, "upperBar/textQuestion");
        return MainActivity.getInstance().managerMBUs.getSystemMBU(RESPIRATORY).Select(m => m.name)
            .First(n => title == (Language.Get("enunciate", "Game") + " " + Language.Get(n + "_art", "Respiratory_System")).ToUpper());
    }

    [Fact]
    public void FindOnTheRespiratorySystemScoresCountsRetriesAndRemembersItsSettings()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5", "click ExercisesButton", "click FindButton", "click RespiratorySystem");
            // Two selectorUp clicks set the timer to 00:20 and one sets the number of questions to
            // 06, as the next two asserts show.
            s.Do("click buttonTimer", "click selectorUp", "click selectorUp", "click closeButton");
            s.Do("click buttonQuestion", "click selectorUp", "click closeButton");
            Assert.Contains("buttonTimer/title: 00:20", s.Screen);
            Assert.Contains("buttonQuestion/title: 06", s.Screen);

            string screen = s.Do("click aceptButton", "wait 2");
            Assert.Contains("numberQuestion: 1/6", screen);
            // Reads the remaining time from the third character on.
            int left = int.Parse(Line(screen, "Timer/value").Substring(2));
            screen = s.Do("tap " + Named(screen));
            Assert.Contains("titleResult: CORRECT!", screen);
            int points = int.Parse(Line(screen, "Points/value"));
            // The score for a right answer is 10 plus the seconds left. One second less is also
            // allowed, because the timer may tick during the tap.
            Assert.InRange(points, 10 + left - 1, 10 + left); // the touch may take the count past a second

            // Picks a part other than the one asked: diaphragm when the asked part is trachea,
            // trachea otherwise.
            string wrong = Named(s.Do("wait 3")) == "trachea" ? "diaphragm" : "trachea";
            screen = s.Do("tap " + wrong);
            Assert.Contains("titleResult: WRONG", screen);
            Assert.Contains("Label: " + wrong.ToUpper(), screen);

            Assert.Contains("numberQuestion: 3/6", s.Do("wait 3"));
            // With nothing tapped, the 20-second limit runs out.
            Assert.Contains("titleTimeOut: TIME IS UP!", s.Do("wait 20"));
            Assert.Contains("numberQuestion: 6/6", s.Do("wait 2", "click nextButton", "click nextButton"));
            screen = s.Do("click nextButton");
            // The third to sixth questions count as incorrect along with the wrong tap, which
            // gives 1 correct and 5 incorrect. Only the first answer scored, so the total equals
            // points.
            Assert.Contains("lblnumberCorrect: 1", screen);
            Assert.Contains("lblnumberIcorrect: 5", screen);
            Assert.Contains("lblnumberPoints: " + points, screen);

            // Retry starts again at question 1 with the score at 0. Six nextButton clicks then get
            // through the questions, and newExerciseButton leads back to the exercise menu.
            Assert.Contains("numberQuestion: 1/6", s.Do("click retryButton"));
            Assert.Contains("Points/value: 0", s.Screen);
            for (int i = 0; i < 6; i++) s.Do("click nextButton");
            Assert.Contains("[ExerciseMenuGUI/FindButton]", s.Do("click newExerciseButton"));

            // After a restart, Find still shows the saved 00:20 and 06. The Test screen shows 05
            // instead.
            s.Start();
            screen = s.Do("wait 5", "click ExercisesButton", "click FindButton");
            Assert.Contains("buttonTimer/title: 00:20", screen);
            Assert.Contains("buttonQuestion/title: 06", screen);
            Assert.Contains("buttonQuestion/title: 05", s.Do("key escape", "click TestButton"));
        }
    }

    [Fact]
    public void TestOptionsAreFourDifferentPartsAndAWrongOneShowsTheRightAnswer()
    {
        using (Session s = new Session())
        {
            string screen = s.Do("wait 5", "click ExercisesButton", "click TestButton", "click aceptButton", "wait 2");
            // Takes the selected part name and strips a _left or _right ending. The lazy \w+?
            // matters here: "selected stomach_left (exercise_test_material" gives "stomach".
            string part = Regex.Match(screen, @"selected (\w+?)(_left|_right)? \(exercise_test_material").Groups[1].Value;
            string[] options = Enumerable.Range(0, 4).Select(i => Line(screen, "testExercise/option" + i + "/title")).ToArray();
            Assert.Equal(4, options.Distinct().Count());
            int right = Array.IndexOf(options, Language.Get(part, "Digestive_System").ToUpper());
            Assert.True(right >= 0);

            // (right + 1) % 4 is always a different option. For example, right = 3 clicks option0.
            screen = s.Do("click option" + ((right + 1) % 4));
            Assert.Contains("sound: exercise_wrong", screen);
            Assert.Equal("0", Line(screen, "Points/value"));
            UILabel rightTitle = GameObject.Find("ExerciseFindGUI").transform.FindChildByName("option" + right).FindChild("title").GetComponent<UILabel>();
            // The right option's title must turn to RGB 138, 178, 0. The check compares it exactly
            // with the converted Color32.
            Assert.Equal((Color)new Color32(138, 178, 0, 255), rightTitle.color);

            screen = s.Do("wait 3");
            part = Regex.Match(screen, @"selected (\w+?)(_left|_right)? \(exercise_test_material").Groups[1].Value;
            // Finds the option whose title is the uppercased name of the new part. First throws if
            // none matches.
            right = Enumerable.Range(0, 4).First(i => Line(screen, "testExercise/option" + i + "/title") == Language.Get(part, "Digestive_System").ToUpper());
            int left = int.Parse(Line(screen, "Timer/value").Substring(2));
            screen = s.Do("click option" + right);
            Assert.Contains("sound: exercise_correct", screen);
            Assert.InRange(int.Parse(Line(screen, "Points/value")), 10 + left - 1, 10 + left);
        }
    }

    // The excretory part that a quiz question asks for
    static string Asked(string screen)
    {
        // Finds the excretory part that has a NAME_question_1 to NAME_question_5 text equal to the
        // question shown.
        string question = Line(screen, "quizExercise/question");
        return MainActivity.getInstance().managerMBUs.getSystemMBU(AnatomySharedData.TYPE_SYSTEM.EXCRETORY_SYSTEM).Select(m => m.name)
            .First(n => Enumerable.Range(1, 5).Any(j => Language.Get(n + "_question_" + j, "Excretory_System") == question));
    }

    [Fact]
    public void QuizQuestionsComeFromTheDataAndExcretoryLocksTheNumberOfQuestions()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5", "click ExercisesButton", "click QuizButton", "click buttonQuestion", "click selectorUp", "click closeButton");
            Assert.Contains("buttonQuestion/title: 06", s.Screen);
            // Choosing the excretory system sets the count to 05, and the count popup then no
            // longer opens.
            Assert.Contains("buttonQuestion/title: 05", s.Do("click ExcretorySystem"));
            Assert.DoesNotContain("PopupNumberQuestions", s.Do("click buttonQuestion"));

            string screen = s.Do("click aceptButton", "wait 2");
            Assert.Contains("numberQuestion: 1/5", screen);
            string part = Asked(screen);
            Assert.Contains("descResult: Well done, you found " + Language.Get(part + "_art", "Excretory_System"), s.Do("tap " + part));

            // Picks a part other than the one asked, as at 548: ureter when bladder is asked,
            // bladder otherwise.
            string other = Asked(s.Do("wait 3")) == "bladder" ? "ureter" : "bladder";
            screen = s.Do("tap " + other);
            Assert.Contains("titleResult: WRONG", screen);
            Assert.Contains("descResult: You chose " + Language.Get(other + "_art", "Excretory_System"), screen);
            Assert.Contains("descResult: The right answer was:", s.Do("wait 3"));
        }
    }

    [Fact]
    public void QuestionListsFollowTheSystemTheTypeAndTheExceptions()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5");
            MBU_Manager mbus = MainActivity.getInstance().managerMBUs;
            int size = mbus.getSystemMBU(RESPIRATORY).Length;

            // A Test with one question fewer than the system has parts, given the system's
            // exceptions. The expected results are distinct solutions, no pleura anywhere, and a
            // solution plus incorrect answers that give four distinct names.
            Exercise test = new Exercise(size - 1);
            test.createQuestionList(RESPIRATORY, AnatomySharedData.TYPE_EXERCISE.TEST_EXERCISE, mbus.getSystemExceptions(RESPIRATORY));
            Assert.Equal(size - 1, test.question_list.Select(q => q.solution).Distinct().Count());
            Assert.DoesNotContain(test.question_list, q => q.solution == "pleura" || q.incorrect_answers.Contains("pleura"));
            Assert.All(test.question_list, q => Assert.Equal(4, q.incorrect_answers.Append(q.solution).Distinct().Count()));

            Exercise quiz = new Exercise(5);
            quiz.createQuestionList(RESPIRATORY, AnatomySharedData.TYPE_EXERCISE.QUIZ_EXERCISE, new string[0]);
            Assert.All(quiz.question_list, q => Assert.NotEmpty(q.question_enuntiates));
            // Quiz statements must come out with every "#!#" removed.
            Assert.All(quiz.question_list.SelectMany(q => q.question_enuntiates), t => Assert.DoesNotContain("#!#", t));
        }
    }

    [Fact]
    public void AnswersPointsAndTimeFollowTheRules()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5");
            Exercise e = new Exercise(3);
            // The questions are added by hand, so no list is built here.
            e.question_list.Add(new Question(0, "lungs", AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE));
            e.question_list.Add(new Question(1, "trachea", AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE));
            e.question_list.Add(new Question(2, "larynx", AnatomySharedData.TYPE_EXERCISE.FIND_EXERCISE));

            // A collider named lungs_right must count as right for "lungs", and checkListResult
            // returns its object. Clearing touched afterwards leaves the saved hits as the only
            // hit.
            GameObject lung = new GameObject("lungs_right");
            lung.AddComponent<MeshCollider>();
            Physics.touched = lung;
            RaycastHit[] hits = Physics.RaycastAll(new Ray(Vector3.zero, Vector3.forward));
            Physics.touched = null;
            Assert.Same(lung, e.checkListResult(hits));
            Assert.Equal(Question.ResultType.CORRECT, e.question_list[0].question_result);
            e.question_list[0].time_for_solution = 12;
            e.current_question = 1;
            // The same lung hit for trachea counts as INCORRECT and gives null. No hit at all
            // gives TIME_OUT, and a null array also gives null.
            Assert.Null(e.checkListResult(hits));
            Assert.Equal(Question.ResultType.INCORRECT, e.question_list[1].question_result);
            e.question_list[1].time_for_solution = 15;
            e.current_question = 2;
            Assert.Null(e.checkListResult(new RaycastHit[0]));
            Assert.Equal(Question.ResultType.TIME_OUT, e.question_list[2].question_result);
            Assert.Null(e.checkListResult(null));

            e.calculatePoints();
            // 22 is 10 plus the 12 set on the one correct question. The incorrect and timed-out
            // questions add no points. The total time is (20-12+1)+(20-15+1)+(20-0+1) = 9+6+21 =
            // 36.
            Assert.Equal(22, e.points);
            Assert.Equal(1, e.correct_answers);
            Assert.Equal(2, e.incorrect_answers);
            Assert.Equal((20 - 12 + 1) + (20 - 15 + 1) + (20 - 0 + 1), e.getTotalTime(20));

            // setDuration refuses one below TIME_MIN and five above TIME_MAX, and accepts 25.
            Assert.False(ExerciseManagerActivity.getInstance().setDuration(ExerciseManagerActivity.TIME_MIN - 1));
            Assert.False(ExerciseManagerActivity.getInstance().setDuration(ExerciseManagerActivity.TIME_MAX + 5));
            Assert.True(ExerciseManagerActivity.getInstance().setDuration(25));
        }
    }

    [Fact]
    public void SettingsStayWithinTheirBounds()
    {
        using (Session s = new Session())
        {
            s.Do("wait 5", "click ExercisesButton", "click FindButton", "click buttonTimer");
            // The "]" matches the bracketed header of a control. So at the minimum there is no
            // selectorDown, and after four ups to 00:30 there is no selectorUp.
            Assert.DoesNotContain("PopupTimer/ContentPopup/selector/selectorDown]", s.Screen);
            for (int i = 0; i < 4; i++) s.Do("click PopupTimer/ContentPopup/selector/selectorUp");
            Assert.Contains("PopupTimer/ContentPopup/selector/title: 00:30", s.Screen);
            Assert.DoesNotContain("selector/selectorUp]", s.Screen);
            s.Do("click closeButton", "click RespiratorySystem", "click buttonQuestion");
            // The count goes up to the system size minus one, and selectorUp then disappears.
            int max = MainActivity.getInstance().managerMBUs.getSystemSize(RESPIRATORY, false) - 1;
            for (int i = 0; i < max; i++) s.Do("click PopupNumberQuestions/ContentPopup/selector/selectorUp");
            Assert.Contains("PopupNumberQuestions/ContentPopup/selector/title: " + max.ToString("00"), s.Screen);
            Assert.DoesNotContain("PopupNumberQuestions/ContentPopup/selector/selectorUp]", s.Screen);
            // After switching to excretory and then digestive and clicking up once, the count
            // shown is max capped at 6, written with two digits.
            Assert.Contains("buttonQuestion/title: " + Math.Min(max, 6).ToString("00"), s.Do("click closeButton", "click ExcretorySystem", "click DigestiveSystem", "click buttonQuestion", "click PopupNumberQuestions/ContentPopup/selector/selectorUp", "click closeButton"));
        }
    }
}
