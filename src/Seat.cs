using UnityEngine;

public class Seat : MonoBehaviour
{
    public bool m_IsOccupied;
    public GameObject m_OrderCanvas;

    /// <summary>
    /// Hides the order panel, the canvas's second child, that CustomerNeed.Refresh draws.
    /// </summary>
    public void popOrderFoodUI()
    {
        m_OrderCanvas.transform.GetChild(1).gameObject.SetActive(false);
    }
}
