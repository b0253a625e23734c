using UnityEngine;
using UnitySplitForce;
using Xunit;

// Boosts, starting a run, in-run offers, A/B reports, time flow.
public class RunStartPlayTests
{

    // A later launch; boost level 8 opens every boost.
    static void Boot(int souls, int gems, int level = 1, int boostLevel = 8, string network = "off", bool bear = false)
    {
        // The prefs are written inside the boot callback, before the menu loads, so the first
        // screen already shows these souls, gems and levels.
        Play.Boot(() => { PlayerPrefs.SetInt("KarnelSd", 1); Play.Save("Player_Souls", souls); Play.Save("Player_Gems", gems);
            Play.Save("Player_Level", level); PlayerPrefs.SetInt("Boost_Level", boostLevel);
            if (bear) { PlayerPrefs.SetInt("Char_Bear", 1); PlayerPrefs.SetInt("lastCharacter", 1); } });
        // Three seconds let the menu finish opening before the first tap.
        Play.Do("network " + network, "wait 3");
    }

    static BoostPower[] Slots { get { return GameInfo.PlayerSc.ActiveBoostPowers; } }
    // A text (or its child's), lines joined (offers wrap at 30 characters).
    static string T(GameObject g, string child = null) { return (child == null ? g.transform : g.transform.FindChild(child)).GetComponent<TextMesh>().text.Replace('\n', ' '); }
    static string T(string name, string child = null) { return T(Play.Find(name), child); }
    /// <summary>
    /// Reads the action label (Use, Remove or Active) of the nth boost row in the open list.
    /// </summary>
    static string Row(int n) { return T(Program.Find("SlideM_Btn", n), "BoostName"); }
    static bool Open(string name) { return Play.Find(name) != null; }

