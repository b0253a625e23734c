/*
 * Collects a run's score, distance and soul counts, feeds per-frame deltas to the challenge
 * system, and folds finished runs into totals saved in PlayerPrefs. Gameplay code adds to the
 * public counters and per-frame fields. Update recomputes ScoreSum, packs the frame's values and
 * flags into mChallangeData, hands that to ChallengeController, and then zeroes the per-frame
 * data. ClearSessionStats must run before a run to load the score multiplier. At the end of a run,
 * ProcessSessionStats reloads the saved totals, adds the run, reports leaderboards and
 * achievements, and saves.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Core_SesStatControlSc : MonoBehaviour
{
  /// <summary>
  /// Run score, rebuilt on every Update from Distance, Souls and Bonus.
  /// </summary>
  public IntEnc ScoreSum;
  public float Bonus;
  public FloatEnc Distance;
  public IntEnc Souls;
  public IntEnc Gems;
  public int Ressurections;
  public IntEnc Cur_Score;
  public IntEnc Cur_Distance;
  public IntEnc Cur_Souls;
  public IntEnc Cur_Gems;
  public int Jumps;
  public float JumpDistance;
  public float FormTime;
  public float FormDistance;
  public float FirstCoinAtDistance;
  public bool ReachMountain;
  public bool ReachLava;
  public bool ReachSnow;
  public int MagnetSouls;
  public int ShieldUse;
  public int PickupsCollected;
  public float[] startedObjectives;
  /// <summary>
  /// Score multiplier taken from boost data; it stays 0 until ClearSessionStats first runs, which
  /// keeps ScoreSum at 0 until then.
  /// </summary>
  private int ScoreMulti;
  private AndroidNativeReciverJs ANReciver;
  public bool isSliding;
  public bool isJumping;
  public bool isTurn;
  public bool inForm;
  public int ActiveCharacter;
  public int CurrentBiome;
  public bool SlipStatus;
  public bool isMagnet;
  public bool isShild;
  public bool isRunNoLimit;
  public float CharacterZPos;
  /// <summary>
  /// Per-frame deltas for the challenge data; Update zeroes them after each hand-off.
  /// </summary>
  public float DistanceFrame;
  public int SoulFrame;
  public int BonusFrame;
  /// <summary>
  /// Gems queued for the challenge data; they are delivered and zeroed on the first in-session
  /// Update while addGems is false.
  /// </summary>
  public int GemBoostEnchanter;
  public Core_CharacterControllerSc CC;
  /// <summary>
  /// Set once the queued gems have been passed on; Pay clears it again.
  /// </summary>
  public bool addGems;
  public ChallengeCheckers.CheckerData mChallangeData;
  /// <summary>
  /// Copies of the last processed run, taken in ProcessSessionStats.
  /// </summary>
  public int lastSession_Score;
  public float lastSession_Distance;
  public int lastSession_Souls;
  private Core_ObjectiveTrackerSc OT;
  private Core_LevelControlSc LC;
  private Core_BoostDataSc BD;

  public Core_SesStatControlSc()
  {
    // Encoded counters start from the shared zero values.
    ScoreSum = IntEnc.IntEncZero;
    Distance = FloatEnc.FloatEncZero;
    Souls = IntEnc.IntEncZero;
    Gems = IntEnc.IntEncZero;
    Cur_Score = IntEnc.IntEncZero;
    Cur_Distance = IntEnc.IntEncZero;
    Cur_Souls = IntEnc.IntEncZero;
    Cur_Gems = IntEnc.IntEncZero;
    startedObjectives = new float[3];
    mChallangeData = new ChallengeCheckers.CheckerData();
  }

  public virtual void Start()
  {
    // Distance and the objective array are reset again here, replacing whatever values were
    // serialized.
    Distance = (FloatEnc) 0;
    startedObjectives = new float[3];
    ANReciver = (AndroidNativeReciverJs) GameObject.Find("InAppControl").GetComponent(typeof(AndroidNativeReciverJs));
  }

  public virtual void Update()
  {
    // LC and CC are looked up on first need and then reused.
    if (LC == null)
      LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
    if (CC == null)
      CC = (Core_CharacterControllerSc) GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
    // Example: ScoreMulti 2, Distance 100, Souls 10 and Bonus 3 give 2 * (50 + 50 + 3) = 206.
    ScoreSum = (IntEnc) Mathf.FloorToInt(ScoreMulti * (Distance.GetValue() * 0.5f + Souls.GetValue() * 5 + Bonus));
    // The challenge score uses the same formula on this frame's deltas and is not floored.
    mChallangeData.score = ScoreMulti * (0.5f * DistanceFrame + SoulFrame * 5 + BonusFrame);
    mChallangeData.distance = DistanceFrame;
    mChallangeData.collectSouls = SoulFrame;
    mChallangeData.collectPickUps = PickupsCollected;
    // Shard and boost-spend counts are zeroed in PlayerPrefs at the end of Update, so each frame
    // reports only what was added since the previous one.
    mChallangeData.gatherShards = PlayerPrefs.GetInt("Obj SoulShards");
    mChallangeData.isSlide = isSliding;
    mChallangeData.isTurn = isTurn;
    mChallangeData.isJump = isJumping;
    // Running means neither sliding nor jumping.
    mChallangeData.isRun = !isSliding && !isJumping;
    // -1 marks that no animal form is active.
    mChallangeData.animalForm = !inForm ? -1 : ActiveCharacter;
    mChallangeData.characterType = ActiveCharacter;
    mChallangeData.location = CurrentBiome;
    mChallangeData.isMagnet = isMagnet;
    mChallangeData.isShild = isShild;
    mChallangeData.isRunNoLimit = isRunNoLimit;
    // Location -1 tells the challenge system that no run is in progress.
    if (!GameInfo.SessionInProgress)
      mChallangeData.location = -1;
    mChallangeData.spendSouls = PlayerPrefs.GetInt("Obj BoostSpent");
    // Queued gems go out once, then every later frame sends 0 until Pay clears addGems. Example:
    // GemBoostEnchanter 3 sends 3 on the first in-session frame and 0 afterwards.
    if (GameInfo.SessionInProgress && !addGems)
    {
      addGems = true;
      mChallangeData.gems = GemBoostEnchanter;
      GemBoostEnchanter = 0;
    }
    else
      mChallangeData.gems = 0;
    mChallangeData.isMonsterBehinde = SlipStatus;
    // Positions within about ±0.08 count as the middle (0), above that as -1, and below -0.08 as
    // 1. Example: a position of 0.2 gives -1.
    if ((double) CharacterZPos >= -0.0800000000745058)
    {
      if ((double) CharacterZPos <= 0.0800000000745058)
        mChallangeData.runningSide = 0;
      else
        mChallangeData.runningSide = -1;
    }
    else
      mChallangeData.runningSide = 1;
    // Tutorial tasks are only raised to 1 here, never reset, and only while the player level is 1
    // or lower.
    if (LC.PlayerLevel <= 1)
    {
      if (PlayerPrefs.GetInt("Tut_1") == 1)
        mChallangeData.tutorTask1 = 1;
      if (PlayerPrefs.GetInt("Tut_2") == 1)
        mChallangeData.tutorTask2 = 1;
      if (PlayerPrefs.GetInt("Tut_3") == 1)
        mChallangeData.tutorTask3 = 1;
    }
    mChallangeData.isDead = CC.Dead;
    Singleton<ChallengeController>.Instance.currentBiome = CurrentBiome;
    // The data is passed by ref, so any changes the controller makes to it remain here.
    Singleton<ChallengeController>.Instance.UpdateChallange(ref mChallangeData, GameInfo.SessionInProgress);
    // Per-frame values are cleared after the hand-off; isSliding, isJumping and inForm keep their
    // values.
    DistanceFrame = 0;
    SoulFrame = 0;
    BonusFrame = 0;
    PlayerPrefs.SetInt("Obj SoulShards", 0);
    PlayerPrefs.SetInt("Obj BoostSpent", 0);
    PickupsCollected = 0;
    isTurn = false;
    isShild = false;
    isRunNoLimit = false;
    isMagnet = false;
  }

  /// <summary>
  /// Subtracts the price from the current balances and saves at once; no balance check is made
  /// here. Clearing addGems lets the next in-session Update pass GemBoostEnchanter on again.
  /// </summary>
  public virtual void Pay(int Souls, int Gems)
  {
    addGems = false;
    Cur_Souls -= (IntEnc) Souls;
    Cur_Gems -= (IntEnc) Gems;
    SaveCurrentStats();
  }

  public virtual void UpdateCurrentStats()
  {
    UpdateCurrentStats(false);
  }

  public virtual void AddGemsFromfaceBookLike(int count)
  {
    Cur_Gems += (IntEnc) count;
    SaveCurrentStats();
  }

  /// <summary>
  /// When notUpdateGems is true, the in-memory gem count is kept, so gems changed since the last
  /// load survive the next save.
  /// </summary>
  public virtual void UpdateCurrentStats(bool notUpdateGems)
  {
    Cur_Score = (IntEnc) PlayerPrefs.GetInt("Global Score");
    Cur_Distance = (IntEnc) PlayerPrefs.GetInt("Global Distance");
    Cur_Souls = IntEnc.DeSerializeFromStr("Player_Souls", 0);
    if (notUpdateGems)
      return;
    Cur_Gems = IntEnc.DeSerializeFromStr("Player_Gems", 0);
  }

  public virtual void SaveCurrentStats()
  {
    PlayerPrefs.SetInt("Global Score", Cur_Score.GetValue());
    PlayerPrefs.SetInt("Global Distance", Cur_Distance.GetValue());
    Cur_Souls.SerializeStr("Player_Souls");
    Cur_Gems.SerializeStr("Player_Gems");
    // PlayerPrefs.Save writes all changed preferences to disk immediately.
    PlayerPrefs.Save();
  }

  public virtual void GamePlayServiceProcess()
  {
    if (LC == null)
      LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
    // An achievement is reported whenever the level equals one of these values when this runs, so
    // the same one can be reported after several runs.
    if (LC.PlayerLevel == 2)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_2");
    if (LC.PlayerLevel == 5)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_5");
    if (LC.PlayerLevel == 10)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_10");
    if (LC.PlayerLevel == 15)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_15");
    if (LC.PlayerLevel == 25)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_25");
    if (LC.PlayerLevel == 50)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_50");
    if (LC.PlayerLevel == 75)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_75");
    if (LC.PlayerLevel == 100)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_LEVEL_100");
    if (ReachMountain)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_REACH_MOUNTAIN");
    if (ReachLava)
      ANReciver.ReportAchivement("ACHIEVEMENT_ID_REACH_LAVA");
    if (!ReachSnow)
      return;
    ANReciver.ReportAchivement("ACHIEVEMENT_ID_REACH_SNOW");
  }

  public virtual void ProcessSessionStats()
  {
    // Gems are not reloaded, so the in-memory count is what gets saved below.
    UpdateCurrentStats(true);
    Cur_Score += (IntEnc) ScoreSum.GetValue();
    Cur_Distance += (IntEnc) Distance.GetValue();
    Cur_Souls += (IntEnc) Souls.GetValue();
    int playerLevel = ((Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc))).PlayerLevel;
    // Leaderboard scores are sent only while signed in to the game service; distance is floored to
    // a whole number first.
    if (ANReciver.gameServiceSigned)
    {
      ANReciver.CommitScoreTo_ScoreBoard(ScoreSum.GetValue());
      ANReciver.CommitDistanceTo_DistanceBoard(Mathf.FloorToInt(Distance.GetValue()));
    }
    GamePlayServiceProcess();
    lastSession_Score = ScoreSum.GetValue();
    lastSession_Souls = Souls.GetValue();
    lastSession_Distance = Distance.GetValue();
    SaveCurrentStats();
  }

  public virtual void LevelUpClear()
  {
    // Objective progress keys are zeroed in PlayerPrefs before the session stats are cleared.
    PlayerPrefs.SetInt("Obj BoostSpent", 0);
    PlayerPrefs.SetInt("Obj SoulShards", 0);
    PlayerPrefs.SetInt("Obj Reached Magma", 0);
    PlayerPrefs.SetFloat("Obj Form", 0);
    PlayerPrefs.SetInt("Obj MagmaRitual", 0);
    PlayerPrefs.SetInt("Obj RunWithBoughtCharacter", 0);
    PlayerPrefs.SetInt("Obj_1", 0);
    PlayerPrefs.SetInt("Obj_2", 0);
    PlayerPrefs.SetInt("Obj_3", 0);
    ClearSessionStats();
  }

  public virtual void ClearSessionStats()
  {
    if (BD == null)
      BD = (Core_BoostDataSc) GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
    // The multiplier is refreshed on every clear, so the next run picks up the current boost data.
    ScoreMulti = BD.GetPickUpPower(5);
    ScoreSum = (IntEnc) 0;
    Bonus = 0.0f;
    Distance = (FloatEnc) 0;
    Souls = (IntEnc) 0;
    Gems = (IntEnc) 0;
    Jumps = 0;
    JumpDistance = 0.0f;
    FormTime = 0.0f;
    FormDistance = 0.0f;
    FirstCoinAtDistance = 0.0f;
    MagnetSouls = 0;
    ShieldUse = 0;
    Ressurections = 0;
    PickupsCollected = 0;
    ReachMountain = false;
    ReachLava = false;
    ReachSnow = false;
    // OT and LC are looked up once and then reused.
    if (OT == null)
      OT = (Core_ObjectiveTrackerSc) GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
    if (LC != null)
      return;
    LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
  }
}
