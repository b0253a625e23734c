/*
 * Base level reward whose Type is None; subclasses override Type to tag which kind of reward they
 * are.
 */
using System;

[System.Serializable]
public class LevelRewardObject
{
  public virtual LevelRewardObject.ObjectType Type { get { return LevelRewardObject.ObjectType.None; } }

  [System.Serializable]
  public enum ObjectType
  {
    None,
    BoostLevel,
    PickUp,
    Multiplier,
    CollectedSoulValue,
    Gems,
  }
}
