/*
 * Countdown for a named event, kept in frames or in time according to m_Type.
 */
using UnityEngine;
using UnityEngine.UI;

public enum EventCounterType
{
    TIME,
    FRAME
}

public class EventCounter
{
    public EventCounterType m_Type;
    public int frameLeft = 0;
    public float timeLeft = 0f;
    public string eventName;
}
