using System.Collections.Generic;
using UnityEngine;

// The player's level, its challenge and rewards; level and boost level persist in PlayerPrefs.
public class Core_LevelControlSc : MonoBehaviour
{
    public int PlayerLevel = 1;
    public int Boostlevel = 1;
    public bool NextLevelFix;
    private Dictionary<int, LevelData> levels = new Dictionary<int, LevelData>();
    private Core_ObjectiveTrackerSc OT;
    private Core_BoostDataSc BD;
    private Core_SesStatControlSc SST;

    void Awake()
    {
        Load();
    }

    void Load()
    {
        PlayerLevel = Mathf.Max(1, IntEnc.DeSerializeFromStr("Player_Level", 1).GetValue());
        Boostlevel = Mathf.Max(1, PlayerPrefs.GetInt("Boost_Level"));
    }

    public void UpdateLevel()
    {
        Load();
        GetLevelData(PlayerLevel + 1);
    }

    // The challenge for a level (the one to reach next is PlayerLevel + 1) and its rewards.
    public LevelData GetLevelData(int level)
    {
        LevelData data;
        if (levels.TryGetValue(level, out data))
            return data;
        data = new LevelData();
        data.LevelChallange = Singleton<ChallengeController>.Instance.BuildNextChallenge(level);
        data.LevelReward = new LevelRewardObject[data.LevelChallange.rewards.Length];
        for (int i = 0; i < data.LevelReward.Length; i++)
            data.LevelReward[i] = MakeReward(data.LevelChallange.rewards[i]);
        levels[level] = data;
        return data;
    }

    static LevelRewardObject MakeReward(RewardInfo ri)
    {
        switch (ri.type)
        {
            case RewardInfo.Type.REWARD_BoostLevel: return new LevelRewardBoost();
            case RewardInfo.Type.REWARD_PickUp: return new LevelRewardPickUp((PickUpType)ri.value);
            case RewardInfo.Type.REWARD_Multiplier: return new LevelRewardMultiplier();
            case RewardInfo.Type.REWARD_CollectedSoulValue: return new LevelRewardCollectedSoulValue();
            case RewardInfo.Type.REWARD_Gems: return new LevelRewardGems(ri.power);
        }
        return new LevelRewardObject();
    }

    // Levels up when all three tasks of the next level are done: rewards apply, the next challenge is built.
    // It rises at the run's end (Core_ObjectiveTrackerSc.UpdateProgress), before the main menu compares levels to open
    // the level-up menu; the call after the level-up animation (Menu_LevelIndiSc.AnimNextLevel) finds the new tasks open.
    public void CalculateLevel()
    {
        if (OT == null)
        {
            OT = GameObject.Find("ObjectivesTracker").GetComponent<Core_ObjectiveTrackerSc>();
            BD = GameObject.Find("BoostData").GetComponent<Core_BoostDataSc>();
            SST = GetComponent<Core_SesStatControlSc>();
        }
        if (OT.GetProgress() < 3)
            return;
        LevelData done = GetLevelData(PlayerLevel + 1);
        PlayerLevel++;
        ((IntEnc)PlayerLevel).SerializeStr("Player_Level");
        foreach (LevelRewardObject reward in done.LevelReward)
        {
            switch (reward.Type)
            {
                case LevelRewardObject.ObjectType.BoostLevel: Boostlevel++; break;
                case LevelRewardObject.ObjectType.PickUp: BD.GetPickUpData(((LevelRewardPickUp)reward).PickupType).CurrentLevel++; break;
                case LevelRewardObject.ObjectType.Multiplier: BD.GetMultiplierData().CurrentLevel++; break;
                case LevelRewardObject.ObjectType.CollectedSoulValue: BD.GetCoinLevelData().CurrentLevel++; break;
                case LevelRewardObject.ObjectType.Gems: SST.Cur_Gems += ((LevelRewardGems)reward).Value; break;
            }
        }
        PlayerPrefs.SetInt("Boost_Level", Boostlevel);
        BD.SaveLevels();
        SST.SaveCurrentStats();
        SST.LevelUpClear();
        Singleton<ChallengeController>.Instance.UpdateAndClearData(PlayerLevel + 1);
        GetLevelData(PlayerLevel + 1);
    }
}