    // The boost list (Use / Remove / Active) fills slots; prices summed on the start arrow with the gem boost.
    [Fact]
    public void BoostListFillsSlotsAndSumsPrices()
    {
        // With the bear chosen, row 3 already reads Active before any slot is filled.
        Boot(2000, 10, bear: true);
        Play.Do("tap BoostBtn_1", "wait 1");
        Assert.Equal("Use Use Active Use Use Use Use", string.Join(" ", Row(1), Row(2), Row(3), Row(4), Row(5), Row(6), Row(7)));
        Assert.True(Open("SliderBack"));
        // Picking a row closes the list.
        Play.Do("tap SlideM_Btn 1", "wait 1");
        Assert.False(Open("SlideM_Header"));
        Play.Do("tap BoostBtn_2", "wait 1");
        Assert.Equal("Active", Row(1));
        Play.Do("tap SlideM_Btn 2", "wait 1");
        // BoostBtn_1 and BoostBtn_2 fill indices 1 and 2; index 0 holds ShieldBoost in this setup.
        Assert.Equal(new[] { BoostPower.ShieldBoost, BoostPower.SoulBonus, BoostPower.ScoreBonus, BoostPower.None }, Slots);
        // 1250 = 500 for the row 1 boost plus 750 for the row 2 boost; removing the first leaves
        // 750.
        Assert.Equal("1250", Play.Text("Price"));
        Play.Do("tap BoostBtn_1", "wait 1");
        Assert.Equal("Remove", Row(1));
        Play.Do("tap SlideM_Btn 1", "wait 1");
        Assert.Equal(BoostPower.None, Slots[1]);
        Assert.Equal("Use", Row(1));
        Assert.Equal("750", Play.Text("Price"));
        // Row 5's boost adds no souls to the sum; the gems from the plus tap are appended after
        // the price.
        Play.Do("tap SlideM_Btn 5", "wait 1", "tap DinondBtn", "tap Dinond_Plus", "wait 1");
        Assert.Equal(BoostPower.InviRunBoost, Slots[1]);
        Assert.Equal("750 + 4 gems", Play.Text("Price"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // At boost level 1 the slots show locks and a tap opens nothing.
    [Fact]
    public void BoostSlotsLockedAtBoostLevelOne()
    {
        // Level 1, boost level 1.
        Boot(2000, 10, 1, 1);
        Assert.True(Open("BoostLock_1"));
        Play.Do("tap BoostBtn_1", "wait 1");
        Assert.False(Open("SlideM_Header"));
    }

    // Start pays souls and gems, then the run: HUD on, cameras switched; the gem boost opens for
    // the level 30 gems task, and its gems count there.
    [Fact]
    public void StartPaysAndStartsTheRun()
    {
        Boot(2000, 10, 29);
        // Level 29 with 2000 souls: two plus taps put 2 gems on the gem boost after the first
        // start tap.
        Play.Do("tap BoostBtn_1", "wait 1", "tap SlideM_Btn 1", "wait 1", "tap StartBtn", "tap Dinond_Plus", "tap Dinond_Plus", "wait 1");
        Assert.Equal("500 + 2 gems", Play.Text("Price"));   // the first start opened the gem boost for the gems task
        Play.Do("tap StartBtn", "wait 3");
        Assert.True(GameInfo.SessionInProgress);
        // 2000 - 500 for the Soul Bonus = 1500, and 10 - 2 gems = 8.
        Assert.Equal(1500, Play.Saved("Player_Souls"));
        Assert.Equal(8, Play.Saved("Player_Gems"));
        Assert.Equal(2, GameInfo.PlayerSc.ActiveBoostLevel);
        Assert.Equal(1, PlayerPrefs.GetInt("GA_LevelRun"));
        MainTask gemsTask = Play.Get<Core_ObjectiveTrackerSc>("ObjectivesTracker").GetCurrentObjective(0);
        // The gems task counts exactly the 2 gems spent on the start.
        Assert.Equal((MainTask.Type.TASK_GEMS_USE, 2f), (gemsTask.type, gemsTask.counter));
        Assert.True(Open("Hud"));
        Assert.False(Play.Get<Camera>("Menu Camera").enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    // Short of souls (store offline), the offer removes one boost and the run starts unpaid.
    [Fact]
    public void ShortOfSoulsTheOfferRemovesABoostAndRuns()
    {
        // The network stays off, so the offer removes a boost instead of selling souls.
        Boot(300, 0);
        Play.Do("tap BoostBtn_1", "wait 1", "tap SlideM_Btn 1", "wait 1", "tap StartBtn", "wait 1");
        Assert.Equal("Remove <color=#ff81a2>Soul Bonus</color> To Run", T("InApp_Text1"));
        Play.Do("tap InApp_Btn1", "wait 3");
        Assert.True(GameInfo.SessionInProgress);
        Assert.Equal(BoostPower.None, Slots[1]);
        // Souls stay at 300: the run starts without paying.
        Assert.Equal(300, Play.Saved("Player_Souls"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // The pack for a soul shortfall; the closest and next bigger gem packs; cancel; an unpaid buy.
    [Fact]
    public void OfferMenusShowPacksForTheShortfall()
    {
        // With the network on, the offer sells a pack instead of removing a boost.
        Boot(300, 0, network: "on");
        Play.Do("tap BoostBtn_1", "wait 1", "tap SlideM_Btn 1", "wait 1", "tap StartBtn", "wait 1");
        Assert.Equal("Buy <color=#76c0ef>5000 Souls</color> to run", T("InApp_Text1"));
        // The Soul Bonus costs 500 and 300 are held, so 200 are missing.
        Assert.Equal("<color=#76c0ef>(Use 200 on boost)</color>", T("InApp_Text1", "SubrText"));
        Assert.Equal("$0.99", T("InApp_Btn1", "btnText"));
        Assert.Equal("Remove All", Play.Text("InApp_Text3"));
        Play.Do("tap InApp_Cancel", "wait 1");
        Assert.False(Open("InApp_Menu3"));
        Assert.False(GameInfo.SessionInProgress);
        // With 0 gems, the gem plus opens the gem packs.
        Play.Do("tap DinondBtn", "tap Dinond_Plus", "wait 1");
        Assert.Equal("Buy <color=#ff81a2>50 Gems</color>", T("InApp_Text1"));
        Assert.Equal("Buy <color=#ff81a2>150 Gems</color>", T("InApp_Text2"));
        Assert.Equal("$2.49", T("InApp_Btn2", "btnText"));
        // Purchases fail unless the receiver is told to succeed, so the menu closes and no gems
        // are added.
        Play.Do("tap InApp_Btn2", "wait 3");
        Assert.False(Open("InApp_Menu2"));
        Assert.Equal(0, Play.Saved("Player_Gems"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // The Spirit Run boost reports its goal at the start; the run session a second into the run.
    [Fact]
    public void ExperimentGoalsAreReported()
    {
        SFVariation v = SFManager.Instance.getExperiment("Difficulty Experiment");
        // Goals are read before boot, so the checks compare against deltas, not absolute counts.
        float bought = Goal(v, "SpiritRun Bought"), runs = Goal(v, "Run Session");
        Boot(0, 10);
        // Half a second in: the boost goal is already counted, the run session not yet.
        Play.Do("tap BoostBtn_1", "wait 1", "tap SlideM_Btn 5", "wait 1", "tap StartBtn", "wait 0.5");
        Assert.Equal(bought + 1, Goal(v, "SpiritRun Bought"));
        Assert.Equal(runs, Goal(v, "Run Session"));
        Play.Do("wait 1.5");
        Assert.Equal(runs + 1, Goal(v, "Run Session"));
    }
    /// <summary>
    /// TryGetValue leaves n at 0 for a goal never reported.
    /// </summary>
    static float Goal(SFVariation v, string goal) { float n; v.Goals.TryGetValue(goal, out n); return n; }

    // Slow motion scales time (not while dead); the force road with an invincible run or after a resurrection.
    [Fact]
    public void TimeFlowAndForceRoad()
    {
        Boot(0, 10, 2, 1);
        Material road = Play.Get<Core_SceneControlSc>("SceneControl").ForceRoadMat;
        System.Func<float> alpha = () => road.GetColor("_Color").a;
        // Alpha2 is the invincible run key; the force road starts at alpha 0.5 and fades.
        Play.Do("tap StartBtn", "wait 3", "key Alpha2", "wait 0.1");
        Assert.Equal(0.5f, alpha(), 3);
        Play.Do("wait 4");
        Assert.InRange(alpha(), 0.1f, 0.3f);
        // Slow motion is set directly, not through any button.
        GameInfo.TimeSlowMo = 0.5f;
        Play.Do("wait 0.1");
        Assert.Equal(0.5f, Time.timeScale);
        // At most 60 half-second steps (30 s) until the player dies; once dead, the time scale is
        // back to 1 while TimeSlowMo stays 0.5.
        for (int i = 0; i < 60 && !GameInfo.PlayerSc.Dead; i++) Play.Do("wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        // The resurrection brings the force road back; it fades to about 0 within five seconds.
        Play.Do("tap RessBtn", "wait 0.6");
        Assert.InRange(alpha(), 0.1f, 0.25f);
        Play.Do("wait 5");
        Assert.InRange(alpha(), 0f, 0.01f);
        Assert.Empty(EngineHost.Exceptions);
    }
}
