/*
 * Keeps the player's pose on the map across scene loads by storing it in Core. While Mappa is
 * active, Update saves the position and Euler rotation every frame, and Start restores them when
 * Mappa loads again. In other scenes it does nothing.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DataManager : MonoBehaviour
{
    public GameObject player;
    public GameObject camera;

    void Start()
    {
        switch(SceneManager.GetActiveScene().name) {
            case Constants.MAPPA_SCENE_NAME:
                // Element 0 of Core's pair is used as the position and element 1 as Euler angles.
                player.transform.position = Core.getMapPlayerPositionRotation()[0];
                Vector3 rot = Core.getMapPlayerPositionRotation()[1];
                player.transform.rotation = Quaternion.Euler(rot.x, rot.y, rot.z);
                // The camera is centred on the restored player's x and y; z is fixed at -10 rather
                // than copied.
                camera.transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -10);
                break;
            default:
                break;
        }
    }

    void Update()
    {
        switch(SceneManager.GetActiveScene().name) {
            case Constants.MAPPA_SCENE_NAME:
                // The pose is saved every frame, so Core always holds the last pose before Mappa
                // unloads.
                Core.setMapPlayerPositionRotation(player.transform.position, player.transform.rotation.eulerAngles);
                break;
            default:
                break;
        }
    }
}
