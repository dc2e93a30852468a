/*
 * Detects a short tap on this object the same way MapPortal does: time is summed while pressed,
 * and on release a tap under the threshold, with the UI idle and no scene loading, starts the
 * active scene's quiz.
 */
using UnityEngine;

public class QuestionBook : MonoBehaviour {
	
	private UIManager uiManager;
	
	private bool pressed;

	private float timePressed;
	
	// Use this for initialization
	void Start () {
		
		uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();

	}
	
	// Update is called once per frame
	void Update () {

		if(pressed) {
			
			timePressed += Time.deltaTime;
			
		} else {
			
			if(timePressed > 0.0f && timePressed < Constants.USER_INPUT_SHORT_LONG_PRESS_DIVIDE && uiManager.getStatus() == UIStatusEnum.Idle && !Flags.FLAG_SCENE_LOADING) {
				
				timePressed = 0.0f;
				
				Core.Quiz();

			} else {
				
				timePressed = 0.0f;
				
			}
			
		}

	}
	
	void OnMouseDown() {
		
		pressed = true;
		
	}
	
	void OnMouseUp() {
		
		pressed = false;
		
	}


}
