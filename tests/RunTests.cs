/*
 * Checks how Core_CoinControlSc picks coin levels and how an armed pick-up keeps its type. Coins
 * builds a minimal scene by hand: it sets the soul-value level in slot 4 of six pick-up entries,
 * adds the named objects and the coin control, calls Start, and only then sets the distance. The
 * pick-up test instead uses a full run started through RunPlayTests.Start.
 */
using UnityEngine;
using Xunit;

// The run: coin levels by soul-value level and distance; the armed pick-up.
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
        // Only slot 4 is set; the other five entries keep their defaults.
        bd.PickUpData[4].CurrentLevel = soulLevel;
        new GameObject("TutorialControl");
        new GameObject("BirdPool");
        new GameObject("GameControls").AddComponent<Core_ControlsSc>();
        Core_CoinControlSc c = new GameObject("CoinControl").AddComponent<Core_CoinControlSc>();
        // The expected coin levels in the theory come from these arrays: 2 then 3 from the first,
        // 4 then 5 from the second.
        c.c_PatternLevel1 = new[] { 2, 3 };
        c.c_PatternLevel2 = new[] { 4, 5, 6 };
        c.Start();
        // Set after Start, so it is the distance that GetCoinLevel reads.
        sst.Distance = distance;
        return c;
    }

    /// <summary>
    /// Two calls in a row give successive values. For example, soul level 4 at 1000 m gives 1,1, at
    /// 1500 m gives 2,3, and at 2001 m gives 4,5. Higher soul levels reach a pattern at shorter
    /// distances: level 1 needs more than 2000 m, level 5 needs only 1200 m.
    /// </summary>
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

    // A pick-up armed but not yet placed keeps its type when the next draw is "none".
    [Fact]
    public void ArmedPickUpKeepsItsTypeWhenTheNextDrawIsNone()
    {
        RunPlayTests.Start(2, 0);
        Core_PickUpMasterSc p = Play.Get<Core_CoinControlSc>("CoinControl").PickUpM;
        // Arming with Shield succeeds; the following draw of None returns false and must not clear
        // the armed type.
        Assert.True(p.PrepereSpawn((int)PickUpType.Shield));
        Assert.False(p.PrepereSpawn((int)PickUpType.None));
        // Placing the pick-up on the player and activating it lets one frame collect it, which
        // gives a shield.
        p.transform.position = GameInfo.PlayerT.position;
        p.gameObject.SetActive(true);
        Play.Do("wait 0.033");
        Assert.True(GameInfo.PlayerSc.Boost_Shield > 0);
        Assert.Empty(EngineHost.Exceptions);
    }
}
