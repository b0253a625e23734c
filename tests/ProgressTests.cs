using UnityEngine;
using Xunit;

// Saved currencies, text wrapping, session stats and level progress (own001 progress classes).
public class ProgressTests
{
    static Core_SesStatControlSc SST;
    static Core_BoostDataSc BD;

    static Core_LevelControlSc Scene()
    {
        EngineHost.Reset();
        GameInfo.SessionInProgress = false;
        PlayerPrefs.SetInt("PickUp_Level5", 1);
        GameObject sc = new GameObject("SceneControl");
        SST = sc.AddComponent<Core_SesStatControlSc>();
        Core_LevelControlSc lc = sc.AddComponent<Core_LevelControlSc>();
        BD = new GameObject("BoostData").AddComponent<Core_BoostDataSc>();
        BD.PickUpData = new PickUpData[6];
        for (int i = 0; i < 6; i++)
            BD.PickUpData[i] = new PickUpData { Power = new[] { 1, 2, 3 } };
        new GameObject("ObjectivesTracker").AddComponent<Core_ObjectiveTrackerSc>();
        new GameObject("CharacterController").AddComponent<Core_CharacterControllerSc>();
        new GameObject("InAppControl").AddComponent<AndroidNativeReciverJs>();
        ChallengeController cc = new GameObject("Challenges").AddComponent<ChallengeController>();
        AnimationCurve one = new AnimationCurve(new Keyframe(0, 1), new Keyframe(1, 1));
        cc.subTaskChanceFactor = one;
        cc.globalTaskChanceFactor = one;
        cc.challengeGrovFactors = new[] { one, one, one, one, one, one };
        EngineHost.LoadScene();
        SST.Start();
        return lc;
    }

    [Fact]
    public void IntEncMasksSavesAndRejectsTampering()
    {
        EngineHost.Reset();
        IntEnc a = 1234;
        IntEnc b = (IntEnc)34;
        Assert.Equal(1200, (a - b).GetValue());
        Assert.Equal(1240, (a + 6).GetValue());
        Assert.True(a > b && 5 < a);
        Assert.Equal("1234", a.ToString());
        a.SerializeStr("k");
        string stored = PlayerPrefs.GetString("k");
        Assert.DoesNotContain("1234", stored);
        Assert.Equal(1234, IntEnc.DeSerializeFromStr("k", 7).GetValue());
        Assert.Equal(7, IntEnc.DeSerializeFromStr("missing", 7).GetValue());
        PlayerPrefs.SetString("k", stored.Substring(0, 4) + (stored[4] == 'A' ? 'B' : 'A') + stored.Substring(5));
        Assert.Equal(7, IntEnc.DeSerializeFromStr("k", 7).GetValue());
        PlayerPrefs.SetString("k", "not base64!");
        Assert.Equal(7, IntEnc.DeSerializeFromStr("k", 7).GetValue());
        Assert.NotSame(IntEnc.IntEncZero, IntEnc.IntEncZero);
        Assert.Equal(0, IntEnc.IntEncZero.GetValue());
    }

    [Fact]
    public void FloatEncMasksSavesAndRejectsTampering()
    {
        EngineHost.Reset();
        FloatEnc d = FloatEnc.FloatEncZero;
        d += 2.5f;
        d = (FloatEnc)3 + 0.25f + d;
        Assert.Equal(5.75f, d.GetValue());
        Assert.True(d > 5 && d <= 6);
        d.SerializeStr("f");
        Assert.Equal(5.75f, FloatEnc.DeSerializeFromStr("f", 1f).GetValue());
        PlayerPrefs.SetString("f", IntEnc.Encode("5.75") + "x");
        Assert.Equal(1f, FloatEnc.DeSerializeFromStr("f", 1f).GetValue());
    }

    [Fact]
    public void ResolveTextSizeWrapsWordsWithinTheLineLength()
    {
        EngineHost.Reset();
        Menu_GuiRessurectSc res = new GameObject("Res").AddComponent<Menu_GuiRessurectSc>();
        string text = "Collect 50 souls at the time of death with monster behind";
        string wrapped = res.ResolveTextSize(text, 30);
        foreach (string line in wrapped.Split('\n'))
            Assert.True(line.Length <= 30, line);
        Assert.Equal(text, wrapped.Replace('\n', ' '));
        Assert.Equal(res.GetLineCount(text, 30), wrapped.Split('\n').Length);
        Assert.Equal("Run 500 Meters", res.ResolveTextSize("Run 500 Meters", 30));
    }

