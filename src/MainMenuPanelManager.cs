/*
 * Presents a main menu with a title, three choice buttons and a credit footer, sized from the
 * screen resolution and faded through CanvasGroup alpha. NewMainMenu opens it only while Idle,
 * setting Working and an Undefined result and re-enabling the buttons. ManageAnswer maps the
 * pressed button to a continue, reset or close result and starts the fade-out. Update runs the
 * fades and restores Idle once the panel is hidden and moved out of view; from then on getResult
 * holds the choice.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuPanelManager : UnityEngine.MonoBehaviour, UIElement {

	private UIManager uiManager;
	private RectTransform rectTransformComponent;
	private VerticalLayoutGroup verticalLayoutGroupComponent;
	private CanvasGroup canvasGroupComponent;

	private GameObject titlePanel;
	private GameObject buttonsPanel;
	private GameObject footerPanel;

	private GameObject titlePanelText;

	private GameObject buttonsPanelButtonA;
	private GameObject buttonsPanelButtonB;
	private GameObject buttonsPanelButtonC;

	private GameObject footerPanelText;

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

		this.titlePanel = this.transform.Find("TitlePanel").gameObject;
		this.buttonsPanel = this.transform.Find("ButtonsPanel").gameObject;
		this.footerPanel = this.transform.Find("FooterPanel").gameObject;

		this.titlePanelText = this.titlePanel.transform.Find("TitlePanelText").gameObject;

		this.buttonsPanelButtonA = this.buttonsPanel.transform.Find("ButtonsPanelButtonA").gameObject;
		this.buttonsPanelButtonB = this.buttonsPanel.transform.Find("ButtonsPanelButtonB").gameObject;
		this.buttonsPanelButtonC = this.buttonsPanel.transform.Find("ButtonsPanelButtonC").gameObject;

		this.footerPanelText = this.footerPanel.transform.Find("FooterPanelText").gameObject;
		// The footer text is overwritten with a fixed credit string whenever the scene's text
		// differs from it.
		if (this.footerPanelText.GetComponent<Text>().text.Equals("Realizzato da Mario Esempio (www.studio.example)") == false) {
			this.footerPanelText.GetComponent<Text>().text = "Realizzato da Mario Esempio (www.studio.example)";
		}

		this.defaultButtonsColors = this.buttonsPanelButtonA.GetComponent<Button>().colors;
		this.defaultButtonsTextColor = this.buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().color;

		this.screenHeightRes = Math.Max(Screen.currentResolution.height, Screen.currentResolution.width);
		this.screenWidthRes = Math.Min(Screen.currentResolution.height, Screen.currentResolution.width);

		// This must precede ThrowMe, since it saves the on-screen offsets that CatchMe puts back
		// when the menu is shown.
		this.AdjustToScreenSize();

		this.canvasGroupComponent.alpha = 0f;
		this.ThrowMe();
	}

	private void Update () {
		if (this.flgShowMe == true) {
			// CatchMe runs every frame while the menu is shown, so the panel is back in place
			// before alpha starts rising.
			this.CatchMe();
			float alpha = this.ShowMe(Time.deltaTime);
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
		// The vertical margin uses 540 where the other panels use 100, giving a much shorter
		// panel. At 1280x720, offsetHeight is 270, offsetWidth is 25 and padding is 30, so over =
		// 270 + 270 + 60 = 600.
		float offsetHeight = (float) Math.Floor(540f * this.screenHeightRes / 1280f / 2f);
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

		float over = Math.Abs(this.rectTransformComponent.offsetMax.y) + this.rectTransformComponent.offsetMin.y + this.verticalLayoutGroupComponent.padding.vertical;
		// Two spacings are subtracted, one for each gap between the title, buttons and footer
		// panels.
		float spaces = this.verticalLayoutGroupComponent.spacing * 2;
		// Continuing the 1280x720 case, rest = 1280 - (600 + 60) = 620.
		float rest = this.screenHeightRes - (over + spaces);

		// The buttons panel takes floor(620 * 0.75) = 465. The title and footer each take
		// floor(155 / 2) = 77, so one unit of rest is lost to flooring.
		this.buttonsPanel.GetComponent<LayoutElement>().minHeight = (float) Math.Floor(rest * 75f / 100);
		this.titlePanel.GetComponent<LayoutElement>().minHeight = (float) Math.Floor((rest - this.buttonsPanel.GetComponent<LayoutElement>().minHeight) / 2);
		this.footerPanel.GetComponent<LayoutElement>().minHeight = (float) Math.Floor((rest - this.buttonsPanel.GetComponent<LayoutElement>().minHeight) / 2);

		// The button column uses the same spacing as the outer layout.
		this.buttonsPanel.GetComponent<VerticalLayoutGroup>().spacing = spacing;

		int fontSizeText = 28;
		int fontSizeButton = 28;

		this.titlePanelText.GetComponent<Text>().fontSize = fontSizeText;

		this.buttonsPanelButtonA.transform.Find("ButtonsPanelButtonAText").gameObject.GetComponent<Text>().fontSize = fontSizeButton;
		this.buttonsPanelButtonB.transform.Find("ButtonsPanelButtonBText").gameObject.GetComponent<Text>().fontSize = fontSizeButton;
		this.buttonsPanelButtonC.transform.Find("ButtonsPanelButtonCText").gameObject.GetComponent<Text>().fontSize = fontSizeButton;

		this.footerPanelText.GetComponent<Text>().fontSize = fontSizeText;

		this.dialogPanelOffsetMax = this.rectTransformComponent.offsetMax;
		this.dialogPanelOffsetMin = this.rectTransformComponent.offsetMin;
	}

	private float ShowMe(float deltaTime) {
		this.transitionTime += deltaTime;
		// Fading in waits 0.2 s from the request, then takes 0.25 s at a rate of 4 per second.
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
		// After a choice, the menu stays fully visible for 0.6 s and then fades over 0.25 s.
		// transitionTime resets when alpha reaches 0.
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
		this.buttonsPanelButtonC.GetComponent<Button>().interactable = true;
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
	public bool NewMainMenu() {
		if (this.status.getStatus() != UIElementStatusEnum.Idle) {
			return false;
		}

		this.status.setStatus(UIElementStatusEnum.Working);
		// Clearing to Undefined matters here, because ManageAnswer sets nothing for an index
		// outside 1 to 3.
		this.result.setResult(UIJobResultEnum.Undefined);

		this.ResetMe();

		this.flgShowMe = true;
		this.flgTransitionCompleted = false;

		return true;
	}

	public void ManageAnswer(int index) {
		this.uiManager.playAudioUIClick();
		// Indices outside 1 to 3 leave the result Undefined, but the buttons are still disabled
		// and the menu still hides.
		switch (index) {
			case 1: this.result.setResult(UIJobResultEnum.MMContinue); break;
			case 2: this.result.setResult(UIJobResultEnum.MMReset); break;
			case 3: this.result.setResult(UIJobResultEnum.MMClose); break;
		}
		// All three buttons stay locked until the next NewMainMenu, so no second choice can
		// overwrite the first while the menu fades.
		this.buttonsPanelButtonA.GetComponent<Button>().interactable = false;
		this.buttonsPanelButtonB.GetComponent<Button>().interactable = false;
		this.buttonsPanelButtonC.GetComponent<Button>().interactable = false;

		this.flgShowMe = false;
		this.flgTransitionCompleted = false;
	}

	/// <summary>
	/// The status stays Working from the request until the fade-out ends, so a caller waits for
	/// Idle here before reading getResult.
	/// </summary>
	public UIElementStatusEnum  getStatus() {
		return this.status.getStatus();
	}

	public UIJobResultEnum  getResult() {
		return this.result.getResult();
	}
}
