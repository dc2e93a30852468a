/*
 * Shows a dialog with a text and two buttons, sized from the screen resolution and faded in and
 * out through CanvasGroup alpha. NewDialog starts a job only while the status is Idle; it sets the
 * status to Working and clears the result. ManageAnswer, given the pressed button's index, records
 * OK or KO and starts the fade-out. The status returns to Idle only when the fade-out ends and the
 * panel is moved out of view, so a caller polls getStatus for Idle before reading getResult.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class DialogPanelManager : UnityEngine.MonoBehaviour, UIElement {

	private UIManager uiManager;
	private RectTransform rectTransformComponent;
	private VerticalLayoutGroup verticalLayoutGroupComponent;
	private CanvasGroup canvasGroupComponent;

	private GameObject textPanel;
	private GameObject buttonsPanel;

	private GameObject textPanelText;

	private GameObject buttonsPanelButtonA;
	private GameObject buttonsPanelButtonB;

	private Vector2 dialogPanelOffsetMax;
	private Vector2 dialogPanelOffsetMin;

	private ColorBlock defaultButtonsColors;
	private Color defaultButtonsTextColor;

	private int screenHeightRes;
	private int screenWidthRes;

	private bool flgShowMe = false;
	private float transitionTime = 0f;

	private UIElementStatus status = new UIElementStatus(UIElementStatusEnum.Idle);
	private UIJobResult result = new UIJobResult(UIJobResultEnum.Undefined);

	private bool flgTransitionCompleted = true;

	private void Start () {
		this.uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
		this.rectTransformComponent = this.GetComponent<RectTransform>();
		this.verticalLayoutGroupComponent = this.GetComponent<VerticalLayoutGroup>();
		this.canvasGroupComponent = this.GetComponent<CanvasGroup>();

		this.textPanel = this.transform.Find("TextPanel").gameObject;
		this.buttonsPanel = this.transform.Find("ButtonsPanel").gameObject;

		this.textPanelText = this.textPanel.transform.Find("TextPanelText").gameObject;

		this.buttonsPanelButtonA = this.buttonsPanel.transform.Find("ButtonsPanelButtonA").gameObject;
		this.buttonsPanelButtonB = this.buttonsPanel.transform.Find("ButtonsPanelButtonB").gameObject;

		this.defaultButtonsColors = this.buttonsPanelButtonA.GetComponent<Button>().colors;
		this.defaultButtonsTextColor = this.buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().color;

		// The larger screen dimension is used as the height and the smaller as the width, so the
		// layout is computed for portrait orientation whatever the reported resolution is.
		this.screenHeightRes = Math.Max(Screen.currentResolution.height, Screen.currentResolution.width);
		this.screenWidthRes = Math.Min(Screen.currentResolution.height, Screen.currentResolution.width);

		// This must run before ThrowMe, because it stores the computed on-screen offsets that
		// CatchMe later restores; ThrowMe then replaces the live offsets.
		this.AdjustToScreenSize();

		this.canvasGroupComponent.alpha = 0f;
		this.ThrowMe();
	}

	private void Update () {
		if (this.flgShowMe == true) {
			this.CatchMe();
			float alpha = this.ShowMe(Time.deltaTime);
			// Reaching full alpha does not return the status to Idle. The job stays Working until
			// ManageAnswer triggers the fade-out.
			this.flgTransitionCompleted = (alpha == 1f ? true : false);
		}
		else {
			float alpha = this.HideMe(Time.deltaTime);
			this.flgTransitionCompleted = (alpha == 0f ? true : false);
			if (this.flgTransitionCompleted == true) {
				this.ThrowMe();
				this.status.setStatus(UIElementStatusEnum.Idle);
			}
		}
	}

	//
	// Methods
	//
	private void AdjustToScreenSize() {
		// Margins, padding and panel heights scale from a 1280x720 reference. At 1280x720,
		// offsetHeight is 50, offsetWidth is 25, and padding and spacing are 30. Then over = 50 +
		// 50 + 60 = 160 and rest = 1280 - (160 + 30) = 1090, so the text panel gets floor(953.75)
		// = 953 and the buttons panel the remaining 137.
		float offsetHeight = (float) Math.Floor(100f * this.screenHeightRes / 1280f / 2f);
		float offsetWidth = (float) Math.Floor(50f * this.screenWidthRes / 720f / 2f);
		this.rectTransformComponent.offsetMax = new Vector2(-offsetWidth, -offsetHeight);
		this.rectTransformComponent.offsetMin = new Vector2(offsetWidth, offsetHeight);

		float padding = (float) Math.Floor(30f * this.screenHeightRes / 1280f);
		this.verticalLayoutGroupComponent.padding.top = (int) padding;
		this.verticalLayoutGroupComponent.padding.bottom = (int) padding;
		this.verticalLayoutGroupComponent.padding.left = (int) padding;
		this.verticalLayoutGroupComponent.padding.right = (int) padding;

		float spacing = padding;
		this.verticalLayoutGroupComponent.spacing = spacing;

		// over adds the top and bottom margins and the vertical padding. A single spacing is
		// subtracted, matching the one gap between the text and buttons panels.
		float over = Math.Abs(this.rectTransformComponent.offsetMax.y) + this.rectTransformComponent.offsetMin.y + this.verticalLayoutGroupComponent.padding.vertical;
		float spaces = this.verticalLayoutGroupComponent.spacing;
		float rest = this.screenHeightRes - (over + spaces);

		this.textPanel.GetComponent<LayoutElement>().minHeight = (float) Math.Floor(rest * 87.5f / 100);
		this.buttonsPanel.GetComponent<LayoutElement>().minHeight = (float) Math.Floor(rest - this.textPanel.GetComponent<LayoutElement>().minHeight);

		this.buttonsPanel.GetComponent<HorizontalLayoutGroup>().spacing = spacing;

		int fontSizeText = 28;
		int fontSizeButton = 28;

		this.textPanelText.GetComponent<Text>().fontSize = fontSizeText;

		this.buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().fontSize = fontSizeButton;
		this.buttonsPanelButtonB.transform.Find("ButtonsPanelButtonBText").gameObject.GetComponent<Text>().fontSize = fontSizeButton;

		// These are saved after the offsets above are set, so CatchMe restores the computed layout
		// rather than the scene's.
		this.dialogPanelOffsetMax = this.rectTransformComponent.offsetMax;
		this.dialogPanelOffsetMin = this.rectTransformComponent.offsetMin;
	}

	private float ShowMe(float deltaTime) {
		this.transitionTime += deltaTime;
		// transitionTime counts from the request, so the fade-in starts 0.2 s later and then takes
		// 0.25 s at a rate of 4 per second. The timer is reset once alpha hits the target, which
		// also happens every frame while the panel rests fully shown or fully hidden.
		if (this.canvasGroupComponent.alpha < 1f && this.transitionTime > 0.2f) {
			float r = this.canvasGroupComponent.alpha + deltaTime * 4;
			this.canvasGroupComponent.alpha = (r > 1) ? 1 : r;
		}
		if (this.canvasGroupComponent.alpha == 1f) {
			this.transitionTime = 0f;
		}
		return this.canvasGroupComponent.alpha;
	}

	private float HideMe(float deltaTime) {
		this.transitionTime += deltaTime;
		// The fade-out waits 0.6 s before starting and then lasts 0.25 s.
		if (this.canvasGroupComponent.alpha > 0f && this.transitionTime > 0.6f) {
			float r = this.canvasGroupComponent.alpha - deltaTime * 4;
			this.canvasGroupComponent.alpha = (r < 0) ? 0 : r;
		}
		if (this.canvasGroupComponent.alpha == 0f) {
			this.transitionTime = 0f;
		}
		return this.canvasGroupComponent.alpha;
	}

	private void ResetMe() {
		this.buttonsPanelButtonA.GetComponent<Button>().interactable = true;
		this.buttonsPanelButtonB.GetComponent<Button>().interactable = true;
	}

	private void ThrowMe() {
		this.rectTransformComponent.offsetMax = new Vector2(9999, 9999);
		this.rectTransformComponent.offsetMin = new Vector2(9999, 9999);
	}

	private void CatchMe() {
		this.rectTransformComponent.offsetMax = this.dialogPanelOffsetMax;
		this.rectTransformComponent.offsetMin = this.dialogPanelOffsetMin;
	}

	//
	// UIElement methods
	//
	public bool NewDialog(string text) {
		if (this.status.getStatus() != UIElementStatusEnum.Idle) {
			return false;
		}

		this.status.setStatus(UIElementStatusEnum.Working);
		this.result.setResult(UIJobResultEnum.Undefined);

		// Buttons disabled by the previous answer are enabled again before the panel is shown.
		this.ResetMe();

		this.textPanelText.GetComponent<Text>().text = text;

		this.flgShowMe = true;
		this.flgTransitionCompleted = false;

		return true;
	}

	public void ManageAnswer(int index) {
		this.uiManager.playAudioUIClick();
		// Index 2 yields OK; any other index yields KO.
		if (index == 2) {
			this.result.setResult(UIJobResultEnum.OK);
		}
		else {
			this.result.setResult(UIJobResultEnum.KO);
		}
		// Disabling both buttons keeps them from being pressed again during the fade-out, while
		// the panel is still visible.
		this.buttonsPanelButtonA.GetComponent<Button>().interactable = false;
		this.buttonsPanelButtonB.GetComponent<Button>().interactable = false;

		this.flgShowMe = false;
		this.flgTransitionCompleted = false;
	}

	public UIElementStatusEnum getStatus() {
		return this.status.getStatus();
	}

	public UIJobResultEnum getResult() {
		return this.result.getResult();
	}
}
