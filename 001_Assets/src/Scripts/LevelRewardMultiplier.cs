/*
 * Level reward whose Type reports Multiplier; it carries no other data.
 */
using System;

[System.Serializable]
public class LevelRewardMultiplier : LevelRewardObject
{
  public override LevelRewardObject.ObjectType Type { get { return LevelRewardObject.ObjectType.Multiplier; } }
}
