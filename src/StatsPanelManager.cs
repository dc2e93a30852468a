/*
 * Shows a panel that lists six places, each with a score of correct answers over total, and fades
 * it in and out. NewStats fills the texts from a quiz-status dictionary, marks the status Working
 * and sets flgShowMe. Update then puts the panel back on screen and fades it in. ManageAnswer
 * records OK, disables the button and starts the fade-out. Only when alpha reaches zero does
 * Update move the panel off-screen and return the status to Idle, so callers poll getStatus and
 * getResult to learn when the job ended and how.
 */
using System;
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

using UnityEngine.EventSystems;

public class StatsPanelManager : MonoBehaviour, UIElement {

	// Status
	private UIElementStatus status = new UIElementStatus(UIElementStatusEnum.Idle);
	/// <summary>
	/// Outcome of the current job: NewStats resets it to Undefined, ManageAnswer sets it to OK, and
	/// getResult reads it.
	/// </summary>
	private UIJobResult result = new UIJobResult(UIJobResultEnum.Undefined);

	// Components references
	private UIManager uiManager;
	private RectTransform rectTransformComponent;
	private VerticalLayoutGroup verticalLayoutGroupComponent;
	private CanvasGroup canvasGroupComponent;

	// Games objects references
	private GameObject titlePanel;
	private GameObject textPanel;
	private GameObject buttonsPanel;
	private GameObject titlePanelText;
	private GameObject textPanelPanelA;
	private GameObject textPanelPanelB;
	private GameObject textPanelPanelATextA;
	private GameObject textPanelPanelATextB;
	private GameObject textPanelPanelATextC;
	private GameObject textPanelPanelATextD;
	private GameObject textPanelPanelATextE;
	private GameObject textPanelPanelATextF;
	private GameObject textPanelPanelBTextA;
	private GameObject textPanelPanelBTextB;
	private GameObject textPanelPanelBTextC;
	private GameObject textPanelPanelBTextD;
	private GameObject textPanelPanelBTextE;
	private GameObject textPanelPanelBTextF;
	private GameObject buttonsPanelButtonA;

	// Ui references
	private Vector2 dialogPanelOffsetMax;
	/// <summary>
	/// dialogPanelOffsetMax and dialogPanelOffsetMin keep the on-screen offsets computed by
	/// AdjustToScreenSize, so CatchMe can restore them after ThrowMe has moved the panel away.
	/// </summary>
	private Vector2 dialogPanelOffsetMin;
	private ColorBlock defaultButtonsColors;
	private Color defaultButtonsTextColor;

	// Local variables
	private int screenHeightRes;
	private int screenWidthRes;
	/// <summary>
	/// Target visibility: NewStats sets it, ManageAnswer clears it, and Update fades toward it on
	/// every frame.
	/// </summary>
	private bool flgShowMe;
	/// <summary>
	/// Seconds accumulated in the current fade, used for the delay before alpha starts to change;
	/// reset to zero once alpha reaches its target.
	/// </summary>
	private float transitionTime;
	/// <summary>
	/// True once alpha has reached the target of the current direction; Update recomputes it on
	/// every frame.
	/// </summary>
	private bool flgTransitionCompleted = true;

