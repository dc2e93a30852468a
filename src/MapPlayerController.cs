/*
 * Moves the map marker toward the point held under the pointer with physics forces, using the same
 * input gating, portrait speed and distance fade as LevelPlayerController, and rotates it about z
 * toward that point. It has no animator and no portal trigger of its own.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MapPlayerController : MonoBehaviour
{
    private Rigidbody2D rb2d;
    public float speed = 0.5f;
    private UIManager uiManager;
    private const float MAX_DISTANCE = 1.00f;
    private const float MIN_SPEED = 0.30f;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        uiManager = GameObject.Find("Canvas").GetComponent<UIManager>();
    }

    void Update()
    {

    }

    void FixedUpdate()
    {
        if (Input.GetMouseButton(0) && uiManager.getStatus() == UIStatusEnum.Idle && !Flags.FLAG_SCENE_LOADING) {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // With no 3D collider under the pointer there is no point to move toward.
            if (!Physics.Raycast(ray, out RaycastHit hit)) return;

            Vector3 startPoint = new Vector3(transform.position.x, transform.position.y, 0);
            Vector3 endPoint = new Vector3(hit.point.x, hit.point.y, 0);
            float distance = (endPoint - startPoint).magnitude;
            Vector3 direction = (endPoint - startPoint).normalized;
            Vector2 directionVector = new Vector2(direction.x, direction.y);
            // Portrait screens (aspect below 1) use MIN_SPEED 0.30.
            float adjustedSpeed = Camera.main.aspect >= 1.00f ? speed : MIN_SPEED;
            rb2d.AddForce(directionVector * adjustedSpeed * (distance > MAX_DISTANCE ? 1.00f : distance / MAX_DISTANCE));

            float angle = Vector2.Angle(directionVector, Vector2.right);
            // Vector2.Angle gives 0 to 180, and the sign picks the upper or lower half; after
            // subtracting 90, a target straight above gives 0, one to the right gives -90 and one
            // straight below gives -180.
            float dir = endPoint.y > startPoint.y ? angle : -angle; // adjust rotation with underlying pointer icon
            dir -= 90f;
            transform.rotation = Quaternion.Euler(0.00f, 0.00f, dir);
        }
    }
}
