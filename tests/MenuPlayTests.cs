/*
 * Play.Boot starts the game, first running an optional setup callback that writes prefs or sets
 * the store and sign-in outcomes, and it can also start the intro. Play.Do then plays scripted
 * steps: taps on named objects, swipes, and waits given in seconds. The tests read results through
 * the named objects: Play.Text for texts, Play.Get for components, and Play.Saved and PlayerPrefs
 * for stored values. Expected counter texts go through N so they match the game's digit grouping.
 */
using UnityEngine;
using Xunit;

// Boot, migration, intro, choosing and buying characters, menu motion.
public class MenuPlayTests
{
    /// <summary>
    /// The n0 format uses the current culture's group separator, so 1234 becomes "1,234" under
    /// en-US, and the expected texts follow the machine's culture.
    /// </summary>
    static string N(int v) { return v.ToString("n0"); }

    static void Player(int souls, int gems, int level = 1)
    {
        // Player also sets KarnelSd to 1; the migration test boots without this key and sees the
        // legacy counters moved.
        PlayerPrefs.SetInt("KarnelSd", 1);
        Play.Save("Player_Souls", souls); Play.Save("Player_Gems", gems); Play.Save("Player_Level", level);
    }

    // Boot on a later launch: counters, level, last character with its boost slots, menu music, no intro.
    [Fact]
    public void BootShowsTheMainMenuWithTheLastCharacter()
    {
        // Owning Bear and saving lastCharacter as 1 should bring Bear back as active character 1.
        Play.Boot(() => { Player(1234, 7, 3); PlayerPrefs.SetInt("Char_Bear", 1); PlayerPrefs.SetInt("lastCharacter", 1); });
        Assert.Equal(N(1234), Play.Text("MainM_Souls"));
        Assert.Equal("7", Play.Text("MainM_Gems"));
        Assert.Equal("Lv 3", Play.Text("LevelText"));
        Assert.Equal(1, Play.Get<Core_CharacteReaderSc>("CharacterReader").ActiveChar);
        Assert.Equal(BoostPower.ShieldBoost, Play.Get<Core_CharacterControllerSc>("CharacterController").ActiveBoostPowers[0]);
        // Bear opens the second boost slot and keeps the third one closed.
        Assert.True(Play.Get<Collider>("BoostBtn_2").enabled);
        Assert.False(Play.Get<Collider>("BoostBtn_3").enabled);
        // A character already owned shows an empty price.
        Assert.Equal("", Play.Text("Price"));
        Assert.NotNull(Play.Find("MenuMesh"));
        Assert.Null(Play.Find("IntroSystem"));
        // AudioSource.Play sets isPlaying only when a clip is assigned, so this also shows that
        // the menu music received a clip.
        Assert.True(Sound.SD.MenuMusic.isPlaying);
        Assert.Empty(EngineHost.Exceptions);
    }

    // Legacy counters become the encrypted ones once; too many souls reset to 0.
    [Fact]
    public void FirstRunMovesLegacyCountersOnce()
    {
        // Two million legacy souls end up as 0, while 250 gems and level 4 move over unchanged.
        Play.Boot(() => { PlayerPrefs.SetInt("Global Souls", 2000000); PlayerPrefs.SetInt("Global Gems", 250); PlayerPrefs.SetInt("lvl", 4); });
        Assert.Equal(0, Play.Saved("Player_Souls"));
        Assert.Equal(250, Play.Saved("Player_Gems"));
        Assert.Equal(4, Play.Saved("Player_Level"));
        Assert.Equal("250", Play.Text("MainM_Gems"));
        Assert.Equal("Lv 4", Play.Text("LevelText"));
        // After the legacy gems change to 900, a second FirstRun must not copy them again.
        PlayerPrefs.SetInt("Global Gems", 900);
        Play.Get<Menu_MainSc>("MenuControl").FirstRun();
        Assert.Equal(250, Play.Saved("Player_Gems"));
    }