	/*
		++
		++ STARTING
		++
	*/
	private void Start() {
		// Needs a GameObject named Canvas that carries UIManager; here it only supplies the click
		// sound in ManageAnswer.
		uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();

		rectTransformComponent = GetComponent<RectTransform>();
		verticalLayoutGroupComponent = GetComponent<VerticalLayoutGroup>();
		canvasGroupComponent = GetComponent<CanvasGroup>();

		// Children are looked up by exact name, so a renamed child makes Find return null and the
		// following .gameObject throw.
		titlePanel = transform.Find("TitlePanel").gameObject;

		textPanel = transform.Find("TextPanel").gameObject;
		textPanelPanelA = textPanel.transform.Find("TextPanelPanelA").gameObject;
		textPanelPanelB = textPanel.transform.Find("TextPanelPanelB").gameObject;
		textPanelPanelATextA = textPanelPanelA.transform.Find("TextPanelPanelATextA").gameObject;
		textPanelPanelATextB = textPanelPanelA.transform.Find("TextPanelPanelATextB").gameObject;
		textPanelPanelATextC = textPanelPanelA.transform.Find("TextPanelPanelATextC").gameObject;
		textPanelPanelATextD = textPanelPanelA.transform.Find("TextPanelPanelATextD").gameObject;
		textPanelPanelATextE = textPanelPanelA.transform.Find("TextPanelPanelATextE").gameObject;
		textPanelPanelATextF = textPanelPanelA.transform.Find("TextPanelPanelATextF").gameObject;
		textPanelPanelBTextA = textPanelPanelB.transform.Find("TextPanelPanelBTextA").gameObject;
		textPanelPanelBTextB = textPanelPanelB.transform.Find("TextPanelPanelBTextB").gameObject;
		textPanelPanelBTextC = textPanelPanelB.transform.Find("TextPanelPanelBTextC").gameObject;
		textPanelPanelBTextD = textPanelPanelB.transform.Find("TextPanelPanelBTextD").gameObject;
		textPanelPanelBTextE = textPanelPanelB.transform.Find("TextPanelPanelBTextE").gameObject;
		textPanelPanelBTextF = textPanelPanelB.transform.Find("TextPanelPanelBTextF").gameObject;

		buttonsPanel = transform.Find("ButtonsPanel").gameObject;
		buttonsPanelButtonA = buttonsPanel.transform.Find("ButtonsPanelButtonA").gameObject;

		titlePanelText = titlePanel.transform.Find("TitlePanelText").gameObject;

		defaultButtonsColors = buttonsPanelButtonA.GetComponent<Button>().colors;
		defaultButtonsTextColor = buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().color;

		// The longer side is taken as height and the shorter as width, so the layout is always
		// computed for a portrait screen whatever the current orientation.
		screenHeightRes = Math.Max(Screen.currentResolution.height, Screen.currentResolution.width);
		screenWidthRes = Math.Min(Screen.currentResolution.height, Screen.currentResolution.width);

		// Runs before ThrowMe, so the offsets it saves are the real on-screen ones and not the
		// off-screen ones.
		AdjustToScreenSize();

		// Starts fully transparent; the hide branch of Update then keeps it off-screen and Idle
		// until NewStats is called.
		canvasGroupComponent.alpha = 0.0f;

		ThrowMe();

	}

	/*
		++
		++ UPDATING AT EVERY FRAME
		++
	*/
	private void Update() {
		if(flgShowMe) {
			CatchMe();
			float alpha = ShowMe(Time.deltaTime);
			// The exact comparison works because ShowMe clamps alpha to exactly 1.
			flgTransitionCompleted = (alpha == 1.0f) ? true : false;
		} else {
			float alpha = HideMe(Time.deltaTime);
			flgTransitionCompleted = (alpha == 0.0f) ? true : false;
			// The panel leaves the screen and goes Idle only after the fade-out ends, so a caller
			// polling getStatus sees Working for the whole hide transition; while hidden, this
			// branch repeats every frame.
			if(flgTransitionCompleted) {
				ThrowMe();
				status.setStatus(UIElementStatusEnum.Idle);
			}
		}
	}

