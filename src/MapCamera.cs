/*
 * Makes an orthographic camera follow a target on both axes over the map. While idle, LateUpdate
 * checks whether the target has come within a zoom-scaled margin of the view's sides or top and
 * bottom, then plans a timed linear move straight onto the target. No check runs during the move,
 * and Reset re-enables it. There are no edge limits, and the camera keeps its own z.
 */
using UnityEngine;

public class MapCamera : MonoBehaviour
{
    public GameObject targetObject;
    public float offset = 1.00f;
    public float maxMoveTime = 1.05f;

    private Camera cam;
    private bool isMoving;
    private const float MIN_OFFSET = 1.00f;
    private const float MAX_DISTANCE = 13.50f;
    private const float MIN_MOVE_TIME = 0.7f;
    private float adjustedMoveTime;
    private float currMoveTime;
    private Vector3 startPosition;
    private Vector3 targetPosition;

    void Start()
    {
        cam = GetComponent<Camera>();
    }

    void Update()
    {

    }

    void LateUpdate()
    {
        if (!isMoving)
        {
            startPosition = new Vector3(transform.position.x, transform.position.y, 0);
            targetPosition = new Vector3(targetObject.transform.position.x, targetObject.transform.position.y, 0);

            float orthographicSize = cam.orthographicSize;
            float orthographicWidthSize = orthographicSize* cam.aspect;
            float distance = System.Math.Abs(targetObject.transform.position.x - transform.position.x);
            float heightDistance = System.Math.Abs(targetObject.transform.position.y - transform.position.y);
            // tolerance
            float logOffset = offset * cam.orthographicSize / 7.00f;
            // Landscape uses the inspector offset and portrait uses the fixed MIN_OFFSET of 1;
            // both scale by orthographicSize / 7, so at size 3.5 a margin of 1 becomes 0.5.
            float linOffset = MIN_OFFSET * cam.orthographicSize / 7.00f;
            float adjustedOffset = cam.aspect >= 1.00f ? logOffset : linOffset;

            // The horizontal test compares against the half-width and the vertical test against
            // orthographicSize: with size 7, aspect 0.5, margin 1 and the target 3 units to the
            // right, 3 + 1 > 3.5, so a move starts.
            if (distance + adjustedOffset > orthographicWidthSize || heightDistance + adjustedOffset > orthographicSize)
            {
                // When only the vertical test fires, the timing uses the vertical distance;
                // otherwise it uses the horizontal one.
                float distanceToUse = distance + adjustedOffset > orthographicWidthSize ? distance : heightDistance;
                // Continuing the example, 3 × 1.05 / 13.5 = 0.233, which is raised to
                // MIN_MOVE_TIME 0.7; beyond 13.5 units the duration is maxMoveTime.
                adjustedMoveTime = distanceToUse > MAX_DISTANCE ? maxMoveTime : distanceToUse * maxMoveTime / MAX_DISTANCE;
                adjustedMoveTime = adjustedMoveTime < MIN_MOVE_TIME ? MIN_MOVE_TIME : adjustedMoveTime;
                isMoving = true;
            }
        }
        else
        {
            currMoveTime += Time.deltaTime;

            LinearMoveCameraToPosition();
        }
    }

    private void LinearMoveCameraToPosition()
    {
        // The fraction is capped at 1 so the last frame lands on the target and Reset runs.
        float moveFraction = currMoveTime / adjustedMoveTime > 1.00f ? 1.00f : currMoveTime / adjustedMoveTime;
        Vector3 movedPosition = Vector3.Lerp(startPosition, targetPosition, moveFraction);
        transform.position = new Vector3(movedPosition.x, movedPosition.y, transform.position.z);

        if (moveFraction == 1)
        {
            Reset();
        }
    }

    // attractive moving resulting in a logarithmic smoothing
    private void LogarithmicMoveCameraToPosition()
    {
        float moveFraction = currMoveTime / adjustedMoveTime > 1.00f ? 1.00f : currMoveTime / adjustedMoveTime;
        // Fractions below 0.1 keep the start position; after that log10(10f) rises from 0 to 1,
        // for example 0.699 at f = 0.5.
        Vector3 movedPosition = Vector3.Lerp(startPosition, targetPosition, (float) System.Math.Log10(moveFraction > 0.1f ? moveFraction * 10 : 1.00f));
        transform.position = new Vector3(movedPosition.x, movedPosition.y, transform.position.z);

        if (moveFraction == 1)
        {
            Reset();
        }
    }

    // reset moving variables
    private void Reset()
    {
        currMoveTime = 0;
        isMoving = false;
    }
}