    // First launch: the intro blocks buttons, shows both captions, then removes itself and signs in.
    [Fact]
    public void IntroPlaysOnceThenSignsIn()
    {
        AndroidNativeReciverJs an = null;
        // The callback runs before the boot, so the sign-in outcome is set before the intro can
        // ask for it.
        Play.Boot(() => { an = Play.Get<AndroidNativeReciverJs>("InAppControl"); an.SignInSucceeds = true; }, intro: true);
        Assert.True(GameInfo.BtnBlock);
        Assert.StartsWith("An ancient evil", Play.Text("IntroText"));
        // Taps are blocked during the intro, so the next-character tap leaves character 0 active.
        Play.Do("tap MainM_NextChar", "wait 9");
        Assert.Equal(0, Play.Get<Core_CharacteReaderSc>("CharacterReader").ActiveChar);
        Assert.StartsWith("Help the Spirit", Play.Text("IntroText"));
        // About 9 s in, the intro has not signed in yet; 6 s later, at 15 s, it has removed itself
        // and signed in.
        Assert.False(an.gameServiceSigned);
        Play.Do("wait 6");
        Assert.Null(Play.Find("IntroSystem"));
        Assert.False(GameInfo.BtnBlock);
        Assert.True(an.gameServiceSigned);
        Assert.Equal(1, PlayerPrefs.GetInt("InroDone"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // Swipe and buttons change the character (wrapping), its boost, slots, avatar and altar flash.
    [Fact]
    public void SwipesAndButtonsChangeTheCharacter()
    {
        Play.Boot();
        Core_CharacteReaderSc cr = Play.Get<Core_CharacteReaderSc>("CharacterReader");
        // A left swipe moves to the next character, from 0 to 1.
        Play.Do("swipe left");
        Assert.Equal(1, cr.ActiveChar);
        Assert.True(Play.Get<Renderer>("Fx_Altar").enabled);
        Assert.Equal(BoostPower.ShieldBoost, Play.Get<Core_CharacterControllerSc>("CharacterController").ActiveBoostPowers[0]);
        Assert.True(Play.Get<Collider>("BoostBtn_2").enabled);
        // Bear is not owned in this boot, so its price of 5000 souls shows, written without a
        // group separator.
        Assert.Equal("5000", Play.Text("Price"));
        Play.Do("wait 1");
        // The avatar texture is checked only after the one-second wait.
        Assert.Equal("Avatar_Bear", Play.Get<Renderer>("MainM_Avatar").material.GetTexture("_MainTex").name);
        // Two previous-character taps from 1 wrap around, from 1 to 0 and then from 0 to 3.
        Play.Do("tap MainM_PrevChar", "wait 1", "tap MainM_PrevChar", "wait 1");
        Assert.Equal(3, cr.ActiveChar);
        // A right swipe moves back one, from 3 to 2.
        Play.Do("swipe right");
        Assert.Equal(2, cr.ActiveChar);
        Assert.Empty(EngineHost.Exceptions);
    }

    // Buy Bear with souls and Owl with gems; Wolf goes to the store: unpaid it stays locked, paid it unlocks.
    [Fact]
    public void LockedCharactersAreBoughtWithSoulsGemsOrTheStore()
    {
        // InternetReachabilityVerifier answers from Application.internetReachability, which
        // EngineHost.Reset sets to NotReachable, so this boot turns the network on.
        Play.Boot(() => { Player(6000, 50); Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork; });
        Core_CharacteReaderSc cr = Play.Get<Core_CharacteReaderSc>("CharacterReader");
        // Bear costs 5000 souls, so 6000 - 5000 leaves 1000.
        Play.Do("tap MainM_NextChar", "wait 1", "tap StartBtn", "wait 3");
        Assert.Equal(1, PlayerPrefs.GetInt("Char_Bear"));
        Assert.Equal(1000, Play.Saved("Player_Souls"));
        Assert.Equal(N(1000), Play.Text("MainM_Souls"));
        Play.Do("tap MainM_NextChar", "wait 1", "tap StartBtn", "wait 2");
        Assert.True(cr.CharacterData[2].Bought);
        // Owl is paid in gems, and 50 gems become 45.
        Assert.Equal(45, Play.Saved("Player_Gems"));
        // Wolf goes to the store, and while PurchaseSucceeds is still false it stays locked.
        Play.Do("tap MainM_NextChar", "wait 3", "tap StartBtn", "wait 2");
        Assert.False(cr.CharacterData[3].Bought);
        Assert.Equal(0, PlayerPrefs.GetInt("Char_Wolf"));
        // Once the purchase is set to succeed, the same button unlocks Wolf and stores Char_Wolf.
        Play.Get<AndroidNativeReciverJs>("InAppControl").PurchaseSucceeds = true;
        Play.Do("tap StartBtn", "wait 2");
        Assert.True(cr.CharacterData[3].Bought);
        Assert.Equal(1, PlayerPrefs.GetInt("Char_Wolf"));
        Assert.Empty(EngineHost.Exceptions);
    }

    // Menu roots slide in, the gem counter counts up, the altar glow pulses, the menu camera sways.
    [Fact]
    public void MenuElementsMoveAndCountersCount()
    {
        Play.Boot();
        Transform bottom = Play.Find("MainM_Bottom").transform, cam = Play.Find("CamFix").transform;
        SpriteRenderer glow = Play.Get<SpriteRenderer>("MainM_AltarGlow");
        // These starting values are compared against the same objects after the wait.
        float y = bottom.position.y, angle = cam.eulerAngles.y, alpha = glow.color.a;
        // Supersonic.Agent.getOfferwallCredits reports TotalCredits to UpdateSSGems one frame
        // after it is called, which gives the gem counter 5000 to count toward.
        Supersonic.Agent.TotalCredits = 5000;
        Play.Do("wait 3.5");
        Assert.True(bottom.position.y > y);
        Assert.NotEqual(angle, cam.eulerAngles.y);
        Assert.NotEqual(alpha, glow.color.a);
        // After 3.5 s the counter is partway, past 0 but short of 5000; 2 s later it shows the
        // full value.
        Assert.NotEqual("0", Play.Text("MainM_Gems"));
        Assert.NotEqual(N(5000), Play.Text("MainM_Gems"));
        Play.Do("wait 2");
        Assert.Equal(N(5000), Play.Text("MainM_Gems"));
    }
}
