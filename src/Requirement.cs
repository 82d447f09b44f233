using System;

/// <summary>
/// What a spot asks for. LockedSpot reads money, its price. UpgradeSpot reads the rest: the quest and
/// the core (m_Amount, 0 for no goal) that unlock it, its chef, and m_PlayerPos 131 or 132 for the
/// side of the chef that the player must stand on.
/// </summary>
[Serializable]
public class Requirement
{
    public int money;
    public int m_Amount;
    public int m_Quest;
    public int m_Chef;
    public int m_PlayerPos;
}
