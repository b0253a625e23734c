/// <summary>
/// Declares the shared enumerations for shop items, currencies, boosts, pickups, level objectives,
/// crash triggers and tutorial animations, and holds no logic. Each enum takes implicit values 0,
/// 1, 2 and so on in declaration order.
/// </summary>
public enum MenuOptionType {
  inApp,
  func,
}

public enum InAppType {
  Gems,
  Souls,
  Character,
  Restore,
}

public enum CurrencyType {
  Souls,
  Gems,
}

public enum CharacterPriceType {
  Souls,
  Gems,
}

public enum skyboxChangeType {
  HeatSkybox,
  IceSkybox,
}

public enum ControlInput {
  Keyboard,
  Tablet,
  Gamepad,
}

public enum lockPriceType {
  Souls,
  Gems,
  InApp,
}

public enum BoostPower {
  None,
  SoulBonus,
  ScoreBonus,
  ShieldBoost,
  MagnetBoost,
  InviRunBoost,
  BoostRecharge,
  SpeedDrop,
}

public enum CoinSet {
  Free,
  Obstacle,
  AlwaysJump,
}

public enum GSEventType {
  RunStarted,
  SoulsCollected,
  DistanceRunned,
}

public enum LRevard {
  Magnet,
  Shield,
  SuperRun,
  BoostBonus,
  CoinLevel,
  Multiplier,
  Boost,
  GemReward,
}

/// <summary>
/// If these values are ever stored or compared as integers, inserting a member in the middle shifts
/// every later member's value.
/// </summary>
public enum LevelObjectiveType {
  GScore,
  GDistance,
  GSouls,
  RScore,
  RDistance,
  RSouls,
  SBoostSpendedSouls,
  SCollectSoulShards,
  GForm,
  RForm,
  NewCharacter,
  Tut_1,
  Tut_2,
  Tut_3,
  ReachMountain,
  ReachLava,
  CollectPickUps,
}

public enum PickUpMod {
  PickUpOnly,
  PickUpAndCoins,
}

public enum PickUpType {
  None,
  Magnet,
  Shield,
  SuperRun,
  BoostBonus,
}

public enum TriggerType {
  Crush,
  HardCrush,
  Fall,
  Slip,
  Slide,
  RailCrush,
  BorderCrushL,
  BorderCrushR,
  BackCrush,
  SlideThrow,
}

public enum TutAnim {
  None,
  ArrowLtoR,
  ArrowRtoL,
  ArrowBtoU,
  ArrowUtoB,
  DeviceTilt,
  FingerTap,
}

public enum TutMsgAnim {
  None,
  ButtomToTop,
  LeftToRight,
  RightToLeft,
  TopToButtom,
}

public enum TutScript {
  None,
  CompleteTut1,
  CompleteTut2,
  CompleteTut3,
  Morph,
  Pickup,
  EndTutorial,
}
