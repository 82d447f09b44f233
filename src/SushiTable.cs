/*
 * Holds the sushi table's drink station slots, set in the scene.
 */
using UnityEngine;

public class SushiTable : MonoBehaviour
{
    public SushiSlot[] m_DrinkStations;
}
