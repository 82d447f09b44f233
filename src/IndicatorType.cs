/*
 * Enumerates the indicator shapes: a box or an arrow.
 */
using UnityEngine;
using UnityEngine.UI;

public enum IndicatorType
{
    BOX,
    ARROW
}