	/*
		++
		++ Adjust to screen size
		++
	*/
	private void AdjustToScreenSize() {

		// Margins scale from a 1280 x 720 reference. At 1280 x 720, dialogPanelOffset = floor(100
		// * 1280 / 1280 / 2) = 50 and dialogPanelOffsetX = floor(50 * 720 / 720 / 2) = 25, giving
		// offsetMax (-25, -50) and offsetMin (25, 50).
		float dialogPanelOffset = (float)Math.Floor(100f * screenHeightRes / 1280f / 2f);
		float dialogPanelOffsetX = (float)Math.Floor(50f * screenWidthRes / 720f / 2f);
		rectTransformComponent.offsetMax = new Vector2(-dialogPanelOffsetX, -dialogPanelOffset);
		rectTransformComponent.offsetMin = new Vector2(dialogPanelOffsetX, dialogPanelOffset);

		// Padding and spacing share one value scaled by height: 30 at a height of 1280.
		float dialogPanelPadding = (float)Math.Floor(30f * screenHeightRes / 1280f);
		verticalLayoutGroupComponent.padding.top = (int)dialogPanelPadding;
		verticalLayoutGroupComponent.padding.bottom = (int)dialogPanelPadding;
		verticalLayoutGroupComponent.padding.left = (int)dialogPanelPadding;
		verticalLayoutGroupComponent.padding.right = (int)dialogPanelPadding;

		float dialogPanelSpacing = dialogPanelPadding;
		verticalLayoutGroupComponent.spacing = dialogPanelSpacing;

		// Height taken by the outer margins plus the vertical padding: (50 + 50) + 60 = 160 in the
		// 1280 x 720 example.
		float dialogPanelVerticalSpace = ((Math.Abs(rectTransformComponent.offsetMax.y) + rectTransformComponent.offsetMin.y) + verticalLayoutGroupComponent.padding.vertical);
		// Two spacing gaps are reserved, 60 in the example.
		float dialogPanelSpaces = (verticalLayoutGroupComponent.spacing * 2f);
		// Height left for the title, text and buttons panels: 1280 - (160 + 60) = 1060 in the
		// example.
		float dialogPanelSpace = screenHeightRes - (dialogPanelVerticalSpace + dialogPanelSpaces);

		// Width follows the same scheme: (25 + 25) + 60 = 110 is taken, leaving
		// dialogPanelHorizontalSpace2 = 720 - 110 = 610 in the example.
		float dialogPanelHorizontalSpace = ((Math.Abs(rectTransformComponent.offsetMax.x) + rectTransformComponent.offsetMin.x) + verticalLayoutGroupComponent.padding.horizontal);
		float dialogPanelHorizontalSpace2 = screenWidthRes - dialogPanelHorizontalSpace;

		// The text panel gets 75 percent of the free height and the title and buttons panels split
		// the rest: 795 in the example, then floor(265 / 2) = 132 each.
		textPanel.GetComponent<LayoutElement>().minHeight = (float)Math.Floor(dialogPanelSpace * 75f / 100f);
		titlePanel.GetComponent<LayoutElement>().minHeight = (float)Math.Floor((dialogPanelSpace - textPanel.GetComponent<LayoutElement>().minHeight) / 2f);
		buttonsPanel.GetComponent<LayoutElement>().minHeight = (float)Math.Floor((dialogPanelSpace - textPanel.GetComponent<LayoutElement>().minHeight) / 2f);

		buttonsPanel.GetComponent<HorizontalLayoutGroup>().spacing = dialogPanelSpacing;
		textPanel.GetComponent<HorizontalLayoutGroup>().spacing = 0f;

		// Column A, holding the place names, gets 80 percent of the inner width and column B,
		// holding the scores, gets the remainder: 488 and 122 in the example.
		textPanelPanelA.GetComponent<LayoutElement>().minWidth = (float)Math.Floor(dialogPanelHorizontalSpace2 * 80f / 100f);
		textPanelPanelB.GetComponent<LayoutElement>().minWidth = (float)Math.Floor(dialogPanelHorizontalSpace2 - textPanelPanelA.GetComponent<LayoutElement>().minWidth);

		// Font sizes are fixed and do not scale with resolution, unlike every size above.
		int textFontSizeA = 28;
		int textFontSizeB = 28;

		textPanelPanelATextA.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelATextB.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelATextC.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelATextD.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelATextE.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelATextF.GetComponent<Text>().fontSize = textFontSizeA;

		textPanelPanelBTextA.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelBTextB.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelBTextC.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelBTextD.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelBTextE.GetComponent<Text>().fontSize = textFontSizeA;
		textPanelPanelBTextF.GetComponent<Text>().fontSize = textFontSizeA;

		titlePanelText.GetComponent<Text>().fontSize = textFontSizeA;
		buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().fontSize = textFontSizeB;

		// Saved after the layout is set, so CatchMe restores exactly these offsets.
		dialogPanelOffsetMax = rectTransformComponent.offsetMax;
		dialogPanelOffsetMin = rectTransformComponent.offsetMin;
	}

