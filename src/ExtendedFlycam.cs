/*
 * Flies the object it sits on as a free camera from mouse and keyboard input, scaling every step
 * by frame time so speeds are per second.
 */
using UnityEngine;

public class ExtendedFlycam : MonoBehaviour
{
    public float cameraSensitivity = 90f;

    public float climbSpeed = 4f;

    public float normalMoveSpeed = 10f;

    public float slowMoveFactor = 0.25f;

    public float fastMoveFactor = 3f;

    private float rotationX;

    private float rotationY;

    /// <summary>
    /// The mouse turns the camera, the move axes fly it, Q and E climb and sink; Shift flies faster
    /// and Control slower.
    /// </summary>
    void Update()
    {
        rotationX += Input.GetAxis("Mouse X") * cameraSensitivity * Time.deltaTime;
        // Pitch is clamped to -90..90 degrees so the view cannot flip over the top, while yaw
        // grows without bound.
        rotationY = Mathf.Clamp(rotationY + Input.GetAxis("Mouse Y") * cameraSensitivity * Time.deltaTime, -90f, 90f);
        // The rotation is rebuilt from yaw and pitch each frame, so no roll builds up.
        transform.localRotation = Quaternion.AngleAxis(rotationX, Vector3.up) * Quaternion.AngleAxis(rotationY, Vector3.left);

        float speed = normalMoveSpeed;
        // Shift wins when both keys are held: 10 × 3 = 30 per second at the defaults.
        if (Input.GetKey(KeyCode.LeftShift))
        {
            speed *= fastMoveFactor;
        }
        else if (Input.GetKey(KeyCode.LeftControl))
        {
            speed *= slowMoveFactor;
        }
        transform.position += (transform.forward * Input.GetAxis("Vertical") + transform.right * Input.GetAxis("Horizontal")) * speed * Time.deltaTime;

        if (Input.GetKey(KeyCode.Q))
        {
            transform.position += transform.up * climbSpeed * Time.deltaTime;
        }
        if (Input.GetKey(KeyCode.E))
        {
            transform.position -= transform.up * climbSpeed * Time.deltaTime;
        }
    }
}
