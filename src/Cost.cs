/*
 * Lists the unlock, worker and upgrade purchases as COST_ID values, and CostId pairs one of them
 * with an integer cost in a serializable record so that prices can be stored per item.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public  enum  COST_ID
{
    COST_UNLOCK_FISHER1,
    COST_UNLOCK_FISHER2,
    COST_UNLOCK_FISHER3,
    COST_UNLOCK_CHEF1,
    COST_UNLOCK_CHEF2,
    COST_UNLOCK_SUSHI_TABLE,
    COST_UNLOCK_SEAT1,
    COST_UNLOCK_SEAT2,
    COST_UNLOCK_SEAT3,
    COST_UNLOCK_SEAT4,
    COST_UNLOCK_SEAT5,
    COST_WOKER1,
    COST_WOKER2,
    COST_UPGRADE_FISHER1,
    COST_UPGRADE_FISHER2,
    COST_UPGRADE_FISHER3,
    COST_UPGRADE_CHEF1,
    COST_UPGRADE_CHEF2,
}

[Serializable]
public class CostId
{
    public COST_ID id;
    public  int cost;

}
