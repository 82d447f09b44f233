/*
 * Shows an arrow at the screen edge toward a target that is off screen. Each frame the target is
 * projected to screen space; if it is in front of the camera and inside the screen the arrow is
 * hidden, otherwise it is placed along the line from the screen centre toward the target. Centre
 * and bounds are computed once at Start.
 */
using UnityEngine;

public class OffscreenIndicator : MonoBehaviour
{
    public Transform m_Target;

    [SerializeField]
    private float screenBoundOffset;
    private Camera mainCamera;
    private Vector3 screenCentre;
    private Vector3 screenBounds;

    public Transform m_Arrow;

    void Start()
    {
        mainCamera = Camera.main;

        screenCentre = new Vector3(Screen.width, Screen.height, 0) / 2;
        // Half-screen minus scaled margin: 1920x1080, scale 1 and offset 100 give bounds (860,
        // 440).
        screenBounds = screenCentre - transform.localScale * screenBoundOffset;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 screenPosition = GetScreenPosition(mainCamera, m_Target.transform.position);

        if (IsTargetVisible(screenPosition))
        {
            // Target is on Screen
            m_Arrow.gameObject.SetActive(false);
        }
        else
        {
            // Target is NOT on Screen
            m_Arrow.gameObject.SetActive(true);
            m_Arrow.position = GetArrowIndicatorPositionAndAngle(screenPosition, 0, screenCentre, screenBounds);
        }
    }

    public static Vector3 GetScreenPosition(Camera mainCamera, Vector3 targetPosition)
    {
        return mainCamera.WorldToScreenPoint(targetPosition);
    }

    public void TurnOff()
    {
        // Disabling this object also stops Update.
        m_Arrow.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public static bool IsTargetVisible(Vector3 screenPosition)
    {
        // z > 0 means in front of the camera; a point exactly on an edge counts as off screen.
        return screenPosition.z > 0 && screenPosition.x > 0 && screenPosition.x < Screen.width && screenPosition.y > 0 && screenPosition.y < Screen.height;
    }

    public static Vector3 GetArrowIndicatorPositionAndAngle(Vector3 screenPosition, float angle, Vector3 screenCentre, Vector3 screenBounds)
    {
        if (screenPosition.z < 0)
        {
            // For a target behind the camera the projected vector is negated before use.
            screenPosition *= -1;
        }

        screenPosition -= screenCentre;

        // Angle measured from straight up rather than from the x axis.
        float screenPositionAngle = Mathf.Atan2(screenPosition.y, screenPosition.x) - (90.0f * Mathf.Deg2Rad);

        // Distances along that direction to the side and to the top or bottom bounds; the smaller
        // is the edge reached first. Target straight right: angle -90°, sin -1 gives x = bounds.x,
        // cos near 0 makes y huge, so the arrow lands at centre.x + bounds.x.
        float x = Mathf.Abs(screenBounds.x / Mathf.Sin(screenPositionAngle));

        float y = Mathf.Abs(screenBounds.y / Mathf.Cos(screenPositionAngle));

        float distance = Mathf.Min(x, y);

        // The angle is measured from straight up, so x takes minus its sine: a target to the right
        // puts the arrow on the right edge.
        var tempScreenPosition = screenCentre + new Vector3(-(Mathf.Sin(screenPositionAngle - ((360 - angle) * Mathf.Deg2Rad)) * distance), Mathf.Cos(screenPositionAngle - ((360 - angle) * Mathf.Deg2Rad)) * distance, 0);
        Vector3 screenPos = new Vector3(tempScreenPosition.x, tempScreenPosition.y, 0);

        // Keeps the arrow at least 50 pixels inside each screen edge.
        screenPos.x = Mathf.Clamp(screenPos.x, 50, Screen.width - 50);
        screenPos.y = Mathf.Clamp(screenPos.y, 50, Screen.height - 50);

        return screenPos;
    }


}
