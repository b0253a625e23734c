using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The run, pause, death and resurrection, the end of a run; a later launch, driven by the host's commands.
public class RunPlayTests
{
    /// <summary>
    /// The character controller of the current run.
    /// </summary>
    static Core_CharacterControllerSc CC { get { return GameInfo.PlayerSc; } }
    static Core_SesStatControlSc SST { get { return Play.Get<Core_SesStatControlSc>("SceneControl"); } }
    static Menu_GuiRessurectSc Window { get { return Play.Get<Menu_GuiRessurectSc>("Gui_RessurectWindow"); } }
    static MainTask Task(int i) { return Play.Get<Core_ObjectiveTrackerSc>("ObjectivesTracker").GetCurrentObjective(i); }

    // A later launch (what earlier launches saved: `level`, `gems`, `more`), then the run started.
    internal static void Start(int level, int gems, Action more = null, string input = "keyboard")
    {
        Scene.Build(input, () =>
        {
            // Seeded inside the setup, which the build runs before the first frame, so the track
            // is the same on every run.
            UnityEngine.Random.seed = 7;
            PlayerPrefs.SetInt("InroDone", 1); PlayerPrefs.SetInt("KarnelSd", 1);
            Play.Save("Player_Level", level); Play.Save("Player_Gems", gems);
            if (more != null) more();
        });
        // Two seconds for the menu, then start, then 1.5 s until the run is going.
        Play.Do("wait 2", "tap StartBtn", "wait 1.5");
    }

    // Runs on until the end of the next fork is near.
    static void ToFork()
    {
        Core_GeneratorSc gc = Play.Get<Core_GeneratorSc>("GeneratorControl");
        // At most 600 steps of 0.033 s (about 20 s). It stops once the end of the fork is less
        // than 0.3 ahead. gc.Fork is tested first because there may be no fork yet.
        for (int i = 0; i < 600 && !(gc.Fork && gc.Fork.PathStart + gc.Fork.Length - CC.PathDist < 0.3f); i++) Play.Do("wait 0.033");
    }
    static void Turns(int n) { for (int i = 0; i < n; i++) { ToFork(); Play.Do("key Q"); } }
    /// <summary>
    /// At most 1800 steps of 0.033 s, about 59 s.
    /// </summary>
    static void Die() { for (int i = 0; i < 1800 && !CC.Dead; i++) Play.Do("wait 0.033"); }

    // Turns at forks, coins collected, score = multiplier (x3 at multiplier level 2) x (distance/2 + souls x 5 + bonus),
    // the challenge fed every frame; debug keys: shield (1) saves a missed fork (a slip: the run counts "with monster behind"),
    // magnet (3), beast form (C) with Fox's magnet.
    [Fact]
    public void RunTurnsCollectsScoresAndBoosts()
    {
        // Multiplier pick-up at level 2, which gives the x3 of the score rule.
        Start(2, 0, () => PlayerPrefs.SetInt("PickUp_Level5", 2));
        Turns(4);
        Assert.False(CC.Dead);
        int souls = SST.Souls;
        Assert.True(souls > 0);
        // e.g. 100 m, 10 souls and no bonus: 3 x (50 + 50) = 300.
        Assert.Equal(Mathf.FloorToInt(3 * (SST.Distance.GetValue() * 0.5f + souls * 5 + SST.Bonus)), SST.ScoreSum.GetValue());
        // The task counter stops at its limit of 100.
        Assert.Equal(Math.Min(souls, 100), (int)Task(2).counter);
        ToFork();
        // The shield is used up by the fork missed right after it.
        Play.Do("key Alpha1", "wait 0.5");
        Assert.Equal(1, SST.ShieldUse);
        Assert.Equal(0f, CC.Boost_Shield);
        Play.Do("key Alpha3", "key C");
        Assert.True(SST.inForm);
        Assert.True(CC.Boost_Magnet > 12);
        Assert.True(GameInfo.Coin_BoostMagnet > 0);
        Assert.True(Singleton<ChallengeController>.Instance.subHelper.subData[SubTask.Type.TYPE_SUB_WHILE_MONSTER][0].distance > 0);
        Assert.False(CC.Dead);
        Assert.Empty(EngineHost.Exceptions);
    }

    // Tablet mode: a swipe up jumps; two taps in a row release the beast, taps apart do not.
    [Fact]
    public void TabletSwipeJumpsAndDoubleTapReleasesTheBeast()
    {
        Start(2, 0, null, "tablet");
        Play.Do("swipe up", "wait 0.5");
        // A swipe up counts as one jump.
        Assert.Equal(1, SST.Jumps);
        // Taps 0.5 s apart do not count as a double tap. The next tap right after the last one
        // does.
        Play.Do("tap", "wait 0.5", "tap");
        Assert.False(SST.inForm);
        Play.Do("tap");
        Assert.True(SST.inForm);
    }

