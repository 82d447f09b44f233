/*
 * Enumerates customer states, from idle through seating, waiting and eating to leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public enum CustomerState
{
    IDLE,
    GoingToSeatAndOrdering,
    WAITING_FOOD,
    Eating,
    Leaving
}
