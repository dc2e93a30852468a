/*
 * Each frame measures the distance to targetObject. Inside the hint radius it shows a one-time
 * hint per portal name, inside the portal radius it runs the animation, and a short tap on the
 * object loads sceneName.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement; 

public class MapPortal : MonoBehaviour {

	public GameObject targetObject;

	public string sceneName = string.Empty;

	private Animator anim;
	
	private UIManager uiManager;
	
	private bool pressed;

	private float timePressed;
	
	void Start () {
		
		anim = GetComponent<Animator> ();

		uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();

	}

	void Update () {

		float distance = (targetObject.transform.position - this.transform.position).magnitude;

		float portalHintDistance = 5.0f;
		
		// 5.0 applies when the lookup has no entry for this object's name; 2.75 below works the
		// same way for the portal radius.
		portalHintDistance = Constants.DECODE_PORTAL_HINT_DISTANCE.GetValueOrDefault(this.gameObject.name, portalHintDistance);
		
		// A hint is recorded and shown once per portal name, only while the UI is idle and no scene is
		// loading.
		if(distance < portalHintDistance && uiManager.getStatus() == UIStatusEnum.Idle && !Flags.FLAG_SCENE_LOADING && !Core.getShowedPortalHintList().Contains(this.gameObject.name)) {
			
			Core.addShowedPortalHint(this.gameObject.name);

			Core.Info(Constants.MAPPA_PORTAL_HINT_TEXT);

		}
		
		float portalDistance = 2.75f;
		
		portalDistance = Constants.DECODE_PORTAL_DISTANCE.GetValueOrDefault(this.gameObject.name, portalDistance);

		bool show = distance < portalDistance ? true : false;

		anim.SetBool ("runAnimation", show);
		
		// Held time accumulates until release; a tap shorter than the threshold with the UI idle
		// and no scene loading loads the scene, and any other release just clears the timer.
		// Distance is not checked for this.
		if(pressed) {
			
			timePressed += Time.deltaTime;
			
		} else {
			
			if(timePressed > 0.0f && timePressed < Constants.USER_INPUT_SHORT_LONG_PRESS_DIVIDE && uiManager.getStatus() == UIStatusEnum.Idle && !Flags.FLAG_SCENE_LOADING) {
				
				timePressed = 0.0f;
				
				SceneManager.LoadScene(sceneName);
				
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