    // The pause menu with score, souls, distance and the next level's objectives, time stopped; resume after one
    // second; Escape pauses, Escape again asks to confirm; "no" keeps the pause, "yes" quits to the main menu.
    [Fact]
    public void PauseShowsTheRunResumesAndQuitsOnConfirm()
    {
        Start(2, 0);
        Turns(2);
        Play.Do("tap PauseBtn");
        Assert.Equal(SST.ScoreSum.ToString(), Play.Text("Pause_Score"));
        Assert.Equal(SST.Souls.ToString(), Play.Text("Pause_Souls"));
        Assert.Equal(Mathf.FloorToInt(SST.Distance.GetValue()) + " m", Play.Text("Pause_Distance"));
        Assert.Equal("Level 2 Progress:", Play.Text("Pause_Level"));
        Assert.Equal("3. Collect 100 Souls", Play.Text("Pause_Objective3_Task"));
        Play.Do("wait 0.5");
        float d = SST.Distance;
        Assert.Equal(0f, Time.timeScale);
        Play.Do("tap Pause_Resume", "wait 0.9");
        Assert.Null(Play.Find("PauseMenu"));
        // Resume waits one second, so after 0.9 s the distance has not moved.
        Assert.Equal(d, SST.Distance.GetValue());
        Play.Do("wait 0.5");
        Assert.True(SST.Distance > d);
        // The first Escape pauses and the second asks to confirm.
        Play.Do("key Escape", "wait 0.1", "key Escape");
        Assert.NotNull(Play.Find("ConfirmPopup"));
        Play.Do("tap Confirm_No");
        Assert.Null(Play.Find("ConfirmPopup"));
        Assert.NotNull(Play.Find("PauseMenu"));
        Play.Do("tap Pause_Menu", "tap Confirm_Yes", "wait 1");
        Assert.False(GameInfo.SessionInProgress);
        Assert.Null(Play.Find("PauseMenu"));
        Assert.Null(Play.Find("ScoreIndi"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Empty(EngineHost.Exceptions);
    }

    // A missed fork opens the window (10 s timer, price resurrections + 1, "almost there" notes); a video not watched
    // leaves it open, a watched one resurrects once for free, then gems pay; short of gems the gems offer comes; the time-out ends the run.
    [Fact]
    public void DeathOffersVideoGemsAndOfferUntilTimeOut()
    {
        // Level 3 with a single gem. Internet lets both video and store offers show.
        Start(3, 1, () => Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork);
        CommercialController ads = Singleton<CommercialController>.Instance;
        ads.RewardVideoAvailable = true;
        while (SST.Distance < 550) Turns(1);
        Die();
        Assert.True(Window.MenuActive);
        // The 10 s timer already shows 9.
        Assert.Equal("9", Play.Text("RessTimer"));
        Assert.Equal("1", Play.Text("RessPrice"));
        Assert.Contains(Window.note_root.transform.Cast<Transform>(), n => n.GetComponent<TextMesh>().text == "Run 1000 Meters");
        Play.Do("tap RVBtn", "wait 0.5");
        Assert.True(Window.MenuActive && CC.Dead);
        ads.RewardVideoWatched = true;
        Play.Do("tap RVBtn", "wait 0.5");
        Assert.False(CC.Dead);
        Assert.False(Window.MenuActive);

        Die();
        Assert.Null(Play.Find("RVBtn"));
        // The video resurrection is not counted, so the price is still 1.
        Assert.Equal("1", Play.Text("RessPrice"));
        Play.Do("tap RessBtn", "wait 0.5");
        Assert.False(CC.Dead);
        // The one gem paid leaves 0.
        Assert.Equal(0, Play.Saved("Player_Gems"));

        Die();
        // One paid resurrection makes the price 2, more than the player has.
        Assert.Equal("2", Play.Text("RessPrice"));
        Play.Do("tap RessBtn");
        Assert.Equal("Buy <color=#ff81a2>50 Gems</color> to resurrect!", Play.Text("InApp_Text1").Replace("\n", " "));
        Play.Do("tap InApp_Cancel", "wait 0.1");
        Assert.True(Window.MenuActive);
        Assert.True(CC.Dead);
        // Cancelling the offer leaves the window open until the timer ends the run.
        Play.Do("wait 10");
        Assert.False(GameInfo.SessionInProgress);
        Assert.False(Window.MenuActive);
        Assert.NotNull(Play.Find("ScoreIndi"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // The end of a run: totals added and saved, leaderboards and achievements while signed in, the objective's
    // progress kept, the score menu; start goes back to the main menu.
    [Fact]
    public void EndOfRunSavesTotalsReportsAndShowsTheScore()
    {
        // The legacy totals are plain ints and the souls are encoded, as the game saves them.
        Start(2, 0, () => { PlayerPrefs.SetInt("Global Score", 1000); PlayerPrefs.SetInt("Global Distance", 400); Play.Save("Player_Souls", 300); });
        AndroidNativeReciverJs an = Play.Get<AndroidNativeReciverJs>("InAppControl");
        an.SignInSucceeds = true;
        // Signed in before the run, so the end of the run reports.
        an.ConnectToPlaySertivce();
        Turns(3);
        Die();
        int score = SST.ScoreSum, souls = SST.Souls, dist = Mathf.FloorToInt(SST.Distance.GetValue());
        Play.Do("tap SkipBtn", "wait 1");
        Assert.False(GameInfo.SessionInProgress);
        Assert.Equal(1000 + score, PlayerPrefs.GetInt("Global Score"));
        Assert.Equal(400 + dist, PlayerPrefs.GetInt("Global Distance"));
        Assert.Equal(300 + souls, Play.Saved("Player_Souls"));
        // Reports come in this order: score, distance, then the level achievement.
        Assert.Equal(new[] { "score " + score, "distance " + dist, "ACHIEVEMENT_ID_LEVEL_2" }, an.Reported.ToArray());
        Assert.Equal(souls, (int)Task(2).counter);
        Assert.Equal(score.ToString(), Play.Text("Score_Points"));
        Assert.Equal(dist + " m", Play.Text("Score_Distance"));
        Play.Do("tap StartBtn", "wait 1");
        Assert.Null(Play.Find("ScoreIndi"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
