/*
 * Enumerates the player's resources, including money, fish, two sushi kinds and fish energy.
 */
using UnityEngine;
using UnityEngine.UI;

public enum PlayerAssets
{
    MONEY,
    FISH,
    SUSHI1,
    SUSHI2,
    PROGRESS_FISH,
    FISH_ENERGY
}