    [Fact]
    public void SessionStatsScorePayAndSave()
    {
        Scene();
        ((IntEnc)1000).SerializeStr("Player_Souls");
        ((IntEnc)50).SerializeStr("Player_Gems");
        PlayerPrefs.SetInt("Global Score", 10);
        SST.UpdateCurrentStats();
        SST.ClearSessionStats();
        SST.Distance = 100f;
        SST.Souls = 7;
        SST.Bonus = 3;
        SST.Update();
        Assert.Equal(2 * (50 + 35 + 3), SST.ScoreSum.GetValue());
        SST.ProcessSessionStats();
        Assert.Equal(186, PlayerPrefs.GetInt("Global Score"));
        Assert.Equal(100, PlayerPrefs.GetInt("Global Distance"));
        Assert.Equal(1007, IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue());
        Assert.Equal(176, SST.lastSession_Score);
        SST.UpdateCurrentStats();
        SST.Pay(300, 20);
        Assert.Equal(707, IntEnc.DeSerializeFromStr("Player_Souls", 0).GetValue());
        Assert.Equal(30, SST.Cur_Gems.GetValue());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LevelDataMapsChallengeRewards()
    {
        Core_LevelControlSc lc = Scene();
        LevelData two = lc.GetLevelData(2);
        Assert.Same(two, lc.GetLevelData(2));
        Assert.Equal(3, two.LevelChallange.tasks.Length);
        Assert.Equal(5, Assert.IsType<LevelRewardGems>(Assert.Single(two.LevelReward)).Value);
        Assert.Equal(PickUpType.BoostBonus, Assert.IsType<LevelRewardPickUp>(Assert.Single(lc.GetLevelData(3).LevelReward)).PickupType);
        Assert.IsType<LevelRewardBoost>(Assert.Single(lc.GetLevelData(4).LevelReward));
        Assert.IsType<LevelRewardCollectedSoulValue>(Assert.Single(lc.GetLevelData(5).LevelReward));
        LevelRewardObject[] six = lc.GetLevelData(6).LevelReward;
        Assert.Equal(new[] { LevelRewardObject.ObjectType.BoostLevel, LevelRewardObject.ObjectType.Multiplier },
            System.Array.ConvertAll(six, r => r.Type));
    }

    [Fact]
    public void AllTasksDoneLevelsUpAndAppliesRewards()
    {
        Core_LevelControlSc lc = Scene();
        Core_ObjectiveTrackerSc ot = GameObject.Find("ObjectivesTracker").GetComponent<Core_ObjectiveTrackerSc>();
        lc.UpdateLevel();
        Assert.Equal(1, lc.PlayerLevel);
        SST.UpdateCurrentStats();
        ot.GetCurrentObjective(0).isCompleted = true;
        ot.GetCurrentObjective(1).isCompleted = true;
        Assert.Equal(2, ot.GetProgress());
        ot.UpdateProgress();
        Assert.Equal(1, lc.PlayerLevel);
        ot.GetCurrentObjective(2).isCompleted = true;
        ot.UpdateProgress();
        Assert.Equal(2, lc.PlayerLevel);
        Assert.Equal(2, IntEnc.DeSerializeFromStr("Player_Level", 0).GetValue());
        Assert.Equal(5, IntEnc.DeSerializeFromStr("Player_Gems", 0).GetValue());
        Assert.Equal(1, Singleton<ChallengeController>.Instance.challenge.difficulty);
        Assert.Equal(0, ot.GetProgress());
        lc.CalculateLevel();
        Assert.Equal(2, lc.PlayerLevel);
        for (int i = 0; i < 3; i++)
            ot.GetCurrentObjective(i).isCompleted = true;
        ot.UpdateProgress();
        Assert.Equal(3, lc.PlayerLevel);
        Assert.Equal(1, BD.GetPickUpData(PickUpType.BoostBonus).CurrentLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("PickUp_Level3"));
        lc.UpdateLevel();
        Assert.Equal(3, lc.PlayerLevel);
        Assert.Equal(1, lc.Boostlevel);
        Assert.Empty(EngineHost.Exceptions);
    }
}
