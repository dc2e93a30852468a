/*
 * Drives the opening sequence: it fixes portrait orientation, then waits for both the camera's
 * animator and the FadePanel animator to reach their End state before loading Mappa.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InitCamera : MonoBehaviour
{
    private Camera cam;

    // animation
    private Animator camAnim;
    private Animator panelAnim;

    void Awake()
    {
        Screen.orientation = ScreenOrientation.Portrait;
    }

    void Start()
    {
        cam = GetComponent<Camera>();

        // animation
        camAnim = GetComponent<Animator>();
        panelAnim = GameObject.Find("FadePanel").GetComponent<Animator>();
    }

    void Update()
    {
        // Both animators are checked on layer 0 every frame, and loading starts only when both are
        // in End at the same time.
        if (camAnim.GetCurrentAnimatorStateInfo(0).IsName("End")) {
            if (panelAnim.GetCurrentAnimatorStateInfo(0).IsName("End")) {
                SceneManager.LoadScene(Constants.MAPPA_SCENE_NAME);
            }
        }
    }
}