	/*
		++
		++ SHOW ME
		++
	*/
	private float ShowMe(float deltaTime) {
		// Alpha does not move until more than 0.2 s have accumulated.
		transitionTime += deltaTime;
		// After the delay, alpha rises by 4 per second and is clamped to 1, so a full fade-in
		// takes about 0.25 s. At 60 fps that is about 0.067 per frame, roughly 15 frames.
		if(canvasGroupComponent.alpha < 1.0f && transitionTime > 0.2f) { canvasGroupComponent.alpha = (canvasGroupComponent.alpha + deltaTime * 4f) > 1.0f ? 1.0f : (canvasGroupComponent.alpha + deltaTime * 4f); }
		// Resetting here makes the next fade start its delay from zero; HideMe does the same while
		// hidden, so NewStats always begins with a fresh 0.2 s delay.
		if(canvasGroupComponent.alpha == 1.0f) { transitionTime = 0f; }
		return canvasGroupComponent.alpha;
	}

	/*
		++
		++ HIDE ME
		++
	*/
	private float HideMe(float deltaTime) {
		transitionTime += deltaTime;
		// Same scheme as ShowMe, but alpha waits 0.6 s before dropping by 4 per second. It is
		// clamped to exactly 0 so that the equality test in Update can succeed.
		if(canvasGroupComponent.alpha > 0.0f && transitionTime > 0.6f) { canvasGroupComponent.alpha = (canvasGroupComponent.alpha - deltaTime * 4f) < 0.0f ? 0.0f : (canvasGroupComponent.alpha - deltaTime * 4f); }
		if(canvasGroupComponent.alpha == 0.0f) { transitionTime = 0f; }
		return canvasGroupComponent.alpha;
	}

	/*
		++
		++ RESET ME
		++
	*/
	private void ResetMe() {
		// Re-enables the button that ManageAnswer disabled, so each new stats job can be confirmed
		// again.
		buttonsPanelButtonA.GetComponent<Button>().interactable = true;
	}

	/*
		++
		++ THROW ME
		++
	*/
	private void ThrowMe() {
		// Large offsets on both corners move the rect far outside the canvas, out of view and out
		// of pointer reach, without deactivating the GameObject.
		rectTransformComponent.offsetMax = new Vector2(9999f, 9999f);
		rectTransformComponent.offsetMin = new Vector2(9999f, 9999f);
	}

	/*
		++
		++ CATCH ME
		++
	*/
	private void CatchMe() {
		// Called every frame while flgShowMe is set, so the panel holds its layout position during
		// the fade-in and while shown.
		rectTransformComponent.offsetMax = dialogPanelOffsetMax;
		rectTransformComponent.offsetMin = dialogPanelOffsetMin;
	}

