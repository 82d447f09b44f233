using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// IDLE is zero, so an unset CustomerState reads as IDLE.
/// </summary>
public enum CustomerState
{
    IDLE,
    GOING_TO_SEAT,
    WAITING_FOOD,
    EATING,
    LEAVING
}
