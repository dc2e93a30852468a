/*
 * Starts scene audio through AudioManager and, on Mappa, passes the intro text to Core.InitMessage
 * once more than 2 seconds have accumulated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FlowManager : MonoBehaviour
{
    // messages displacing mechanism
    private float timeDelta;

    void Start()
    {
        AudioManager.Start();
    }

    void Update()
    {
        timeDelta += Time.deltaTime;
        switch(SceneManager.GetActiveScene().name) {
            case Constants.MAPPA_SCENE_NAME:
                // timeDelta is never reset here, so after 2 seconds the call repeats on every
                // later frame.
                if (timeDelta > 2) {
                    Core.InitMessage(Constants.MAPPA_INTRO_TEXT);
                }
                break;
            default:
                break;
        }
    }
}
