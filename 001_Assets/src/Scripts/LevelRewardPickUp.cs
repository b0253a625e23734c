/*
 * Level reward naming a pick-up type, fixed when it is constructed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelRewardPickUp : LevelRewardObject
{
  private PickUpType mPickupType;

  public LevelRewardPickUp(PickUpType iTargetType)
  {
    mPickupType = iTargetType;
  }

  public override LevelRewardObject.ObjectType Type { get { return LevelRewardObject.ObjectType.PickUp; } }

  public virtual PickUpType PickupType
  {
    get
    {
      // A type of None is logged as an error but still returned to the caller.
      if (mPickupType == PickUpType.None)
        Debug.LogError("Access to Not Initialized LevelRewardPickUp");
      return mPickupType;
    }
  }
}
