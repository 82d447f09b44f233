/*
 * Writes the player's money, read through GameManager.Instance, into the money text.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainUI : MonoBehaviour
{
    public Text m_MoneyText;

    public void refreshMoneyText()
    {
        m_MoneyText.text = "" + GameManager.Instance.m_Player.m_Money;
    }
}
