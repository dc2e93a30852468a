/*
 * Controls screen orientation per scene: Mappa may auto-rotate only while the Canvas UIManager
 * reports Idle, and every other scene is held in portrait. Update reapplies the rule every frame,
 * so opening any UI on the map snaps the screen back to portrait and closing it frees rotation
 * again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScreenOrientationManager : MonoBehaviour
{
    private UIManager uiManager;

    void Start()
    {
        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();

        switch(SceneManager.GetActiveScene().name) {
            case Constants.MAPPA_SCENE_NAME:
                Screen.orientation = ScreenOrientation.AutoRotation;
                break;
            default:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
        }
    }

    void Update()
    {
        switch(SceneManager.GetActiveScene().name) {
            case Constants.MAPPA_SCENE_NAME:
                if (uiManager.getStatus() == UIStatusEnum.Idle) {
                    Screen.orientation = ScreenOrientation.AutoRotation;
                } else {
                    Screen.orientation = ScreenOrientation.Portrait;
                }
                break;
            default:
                Screen.orientation = ScreenOrientation.Portrait;
                break;
        }
    }
}
