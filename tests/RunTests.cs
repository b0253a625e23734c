using UnityEngine;
using Xunit;

// The run: coin levels by soul-value level and distance; a missed fork kills, a turn goes on.
public class RunTests
{
    static Core_CoinControlSc Coins(int soulLevel, float distance)
    {
        EngineHost.Reset();
        GameObject sc = new GameObject("SceneControl");
        Core_SesStatControlSc sst = sc.AddComponent<Core_SesStatControlSc>();
        Core_BoostDataSc bd = new GameObject("BoostData").AddComponent<Core_BoostDataSc>();
        bd.PickUpData = new PickUpData[6];
        for (int i = 0; i < 6; i++) bd.PickUpData[i] = new PickUpData();
        bd.PickUpData[4].CurrentLevel = soulLevel;
        new GameObject("TutorialControl");
        new GameObject("BirdPool");
        new GameObject("GameControls").AddComponent<Core_ControlsSc>();
        Core_CoinControlSc c = new GameObject("CoinControl").AddComponent<Core_CoinControlSc>();
        c.c_PatternLevel1 = new[] { 2, 3 };
        c.c_PatternLevel2 = new[] { 4, 5, 6 };
        c.Start();
        sst.Distance = distance;
        return c;
    }

    [Theory]
    [InlineData(0, 5000f, 1, 1)]
    [InlineData(1, 2000f, 1, 1)]
    [InlineData(1, 2001f, 2, 3)]
    [InlineData(2, 1500f, 1, 1)]
    [InlineData(3, 1001f, 2, 3)]
    [InlineData(4, 1000f, 1, 1)]
    [InlineData(4, 1500f, 2, 3)]
    [InlineData(4, 2001f, 4, 5)]
    [InlineData(5, 1200f, 2, 3)]
    [InlineData(5, 1501f, 4, 5)]
    public void CoinLevelFollowsSoulLevelAndDistance(int soulLevel, float distance, int first, int second)
    {
        Core_CoinControlSc c = Coins(soulLevel, distance);
        Assert.Equal(first, c.GetCoinLevel());
        Assert.Equal(second, c.GetCoinLevel());
    }

    static Core_CharacterControllerSc StartRun()
    {
        Scene.Build("keyboard");
        GameInfo.SessionInProgress = false;
        PlayerPrefs.SetInt("InroDone", 1);
        for (int i = 0; i < 40; i++) EngineHost.Frame(0.1f);
        EngineHost.Tap(GameObject.Find("StartBtn"));
        for (int i = 0; i < 60; i++) EngineHost.Frame(1 / 30f);
        Assert.True(GameInfo.SessionInProgress);
        return GameInfo.PlayerSc;
    }

    [Fact]
    public void MissedForkKillsAndOpensTheResurrectionWindow()
    {
        Core_CharacterControllerSc cc = StartRun();
        Core_GeneratorSc gc = GameObject.Find("GeneratorControl").GetComponent<Core_GeneratorSc>();
        for (int i = 0; i < 1200 && !cc.Dead; i++) EngineHost.Frame(1 / 30f);
        Assert.True(cc.Dead);
        Assert.True(cc.PathDist > gc.Fork.PathStart + gc.Fork.Length);
        Assert.True(GameObject.Find("Gui_RessurectWindow").GetComponent<Menu_GuiRessurectSc>().MenuActive);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TurnAtTheForkRunsOnInTheNewHeading()
    {
        Core_CharacterControllerSc cc = StartRun();
        Core_GeneratorSc gc = GameObject.Find("GeneratorControl").GetComponent<Core_GeneratorSc>();
        Core_SesStatControlSc sst = GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
        for (int i = 0; i < 1200 && cc.Turns == 0; i++)
        {
            if (gc.Fork && gc.Fork.PathStart + gc.Fork.Length - cc.PathDist < 0.2f) EngineHost.HoldKey(KeyCode.E);
            EngineHost.Frame(1 / 30f);
        }
        for (int i = 0; i < 30; i++) EngineHost.Frame(1 / 30f);
        Assert.False(cc.Dead);
        Assert.Equal(90f, cc.transform.eulerAngles.y, 1);
        Assert.True(sst.Distance > 10);
        Assert.Empty(EngineHost.Exceptions);
    }
}
