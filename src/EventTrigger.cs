using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Raised by a LockedSpot when it unlocks. item names what was unlocked ("woker", "sushi",
/// "SushiTableUnlocked") and item_id which one of them, as integer text.
/// </summary>
[Serializable]
public class EventUnlocked
{
    public const string EVENT_NAME = "EventUnlocked";
    public string item;
    public string item_id;
}

/// <summary>
/// Raised by an UpgradeSpot when it unlocks; item_id is the index of the upgraded chef.
/// </summary>
[Serializable]
public class EventUpgrade
{
    public const string EVENT_NAME = "EventUpgrade";
    public string item;
    public string item_id;

    public void Perform()
    {
        EventManager.TriggerEvent(EVENT_NAME, this);
    }
}
