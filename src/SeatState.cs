/*
 * Enumerates seat states: locked, free, awaiting a customer, or occupied by one.
 */
using UnityEngine;
using UnityEngine.UI;

public enum SeatState
{
    LOCKED,
    FREE,
    WAITING_CUSTOMER,
    CUSTOMER_ON
}
