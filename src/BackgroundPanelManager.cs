/*
 * Fades a full-screen background in and out through its CanvasGroup alpha and moves it out of view
 * while hidden. ShowBackground or HideBackground starts a change only while the status is Idle,
 * and sets it to Working. Update then advances the fade every frame and sets Idle again once alpha
 * reaches 1 or 0.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class BackgroundPanelManager : UnityEngine.MonoBehaviour, UIElement {

	private RectTransform rectTransformComponent;
	private CanvasGroup canvasGroupComponent;

	private Vector2 backgroundPanelOffsetMax;
	private Vector2 backgroundPanelOffsetMin;

	private int screenHeightRes;
	private int screenWidthRes;

	private bool flgShowMe = false;

	private UIElementStatus status = new UIElementStatus(UIElementStatusEnum.Idle);
	private UIJobResult result = new UIJobResult(UIJobResultEnum.Undefined);

	private bool flgTransitionCompleted = true;

	private void Start () {
		this.rectTransformComponent = this.GetComponent<RectTransform>();
		this.canvasGroupComponent = this.GetComponent<CanvasGroup>();

		// The offsets authored in the scene are saved before ThrowMe overwrites them, since
		// CatchMe restores the panel from these copies.
		this.backgroundPanelOffsetMax = this.rectTransformComponent.offsetMax;
		this.backgroundPanelOffsetMin = this.rectTransformComponent.offsetMin;

		this.screenHeightRes = Math.Max(Screen.currentResolution.height, Screen.currentResolution.width);
		this.screenWidthRes = Math.Min(Screen.currentResolution.height, Screen.currentResolution.width);

		this.canvasGroupComponent.alpha = 0f;
		this.ThrowMe();

	}

	private void Update () {
		if (this.flgShowMe == true) {
			this.CatchMe();
			float alpha = this.ShowMe(Time.deltaTime);
			// The exact comparison works because ShowMe clamps alpha to exactly 1. At a rate of 6
			// per second a fade from 0 takes about 1/6 s, roughly 10 frames at 60 fps.
			this.flgTransitionCompleted = (alpha == 1f ? true : false);
			if (this.flgTransitionCompleted == true) {
				this.status.setStatus(UIElementStatusEnum.Idle);
			}
		}
		else {
			float alpha = this.HideMe(Time.deltaTime);
			this.flgTransitionCompleted = (alpha == 0f ? true : false);
			if (this.flgTransitionCompleted == true) {
				// The panel is moved away only after alpha reaches 0, so it stays visible for the
				// whole fade-out.
				this.ThrowMe();
				this.status.setStatus(UIElementStatusEnum.Idle);
			}
		}
	}

	//
	// Methods
	//
	private float ShowMe(float deltaTime) {
		if (this.canvasGroupComponent.alpha < 1f) {
			float r = this.canvasGroupComponent.alpha + deltaTime * 6;
			this.canvasGroupComponent.alpha = (r > 1) ? 1 : r;
		}
		return this.canvasGroupComponent.alpha;
	}

	private float HideMe(float deltaTime) {
		if (this.canvasGroupComponent.alpha > 0f) {
			float r = this.canvasGroupComponent.alpha - deltaTime * 6;
			this.canvasGroupComponent.alpha = (r < 0) ? 0 : r;
		}
		return this.canvasGroupComponent.alpha;
	}

	private void ThrowMe() {
		// Both corners are pushed 9999 units past their anchors, which places the rect outside the
		// visible area.
		this.rectTransformComponent.offsetMax = new Vector2(9999, 9999);
		this.rectTransformComponent.offsetMin = new Vector2(9999, 9999);
	}

	private void CatchMe() {
		this.rectTransformComponent.offsetMax = this.backgroundPanelOffsetMax;
		this.rectTransformComponent.offsetMin = this.backgroundPanelOffsetMin;
	}

	//
	// UIElement methods
	//
	public bool ShowBackground() {
		// A request made while a fade is running is refused with false rather than queued.
		if (this.status.getStatus() != UIElementStatusEnum.Idle) {
			return false;
		}

		this.status.setStatus(UIElementStatusEnum.Working);

		this.flgShowMe = true;
		this.flgTransitionCompleted = false;

		return true;
	}

	public bool HideBackground() {
		if (this.status.getStatus() != UIElementStatusEnum.Idle) {
			return false;
		}

		this.status.setStatus(UIElementStatusEnum.Working);

		this.flgShowMe = false;
		this.flgTransitionCompleted = false;

		return true;
	}

	public UIElementStatusEnum getStatus() {
		return this.status.getStatus();
	}

	public UIJobResultEnum getResult() {
		return this.result.getResult();
	}
}
