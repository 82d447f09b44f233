/*
 * Follows the target's x and z at the camera's starting local offset, easing there with SmoothDamp
 * each physics step; the target's height is ignored.
 */
using UnityEngine;

public class MainCamera : MonoBehaviour {

    private Vector3 m_Offset;

    public Transform m_PlayerToFollow;

    public float smoothTime;
    private Vector3 velocity;

    // Use this for initialization
    void Start () {
        m_Offset = this.transform.localPosition;

    }

	void FixedUpdate () {

        this.transform.localPosition = Vector3.SmoothDamp(this.transform.localPosition, m_Offset + new Vector3(m_PlayerToFollow.position.x, 0, m_PlayerToFollow.position.z), ref velocity, smoothTime);
	}
}
