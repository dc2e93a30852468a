/*
 * Makes an orthographic camera follow a target horizontally inside a level bounded by leftXEdge
 * and rightXEdge. At start, AlignCamera snaps it to a starting x. After that, LateUpdate, while
 * idle, checks whether the target is near the side of the view and, if so, plans a timed linear
 * move whose end point is clamped so the view stays within the edges. While a move runs no new
 * check happens; Reset ends the move and re-enables the check. Only x changes, because y and z
 * keep the camera's own values.
 */
using UnityEngine;

public class LevelCamera : MonoBehaviour
{
    public GameObject targetObject;
    public float offset = 1.55f;
    public float maxMoveTime = 0.85f;

    /// <summary>
    /// These are the world x limits of the level; the visible half-width must fit between them for
    /// the clamping and alignment to work.
    /// </summary>
    public float leftXEdge;
    public float rightXEdge;

    private Camera cam;
    private bool isMoving;
    private const float MAX_DISTANCE = 7.50f;
    private const float MIN_MOVE_TIME = 0.55f;
    private float adjustedMoveTime;
    private float currMoveTime;
    private Vector3 startPosition;
    private Vector3 targetPosition;

    void Start()
    {
        cam = GetComponent<Camera>();

        AlignCamera();
    }

    void Update()
    {

    }

    void LateUpdate()
    {
        if (!isMoving)
        {
            startPosition = new Vector3(transform.position.x, transform.position.y, 0);
            targetPosition = new Vector3(targetObject.transform.position.x, transform.position.y, 0);

            float orthographicSize = cam.orthographicSize;
            // This is half the visible width: orthographicSize is half the view height, multiplied
            // by aspect.
            float orthographicWidthSize = orthographicSize* cam.aspect;
            float distance = System.Math.Abs(targetObject.transform.position.x - transform.position.x);
            // tolerance
            float logOffset = offset * cam.orthographicSize / 9.2f;
            float adjustedOffset = logOffset;

            // A move starts once the target is within the margin of the view's side; for example,
            // with half-width 5, margin 1.55 and the target 3.6 away, 3.6 + 1.55 > 5.
            if (distance + adjustedOffset > orthographicWidthSize)
            {
                // The end point is clamped so the view's edge does not pass the level edge; the
                // left test wins when both would apply.
                if (targetPosition.x - orthographicWidthSize <= leftXEdge) {
                    targetPosition.x = leftXEdge + orthographicWidthSize;
                } else if (targetPosition.x + orthographicWidthSize >= rightXEdge) {
                    targetPosition.x = rightXEdge - orthographicWidthSize;
                }

                float distanceToUse = distance;
                // The duration grows with the unclamped distance, is capped at maxMoveTime beyond
                // 7.5 units and is floored at MIN_MOVE_TIME: distance 3.6 gives 3.6 × 0.85 / 7.5 =
                // 0.408, raised to 0.55, and distance 10 gives 0.85.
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
        // The fraction is capped at 1 so the last frame lands exactly on targetPosition and
        // triggers Reset.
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
        // For a fraction f from 0.1 to 1 this maps to log10(10f), from 0 to 1, so the camera holds
        // still for the first tenth of the time, then moves quickly and slows down: f = 0.5 gives
        // 0.699.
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

    private void AlignCamera()
    {
        // The camera defaults to the level midpoint; the check below instead left-aligns the view
        // when the current view already fits inside both edges. With edges 0 and 20, half-width 5
        // and camera x 7, x becomes 5; with camera x 2 it becomes 10.
        Vector3 middlePosition = new Vector3((leftXEdge + rightXEdge) / 2, transform.position.y, transform.position.z);
        float orthographicSize = cam.orthographicSize;
        float orthographicWidthSize = orthographicSize* cam.aspect;

        if (transform.position.x - orthographicWidthSize >= leftXEdge)
        {
            if (transform.position.x + orthographicWidthSize <= rightXEdge)
            {
                middlePosition.x = leftXEdge + orthographicWidthSize;
            }
        }

        transform.position = middlePosition;
    }
}
