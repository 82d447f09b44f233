/*
 * Enumerates the movement modes: flying, straight or fixed.
 */
using UnityEngine;
using UnityEngine.UI;

public enum FlyingType
{
    FLYING,
    STRAIGHT,
    FIXED
}
