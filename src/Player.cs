using UnityEngine;

/// <summary>
/// The player: its money, its fish energy, and the point that collected items fly to.
/// </summary>
public class Player : MonoBehaviour
{
    public int m_Money;
    public int m_Energy;
    public int m_MaxEnergy = 10;
    public Transform m_FlyZoneTrans;

    public void CollectCoin(GameObject coin, int amount)
    {
        m_Money += amount;
        GameManager.Instance.m_MainUI.refreshMoneyText();
    }

    public bool IsResourceFull(PlayerAssets type)
    {
        return type == PlayerAssets.FISH_ENERGY && m_Energy >= m_MaxEnergy;
    }

    public void AddEnergy(int amount)
    {
        m_Energy += amount;
    }
}
