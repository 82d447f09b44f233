using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Values 0 to 7 line up with EventUpgrade; only this enum has SEAT.
/// </summary>
public enum EventUnlocked
{
    FISHER1,
    FISHER2,
    FISHER3,
    CHEF1,
    CHEF2,
    SUSHITABLE,
    WORKER1,
    WORKER2,
    SEAT
}

public enum EventUpgrade
{
    FISHER1,
    FISHER2,
    FISHER3,
    CHEF1,
    CHEF2,
    SUSHITABLE,
    WORKER1,
    WORKER2
}
