using UnityEngine;

/// <summary>
/// An item that a Worker carries; the next item on a stack sits at m_StackingPoint.
/// </summary>
public class Stackable : MonoBehaviour
{
    public PlayerAssets m_Type;
    public bool m_IsOnStack;
    public bool m_IsReadyToCook;
    public Transform m_StackingPoint;
}
