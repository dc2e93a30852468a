/*
 * Runs modal UI sequences through UIManager as chains of callbacks and reports one
 * UIInterfaceResult to the caller. Each public entry saves the screen orientation, forces
 * portrait, stores its inputs and callback in static fields, and asks UIManager to open. Each
 * continuation either starts the next UIManager step or, if that step is refused, clears the
 * result and closes. Close hands OnceClosed to UIManager, which restores the orientation and
 * passes on the stored result. All sequences share these fields, so only one should run at a time.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public static class UIInterface {

	// Local variables
	private static List<string> textDialogList;
	private static List<string> textInfoList;
	private static List<QuizQuestion> quizQuestionList;
	private static List<Dictionary<string, List<UIJobResultEnum>>> quizStatusList;
	/// <summary>
	/// Shared by every sequence; OnceClosed passes result to callback at the very end.
	/// </summary>
	private static Action<UIInterfaceResult> callback;
	private static UIInterfaceResult result;
    private static UIManager uiManager;
	/// <summary>
	/// Saved on entry and put back by OnceClosed.
	/// </summary>
	private static ScreenOrientation orientation;

	/*
		++
		++ QUIZ
		++
	*/
	public static void Quiz(string textDialog, List<QuizQuestion> qqList, string textInfo, Action<UIInterfaceResult> cb) {

        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
		orientation = Screen.orientation;
		Screen.orientation = ScreenOrientation.Portrait;

		// Single strings are wrapped in lists because the UIManager steps take lists.
		textDialogList = new List<String>();
		textDialogList.Add(textDialog);

		textInfoList = new List<String>();
		textInfoList.Add(textInfo);

		// Copied, so later changes to the caller's list do not alter the queued questions.
		quizQuestionList = new List<QuizQuestion>(qqList);
		callback = cb;

		result = null;

		// If Open is refused, the sequence closes at once with a null result.
		if(!uiManager.Open(QuizOnceOpened)) {
			result = null;
			Close();
		}
	}

	private static void QuizOnceOpened(List<UIJobResultEnum> resultLists) {
		if(!uiManager.Dialog(QuizOnceDialoged, textDialogList)) {
			result = null;
			Close();
		}
	}

	private static void QuizOnceDialoged(List<UIJobResultEnum> resultLists) {
		// Only the first dialog answer decides; anything but OK ends the sequence with a Dialog
		// result holding the dialog answers.
		if(resultLists[0] == UIJobResultEnum.OK) {
			if(!uiManager.Quiz(QuizOnceQuizzed, quizQuestionList)) {
				result = null;
				Close();
			}
		} else {
			result = new UIInterfaceResult(UIInterfaceResultTypeEnum.Dialog, resultLists);
			Close();
		}
	}

	private static void QuizOnceQuizzed(List<UIJobResultEnum> resultLists) {
		// Stored before the info step, so the quiz answers reach the callback rather than the info
		// step's answers.
		result = new UIInterfaceResult(UIInterfaceResultTypeEnum.Quiz, resultLists);
		if(!uiManager.Info(QuizOnceInfo, textInfoList)) {
			result = null;
			Close();
		}
	}

	private static void QuizOnceInfo(List<UIJobResultEnum> resultLists) {
		// Closes like the other sequences, so the quiz result is handed on once the orientation is
		// restored.
		Close();
	}

	/*
		++
		++ INFO
		++
	*/
	public static void Info(string textInfo, Action<UIInterfaceResult> cb) {

        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
		orientation = Screen.orientation;
		Screen.orientation = ScreenOrientation.Portrait;

		textInfoList = new List<String>();
		textInfoList.Add(textInfo);

		callback = cb;

		result = null;

		if(!uiManager.Open(InfoOnceOpened)) {
			result = null;
			Close();
		}
	}

	private static void InfoOnceOpened(List<UIJobResultEnum> resultLists) {
		if(!uiManager.Info(InfoOnceInfo, textInfoList)) {
			result = null;
			Close();
		}
	}

	private static void InfoOnceInfo(List<UIJobResultEnum> resultLists) {
		result = new UIInterfaceResult(UIInterfaceResultTypeEnum.Info, resultLists);
		Close();
	}

	/*
		++
		++ STATS
		++
	*/
	public static void Stats(Dictionary<string, List<UIJobResultEnum>> quizStatus, Action<UIInterfaceResult> cb) {

        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
		orientation = Screen.orientation;
		Screen.orientation = ScreenOrientation.Portrait;

		quizStatusList = new List<Dictionary<string, List<UIJobResultEnum>>>();
		quizStatusList.Add(quizStatus);

		callback = cb;

		result = null;

		if(!uiManager.Open(StatsOnceOpened)) {
			result = null;
			Close();
		}
	}

	private static void StatsOnceOpened(List<UIJobResultEnum> resultLists) {
		if(!uiManager.Stats(StatsOnceStats, quizStatusList)) {
			result = null;
			Close();
		}
	}

	private static void StatsOnceStats(List<UIJobResultEnum> resultLists) {
		result = new UIInterfaceResult(UIInterfaceResultTypeEnum.Stats, resultLists);
		Close();
	}

	/*
		++
		++ MAIN MENU
		++
	*/
	public static void MainMenu(Action<UIInterfaceResult> cb) {

        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
		orientation = Screen.orientation;
		Screen.orientation = ScreenOrientation.Portrait;

		callback = cb;

		result = null;

		if(!uiManager.Open(MainMenuOnceOpened)) {
			result = null;
			Close();
		}
	}

	private static void MainMenuOnceOpened(List<UIJobResultEnum> resultLists) {
		if(!uiManager.MainMenu(MainMenuOnceMainMenu)) {
			result = null;
			Close();
		}
	}

	private static void MainMenuOnceMainMenu(List<UIJobResultEnum> resultLists) {
		result = new UIInterfaceResult(UIInterfaceResultTypeEnum.MainMenu, resultLists);
		Close();
	}

	/*
		++
		++ CLOSE
		++
	*/
	private static void Close() {
		// If UIManager refuses to close, the callback gets null at once and OnceClosed never runs.
		if(!uiManager.Close(OnceClosed)) { callback(null); }
	}

	private static void OnceClosed(List<UIJobResultEnum> resultLists) {
		Screen.orientation = orientation;
        callback(result);
	}
}

/// <summary>
/// Type of the sequence that finished, plus the job results of its last step.
/// </summary>
public class UIInterfaceResult {

	// Local variables
	private UIInterfaceResultTypeEnum resultType;
	private List<UIJobResultEnum> resultList;

	/*
		++
		++ CONSTRUCTOR
		++
	*/
	public UIInterfaceResult(UIInterfaceResultTypeEnum initResultType, List<UIJobResultEnum> initResultList) {
		this.resultType = initResultType;
		// Copied on the way in, and getResultList copies on the way out, so holders of either list
		// cannot change the stored one.
		this.resultList = new List<UIJobResultEnum>(initResultList);
	}

	/*
		++
		++ GETTER AND SETTER
		++
	*/
	public UIInterfaceResultTypeEnum getResultType() {
		return this.resultType;
	}

	public void setResultType(UIInterfaceResultTypeEnum newResultType) {
		this.resultType = newResultType;
	}

	public List<UIJobResultEnum> getResultList() {
		return new List<UIJobResultEnum>(this.resultList);
	}

	public void setResultList(List<UIJobResultEnum> newResultList) {
		this.resultList = new List<UIJobResultEnum>(newResultList);
	}
}
