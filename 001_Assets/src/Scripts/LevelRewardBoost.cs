/*
 * Level reward whose Type reports BoostLevel; it carries no other data.
 */
using System;

[System.Serializable]
public class LevelRewardBoost : LevelRewardObject
{
  public override LevelRewardObject.ObjectType Type { get { return LevelRewardObject.ObjectType.BoostLevel; } }
}
