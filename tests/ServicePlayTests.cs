using System.Linq;
using System;
using System.IO;
using UnityEngine;
using Xunit;

// Level up, challenges across launches, shop, offerwall gems, game services and ads, as a player meets them.
public class ServicePlayTests
{
    static bool Shown(string name) { return Play.Find(name) != null; }
    static CommercialController Ads() { return Singleton<CommercialController>.Instance; }

    // A run that ends at the first fork (at most 8 tiles on), the resurrection window skipped.
    static void RunAndSkip() { Play.Do("tap StartBtn", "wait 10", "tap SkipBtn", "wait 3"); }

    // The level 1 tutorial's three tasks done in a run (a jump, the souls it lays, the beast form after its splash;
    // the invincible run key takes the forks): level-up menu, level 2 saved with its 5 gems, level 3's rituals shown.
    [Fact]
    public void AllTasksDoneInARunLevelsUp()
    {
        // A first launch, at level 1 with the tutorial tasks.
        Play.Boot();
        Play.Do("tap StartBtn", "wait 3", "key W", "key Alpha2", "wait 4", "key Alpha2", "wait 3");
        // The third task stays 0 until the beast form's splash is confirmed.
        Assert.Equal(new[] { 1, 1, 0 }, new[] { 1, 2, 3 }.Select(i => PlayerPrefs.GetInt("Tut_" + i)));
        Play.Do("tap Morph_Ok", "key C", "wait 1");
        Assert.Equal(1, PlayerPrefs.GetInt("Tut_3"));
        Play.Do("wait 12", "tap SkipBtn", "wait 3");
        Assert.True(Shown("LevelUpIndi"));
        Assert.Equal(2, Play.Saved("Player_Level"));
        Assert.Equal(5, Play.Saved("Player_Gems"));
        Assert.Equal("Lv 3", Play.Text("LevelI_Next"));
        Assert.Equal("1. Reach Mountain Lands", Play.Text("LevelI_Objective1_Task"));
        Assert.Equal(0, Ads().InterstitialsAsked);          // no task left unfinished: no interstitial
        Play.Do("tap StartBtn", "wait 1");
        Assert.True(Shown("ScoreIndi") && !Shown("LevelUpIndi"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // A run's challenge progress is saved at its end and comes back on the next launch.
    [Fact]
    public void ChallengeProgressComesBackOnTheNextLaunch()
    {
        // Level 2 brings the challenge that includes "Score 6000 Points".
        Play.Boot(() => { PlayerPrefs.SetInt("KarnelSd", 1); Play.Save("Player_Level", 2); });
        RunAndSkip();
        // Read before relaunch; after it, the value can only come from saved prefs.
        float score = Singleton<ChallengeController>.Instance.challenge.task2.counter;    // "Score 6000 Points", total
        Assert.True(score > 0);
        Play.Relaunch();
        Play.Do("wait 2", "tap MainM_Level", "wait 2");
        // The count shows whole points, hence the int cast.
        Assert.Equal((int)score + " / 6000", Play.Text("LevelI_Objective2_Count"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // Shop offline (5), store not ready (6), then the packs; unpaid fails, paid credits once.
    [Fact]
    public void ShopSellsStorePacks()
    {
        // The network starts off, so the shop shows popup 5.
        Play.Boot();
        Core_InAppControlSc iac = Play.Get<Core_InAppControlSc>("InAppControl");
        Play.Do("tap MainM_Shop", "wait 1");
        Assert.True(Shown("Popup_5"));
        Play.Do("tap CloseBtn", "wait 1", "network on");
        while (!iac.connectionEstablished) Play.Do("wait 0.03");
        Play.Do("tap MainM_Shop", "wait 1");                // the store listing is a frame away
        // Connected, but the store listing is not ready yet: popup 6.
        Assert.True(Shown("Popup_6"));
        Play.Do("tap CloseBtn", "wait 1", "tap MainM_Shop", "wait 1");
        Assert.Equal("Souls Shop", Play.Text("SlideM_Header"));
        Assert.Equal("$0.99", Play.Find("SlideM_Btn").transform.FindChild("BoostName").GetComponent<TextMesh>().text);
        Play.Do("tap SlideM_Btn");
        Assert.True(Shown("Popup_4"));
        Play.Do("wait 1");                                  // unpaid by default
        Assert.False(Shown("Popup_4") || Play.Saved("Player_Gems") != 0);
        // From here, purchases succeed.
        Play.Get<AndroidNativeReciverJs>("InAppControl").PurchaseSucceeds = true;
        Play.Do("tap SlideM_Btn", "wait 1");
        Assert.Equal(50, Play.Saved("Player_Gems"));
        // The reconnect lists the owned pack again; gems stay at 50, not 100.
        Play.Do("network off", "wait 5", "network on", "wait 5");     // the store lists owned packs again on reconnect
        Assert.Equal(50, Play.Saved("Player_Gems"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // New lifetime offerwall credits become gems once, polled every 4 s outside a run.
    [Fact]
    public void OfferwallCreditsBecomeGemsOnce()
    {
        // The credits are set before the first poll runs.
        Play.Boot(() => Supersonic.Agent.TotalCredits = 30);
        Play.Do("wait 5");
        Assert.Equal(30, Play.Saved("Player_Gems"));
        Assert.Equal("30", Play.Text("MainM_Gems"));
        Play.Do("wait 8", "tap StartBtn", "wait 1");
        // Raised during a run: the extra 15 wait until the run ends.
        Supersonic.Agent.TotalCredits = 45;
        Play.Do("wait 5");
        Assert.Equal(30, Play.Saved("Player_Gems"));              // credited once, and not during a run
        Play.Do("wait 5", "tap SkipBtn", "wait 5");
        // 30 + 15 = 45; "SS Gems" holds the credits already taken, so an unchanged total adds
        // nothing.
        Assert.Equal(45, Play.Saved("Player_Gems"));
        Assert.Equal(45, PlayerPrefs.GetInt("SS Gems"));
    }

    // The game-service buttons need a connection; signed out they ask to sign in (15, 13), signed in they act.
    [Fact]
    public void GameServiceButtonsNeedSignIn()
    {
        Play.Boot();
        Play.Do("tap MainM_Leaderboards", "wait 1");
        // Offline, the button opens no popup at all.
        Assert.False(Shown("Popup_15"));
        Play.Do("network on", "wait 5");
        foreach (string b in new[] { "MainM_Leaderboards", "MainM_Achievements", "MainM_GiftBox", "MainM_Quests", "MainM_Invite" })
        {
            Play.Do("tap " + b, "wait 1");
            Assert.True(Shown("Popup_15"), b);
            Play.Do("tap CloseBtn", "wait 1");
        }
        Play.Do("tap MainM_SignIn", "wait 1");
        Assert.True(Shown("Popup_13"));
        Play.Do("tap CloseBtn", "wait 1");
        Play.Get<AndroidNativeReciverJs>("InAppControl").gameServiceSigned = true;
        StringWriter log = new StringWriter();
        TextWriter stdout = Console.Out;
        // Console output is captured to check which service the signed-in buttons reached.
        Console.SetOut(log);
        Play.Do("tap MainM_Leaderboards", "wait 1", "tap MainM_Quests", "wait 1", "tap MainM_SignIn", "wait 1");
        Console.SetOut(stdout);
        // Carriage returns are stripped so the expected newline matches on any platform.
        Assert.Contains("Play Games: leaderboards\nPlay Games: quests", log.ToString().Replace("\r", ""));
        Assert.True(Shown("Popup_14"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // Banner after a run, hidden on continue; interstitial on a death with tasks left and on quitting a run.
    [Fact]
    public void AdsAfterRunsAndOnQuit()
    {
        Play.Boot();
        RunAndSkip();
        Assert.True(Ads().BannerShown);
        // The level 1 tutorial tasks are still unfinished, so this death asks for one
        // interstitial.
        Assert.Equal(1, Ads().InterstitialsAsked);
        Play.Do("tap StartBtn", "wait 1");                  // continue: back to the main menu
        Assert.False(Ads().BannerShown);
        // Quitting through the pause menu asks for a second interstitial, and no banner is shown.
        Play.Do("tap StartBtn", "wait 2", "tap PauseBtn", "wait 1", "tap Pause_Menu", "wait 1", "tap Confirm_Yes", "wait 3");
        Assert.False(GameInfo.SessionInProgress || Ads().BannerShown);
        Assert.Equal(2, Ads().InterstitialsAsked);
        Assert.Empty(EngineHost.Exceptions);
    }
}
