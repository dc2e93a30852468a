/*
 * Holds one quiz item parsed from a string array: the question text, four answer texts and the
 * index of the right answer.
 */
using System.Collections.Generic;
using UnityEngine;

public class QuizQuestion
{
    private int rightAnswerIndex;
    private string question = string.Empty;
    private string[] answers = new string[] {string.Empty, string.Empty, string.Empty, string.Empty };

    /// <summary>
    /// Expects at least six elements: the question, four answers, and the right-answer index as
    /// text. If that text does not parse, the failure is logged and the index stays 0, which
    /// matches none of the 1-based positions QuestionPanelManager assigns.
    /// </summary>
    public QuizQuestion(string[] quizQuestion)
    {
        question = quizQuestion[0];
        answers = new string[4];
        answers[0] = quizQuestion[1];
        answers[1] = quizQuestion[2];
        answers[2] = quizQuestion[3];
        answers[3] = quizQuestion[4];
        int quizQuestionRightAnswerIndex = 0;
        if (!int.TryParse(quizQuestion[5], out quizQuestionRightAnswerIndex)) {
            Debug.Log("[QuizQuestion --> QuizQuestion()]: error while parsing rightAnswerIndex: " + quizQuestion[5]);
        }
        rightAnswerIndex = quizQuestionRightAnswerIndex;
    }

    public string getQuestion() { return question; }
    /// <summary>
    /// getAnswers hands out the internal array itself, while getAnswersAsList returns a new list
    /// that callers can reorder freely.
    /// </summary>
    public string[] getAnswers() { return answers; }
    public List<string> getAnswersAsList() { return new List<string>(answers); }
    public int getRightAnswerIndex() { return rightAnswerIndex; }
}
