using UnityEngine;

/// <summary>
/// Public fields are serialized, so Inspector values override these defaults.
/// </summary>
public class ExtendedFlycam : MonoBehaviour
{
    public float cameraSensitivity = 90f;

    public float climbSpeed = 4f;

    public float normalMoveSpeed = 10f;

    public float slowMoveFactor = 0.25f;

    public float fastMoveFactor = 3f;

    private float rotationX;

    private float rotationY;
}
