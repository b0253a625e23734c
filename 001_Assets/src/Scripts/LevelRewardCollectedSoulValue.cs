/*
 * Level reward whose Type reports CollectedSoulValue; it carries no other data.
 */
using System;

[System.Serializable]
public class LevelRewardCollectedSoulValue : LevelRewardObject
{
  public override LevelRewardObject.ObjectType Type { get { return LevelRewardObject.ObjectType.CollectedSoulValue; } }
}
