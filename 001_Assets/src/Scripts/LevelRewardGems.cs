/*
 * Level reward that carries a gem amount, fixed when it is constructed.
 */
using UnityEngine;
using System;

[System.Serializable]
public class LevelRewardGems : LevelRewardObject
{
  private int mValue;

  public LevelRewardGems(int iTargetValue)
  {
    mValue = iTargetValue;
  }

  public override LevelRewardObject.ObjectType Type { get { return LevelRewardObject.ObjectType.Gems; } }

  public virtual int Value
  {
    get
    {
      // A value of zero or below is logged as an error but still returned.
      if (mValue <= 0)
        Debug.LogError("Access to LevelRewardGems with 0 or less Value");
      return mValue;
    }
  }
}
