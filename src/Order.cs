/*
 * Serializable order line that names a PlayerAssets item and how many of it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class Order
{
    public PlayerAssets m_Type;
    public int m_Quantity;
}
