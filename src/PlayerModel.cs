using System;
using UnityEngine;

/// <summary>
/// The player's progress: the quest level reached and the core earned on it.
/// </summary>
[Serializable]
public class PlayerModel
{
    public int currentLevel;
    public int core;

    public void Save()
    {
        PlayerPrefs.SetInt("currentLevel", currentLevel);
        PlayerPrefs.SetInt("core", core);
    }
}
