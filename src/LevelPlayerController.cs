/*
 * Moves the level character toward the point held under the pointer by applying a physics force
 * every FixedUpdate, turns it to face left or right and drives its run animation. Input is ignored
 * while the UI is not Idle or a scene load is flagged. Touching an object tagged Livelli Portale
 * returns to Mappa.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelPlayerController : MonoBehaviour
{
    private Rigidbody2D rb2d;
    private Animator anim;
    public float speed = 0.6f;
    private UIManager uiManager;
    private const float MAX_DISTANCE = 1.00f;
    private const float MIN_SPEED = 0.31f;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        anim = GetComponent<Animator>();
        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        bool run = false;

        if (Input.GetMouseButton(0) && uiManager.getStatus() == UIStatusEnum.Idle && !Flags.FLAG_SCENE_LOADING) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // With no 3D collider under the pointer there is no point to move toward, so the
            // character stands.
            if (!Physics.Raycast(ray, out RaycastHit hit)) { anim.SetBool("runAnimation", false); return; }

            Vector3 startPoint = new Vector3(transform.position.x, transform.position.y, 0);
            Vector3 endPoint = new Vector3(hit.point.x, hit.point.y, 0);
            float distance = (endPoint - startPoint).magnitude;
            Vector3 direction = (endPoint - startPoint).normalized;
            Vector2 directionVector = new Vector2(direction.x, direction.y);
            // Portrait screens (aspect below 1) use the fixed MIN_SPEED of 0.31 instead of the
            // inspector speed.
            float adjustedSpeed = Camera.main.aspect >= 1.00f ? speed : MIN_SPEED;
            // The force fades out near the target: beyond MAX_DISTANCE of 1 it is full, and 0.4
            // units away it is 0.4 of the adjusted speed.
            rb2d.AddForce(directionVector * adjustedSpeed * (distance > MAX_DISTANCE ? 1.00f : distance / MAX_DISTANCE));

            float angleY = Vector2.Angle(directionVector, Vector2.right);
            // Vector2.Angle is unsigned, so any direction with x ≥ 0 (angle up to 90°) faces right
            // with y rotation 0, and any other direction turns 180° about y to mirror the sprite.
            float dirY = angleY <= 90.00f ? 0.00f : 180.00f;
            transform.rotation = Quaternion.Euler(0.00f, dirY, 0.00f);

            run = true;
        }

        // This runs on every physics step, so the run animation stops as soon as the button is
        // released or input is blocked.
        anim.SetBool("runAnimation", run);
    }

    // player hits the portal to the next level
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("Livelli Portale"))
        {
            SceneManager.LoadScene(Constants.MAPPA_SCENE_NAME);
        }
    }
}
