/*
 * Drives a corner icon that is visible and clickable only in portrait orientation and opens a
 * window on a short tap. Start sizes and places the icon from the screen resolution, then hides
 * it. On every frame, Update shows or hides it by orientation and times the presses reported by
 * OnPointerDown and OnPointerUp. A short release outside scene loading dispatches on the index
 * stored by OpenWindow.
 */
using System;

using UnityEngine;

using UnityEngine.EventSystems;

public class UIIconManager : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

	// Components references
	private UIManager uiManager;
	private RectTransform rectTransformComponent;
	private CanvasGroup canvasGroupComponent;

	// Ui references
	private Vector2 dialogPanelOffsetMax;
	private Vector2 dialogPanelOffsetMin;

	// Local variables
	private int screenHeightRes;
	private int screenWidthRes;
	/// <summary>
	/// Set by the pointer handlers; timePressed accumulates while it is true and is judged in
	/// Update after release.
	/// </summary>
	private bool pressed;
	private float timePressed;
	/// <summary>
	/// 1 opens the main menu and 2 the stats; any other value, including the default 0, does
	/// nothing.
	/// </summary>
	private int windowIndex;

	/*
		++
		++ STARTING
		++
	*/
	private void Start() {
		uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();

		rectTransformComponent = GetComponent<RectTransform>();
		canvasGroupComponent = GetComponent<CanvasGroup>();

		// The longer side is used as height, so sizes are computed for portrait.
		screenHeightRes = Math.Max(Screen.currentResolution.height, Screen.currentResolution.width);
		screenWidthRes = Math.Min(Screen.currentResolution.height, Screen.currentResolution.width);

		AdjustToScreenSize();

		canvasGroupComponent.interactable = false;
		canvasGroupComponent.alpha = 0f;

		ThrowMe();
	}

	/*
		++
		++ UPDATING AT EVERY FRAME
		++
	*/
	private void Update() {
		// Visibility follows orientation on every frame; CatchMe restores the offsets saved by
		// AdjustToScreenSize.
		if(Screen.orientation == ScreenOrientation.Portrait) {
			CatchMe();
			canvasGroupComponent.interactable = true;
			canvasGroupComponent.alpha = 1f;
		} else {
			canvasGroupComponent.interactable = false;
			canvasGroupComponent.alpha = 0f;
			ThrowMe();
		}
		
		if(pressed) {
			timePressed += Time.deltaTime;
		} else if(timePressed > 0f && timePressed < Constants.USER_INPUT_SHORT_LONG_PRESS_DIVIDE && !Flags.FLAG_SCENE_LOADING) {
			timePressed = 0f;
			uiManager.playAudioUIClick();
			switch(windowIndex) {
				case 1: Core.MainMenu(); break;
				case 2: Core.Stats(); break;
				default: break;
			}
		} else {
			timePressed = 0f;
		}
	}

	/*
		++
		++ Adjust to screen size
		++
	*/
	private void AdjustToScreenSize() {

		// At a height of 1280, the icon is a 70 x 70 square placed 12 units in from its anchors.
		float offset = (float)Math.Floor(12f * screenHeightRes / 1280f);
		float square = (float)Math.Floor(70f * screenHeightRes / 1280f);
		
		rectTransformComponent.sizeDelta = new Vector2(square, square);

		// With those numbers, MainMenuIcon gets offsetMax (82, -12) and offsetMin (12, -82), while
		// StatsIcon gets (-12, -12) and (-82, -82); other names keep only the new size.
		switch(gameObject.name) {
			case "MainMenuIcon":
				rectTransformComponent.offsetMax = new Vector2(offset + square, -offset);
				rectTransformComponent.offsetMin = new Vector2(offset, -(offset + square));
			break;

			case "StatsIcon":
				rectTransformComponent.offsetMax = new Vector2(-offset, -offset);
				rectTransformComponent.offsetMin = new Vector2(-(offset + square), -(offset + square));
			break;

			default:
			break;
		}

		dialogPanelOffsetMax = rectTransformComponent.offsetMax;
		dialogPanelOffsetMin = rectTransformComponent.offsetMin;
	}

	/*
		++
		++ THROW ME
		++
	*/
	private void ThrowMe() {
		rectTransformComponent.offsetMax = new Vector2(9999f, 9999f);
		rectTransformComponent.offsetMin = new Vector2(9999f, 9999f);
	}

	/*
		++
		++ CATCH ME
		++
	*/
	private void CatchMe() {
		rectTransformComponent.offsetMax = dialogPanelOffsetMax;
		rectTransformComponent.offsetMin = dialogPanelOffsetMin;
	}

	/*
		++
		++ OPEN WINDOW
		++
	*/
	public void OpenWindow(int index) {
		this.windowIndex = index;
	}

	/*
		++
		++ ON POINTER DOWN
		++
	*/
	public void OnPointerDown(PointerEventData eventData) {
		pressed = true;
	}

	/*
		++
		++ ON POINTER UP
		++
	*/
	public void OnPointerUp(PointerEventData eventData) {
		pressed = false;
	}
}