	/*
		++
		++ PREPARE ME FOR THE NEW STATS
		++
	*/
	public bool NewStats(Dictionary<string, List<UIJobResultEnum>> quizStatus) {
		// Refuses a new job while one is running or still fading out; the caller gets false and
		// nothing changes.
		if(status.getStatus() != UIElementStatusEnum.Idle) { return false; }
		status.setStatus(UIElementStatusEnum.Working);
		result.setResult(UIJobResultEnum.Undefined);

		String placeName;

		ResetMe();

		// Column A labels come from the place-name table keyed by fixed scene names; for a missing
		// key, TryGetValue leaves placeName null.
		Constants.DECODE_SCENE_NAME_PLACE_NAME.TryGetValue("Castello Buonconsiglio", out placeName);
		textPanelPanelATextA.GetComponent<Text>().text = placeName;
		Constants.DECODE_SCENE_NAME_PLACE_NAME.TryGetValue("Cattedrale San Vigilio", out placeName);
		textPanelPanelATextB.GetComponent<Text>().text = placeName;
		Constants.DECODE_SCENE_NAME_PLACE_NAME.TryGetValue("Chiesa San Pietro e Paolo", out placeName);
		textPanelPanelATextC.GetComponent<Text>().text = placeName;
		Constants.DECODE_SCENE_NAME_PLACE_NAME.TryGetValue("Palazzo Pretorio", out placeName);
		textPanelPanelATextD.GetComponent<Text>().text = placeName;
		Constants.DECODE_SCENE_NAME_PLACE_NAME.TryGetValue("Palazzo Thun", out placeName);
		textPanelPanelATextE.GetComponent<Text>().text = placeName;
		Constants.DECODE_SCENE_NAME_PLACE_NAME.TryGetValue("Palazzo Vescovo", out placeName);
		textPanelPanelATextF.GetComponent<Text>().text = placeName;

		List<UIJobResultEnum> quizStatusList;

		// Column B shows each scene's score; with no entry in the dictionary, quizStatusList is
		// null and the score shows 0 / 0.
		quizStatus.TryGetValue("Castello Buonconsiglio", out quizStatusList);
		textPanelPanelBTextA.GetComponent<Text>().text = getSceneQuizStatusStats(quizStatusList);
		quizStatus.TryGetValue("Cattedrale San Vigilio", out quizStatusList);
		textPanelPanelBTextB.GetComponent<Text>().text = getSceneQuizStatusStats(quizStatusList);
		quizStatus.TryGetValue("Chiesa San Pietro e Paolo", out quizStatusList);
		textPanelPanelBTextC.GetComponent<Text>().text = getSceneQuizStatusStats(quizStatusList);
		quizStatus.TryGetValue("Palazzo Pretorio", out quizStatusList);
		textPanelPanelBTextD.GetComponent<Text>().text = getSceneQuizStatusStats(quizStatusList);
		quizStatus.TryGetValue("Palazzo Thun", out quizStatusList);
		textPanelPanelBTextE.GetComponent<Text>().text = getSceneQuizStatusStats(quizStatusList);
		quizStatus.TryGetValue("Palazzo Vescovo", out quizStatusList);
		textPanelPanelBTextF.GetComponent<Text>().text = getSceneQuizStatusStats(quizStatusList);

		// The fade-in starts on the next Update; the status stays Working until ManageAnswer is
		// called and the fade-out completes.
		flgShowMe = true;
		flgTransitionCompleted = false;

		return true;
	}

	/*
		++
		++ MANAGE OK ANSWER
		++
	*/
	public void ManageAnswer() {

		// Play sound
		uiManager.playAudioUIClick();

		// The result is set before the fade-out, but the status stays Working until Update
		// finishes hiding, so callers should wait for Idle.
		result.setResult(UIJobResultEnum.OK);

		// Blocks further clicks during the fade-out; ResetMe re-enables the button for the next
		// job.
		buttonsPanelButtonA.GetComponent<Button>().interactable = false;

		flgShowMe = false;
		flgTransitionCompleted = false;
	}

	/// <summary>
	/// Counts the OK entries against the list length. For example, [OK, Undefined, OK] gives "2 /
	/// 3"; an empty list gives "0 / 0", and so does null.
	/// </summary>
	private string getSceneQuizStatusStats(List<UIJobResultEnum> resultList) {
		string sceneQuizStatusStats;
		if(resultList == null) {
			sceneQuizStatusStats = "0 / 0";
		} else {
			int sceneQuizSuccessfulAnswers = 0;
			foreach(UIJobResultEnum sceneQuestionResult in resultList) {
				if(sceneQuestionResult == UIJobResultEnum.OK) { sceneQuizSuccessfulAnswers += 1; }
			}
			sceneQuizStatusStats = sceneQuizSuccessfulAnswers + " / " + resultList.Count;
		}
		return sceneQuizStatusStats;
	}

	/*
		++
		++ GET STATUS
		++
	*/
	public UIElementStatusEnum getStatus() {
		return status.getStatus();
	}

	/*
		++
		++ GET RESULT
		++
	*/
	public UIJobResultEnum getResult() {
		return result.getResult();
	}
}
