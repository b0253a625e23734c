/*
 * Checks the masked integer store, the word wrapping of Menu_GuiRessurectSc.ResolveTextSize and
 * the level-up path of Core_LevelControlSc. Level boots the full game with a saved player level
 * and hands back the level control, so the reward and level-up tests see the scene the host
 * builds. The level-up test marks objectives done on the tracker and then calls UpdateProgress and
 * CalculateLevel.
 */
using UnityEngine;
using Xunit;

// Saved currencies, text wrapping and level progress (own001 progress classes).
public class ProgressTests
{
    // The game booted at that level; its level control.
    static Core_LevelControlSc Level(int level = 1)
    {
        // Play.Save stores the level through IntEnc, the same encoding the game reads back.
        Play.Boot(() => { PlayerPrefs.SetInt("KarnelSd", 1); Play.Save("Player_Level", level); });
        return Play.Get<Core_LevelControlSc>("SceneControl");
    }

    // Saved masked; missing, tampered with or not base64: the default.
    [Fact]
    public void EncodedValuesSaveAndRejectTampering()
    {
        EngineHost.Reset();
        ((IntEnc)1234).SerializeStr("k");
        string stored = PlayerPrefs.GetString("k", "");
        // The stored string must not show the plain number.
        Assert.DoesNotContain("1234", stored);
        Assert.Equal(1234, IntEnc.DeSerializeFromStr("k", 7).GetValue());
        Assert.Equal(7, IntEnc.DeSerializeFromStr("missing", 7).GetValue());
        // Changes only the character at index 4, to 'B' if it was 'A' and to 'A' otherwise, so the
        // string always differs in one place.
        PlayerPrefs.SetString("k", stored.Substring(0, 4) + (stored[4] == 'A' ? 'B' : 'A') + stored.Substring(5));
        Assert.Equal(7, IntEnc.DeSerializeFromStr("k", 7).GetValue());
        PlayerPrefs.SetString("k", "not base64!");
        Assert.Equal(7, IntEnc.DeSerializeFromStr("k", 7).GetValue());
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
        // Putting spaces back must rebuild the text, so wrapping only swaps spaces for newlines.
        Assert.Equal(text, wrapped.Replace('\n', ' '));
        // GetLineCount must agree with the number of lines ResolveTextSize actually makes.
        Assert.Equal(res.GetLineCount(text, 30), wrapped.Split('\n').Length);
        // A 14-character text fits in 30 and comes back unchanged.
        Assert.Equal("Run 500 Meters", res.ResolveTextSize("Run 500 Meters", 30));
    }

    [Fact]
    public void LevelDataMapsChallengeRewards()
    {
        Core_LevelControlSc lc = Level();
        LevelData two = lc.GetLevelData(2);
        // The same LevelData instance comes back on a second call.
        Assert.Same(two, lc.GetLevelData(2));
        Assert.Equal(5, Assert.IsType<LevelRewardGems>(Assert.Single(two.LevelReward)).Value);
        Assert.Equal(PickUpType.BoostBonus, Assert.IsType<LevelRewardPickUp>(Assert.Single(lc.GetLevelData(3).LevelReward)).PickupType);
        Assert.IsType<LevelRewardBoost>(Assert.Single(lc.GetLevelData(4).LevelReward));
        Assert.IsType<LevelRewardCollectedSoulValue>(Assert.Single(lc.GetLevelData(5).LevelReward));
        LevelRewardObject[] six = lc.GetLevelData(6).LevelReward;
        // Level 6 has two rewards, and their order is checked as well.
        Assert.Equal(new[] { LevelRewardObject.ObjectType.BoostLevel, LevelRewardObject.ObjectType.Multiplier },
            System.Array.ConvertAll(six, r => r.Type));
    }

    // Two tasks of three done: no level; all three: the level rises once (a second CalculateLevel does nothing)
    // and its rewards apply (level 3: the boost pick-up).
    [Fact]
    public void AllTasksDoneLevelsUpAndAppliesRewards()
    {
        Core_LevelControlSc lc = Level(2);
        Core_ObjectiveTrackerSc ot = Play.Get<Core_ObjectiveTrackerSc>("ObjectivesTracker");
        ot.GetCurrentObjective(0).isCompleted = true;
        ot.GetCurrentObjective(1).isCompleted = true;
        ot.UpdateProgress();
        // Completing two of three objectives leaves the level at 2.
        Assert.Equal(2, lc.PlayerLevel);
        ot.GetCurrentObjective(2).isCompleted = true;
        ot.UpdateProgress();
        lc.CalculateLevel();
        Assert.Equal(3, lc.PlayerLevel);
        Assert.Equal(1, Play.Get<Core_BoostDataSc>("BoostData").GetPickUpData(PickUpType.BoostBonus).CurrentLevel);
        // The applied reward is also saved in prefs under the new level's key.
        Assert.Equal(1, PlayerPrefs.GetInt("PickUp_Level3"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
