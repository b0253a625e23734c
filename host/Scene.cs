/*
 * Builds the whole game scene in code. Build resets the host and every public static of GameInfo,
 * and lets the caller seed stored state. It then creates cameras, audio, controllers, road and
 * pick-up templates, data tables, menus, popups and the in-run GUI, filling each component's
 * fields by direct assignment. Last, it calls EngineHost.LoadScene. The private helpers make named
 * objects under a parent, each with a local position, identity rotation and unit scale, and attach
 * components, labels, buttons, curves and named textures. Objects that start hidden go through
 * Off. Templates go through EngineHost.Prefab, and icons are registered by resource path.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The host's part of the game: what Unity's scene file holds (objects, components, inspector values, prefabs, resources).
public static class Scene
{
    static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0)
    {
        GameObject g = new GameObject(name);
        // The implicit bool test skips a null parent, so the object stays at the scene root.
        // Parenting before setting the local values makes them relative to that parent.
        if (parent) g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y, z);
        g.transform.localRotation = Quaternion.identity;
        g.transform.localScale = Vector3.one;
        return g;
    }
    /// <summary>
    /// AddComponent(Type) returns Component, so the result is cast back to the requested type.
    /// </summary>
    static T Add<T>(GameObject g) where T : Component { return (T)g.AddComponent(typeof(T)); }
    static T Add<T>(string name, Transform p, float x = 0, float y = 0, float z = 0) where T : Component { return Add<T>(Go(name, p, x, y, z)); }
    static Transform Tr(string name, Transform p, float x = 0, float y = 0, float z = 0) { return Go(name, p, x, y, z).transform; }
    /// <summary>
    /// A bare Renderer with no mesh or material assigned; only its name and position carry meaning.
    /// </summary>
    static Renderer Rd(string name, Transform p, float x = 0, float y = 0, float z = 0) { return Add<Renderer>(name, p, x, y, z); }
    static TextMesh Tx(string name, Transform p, string text, float x = 0, float y = 0, float z = 0)
    {
        TextMesh t = Add<TextMesh>(name, p, x, y, z);
        // Each label gets its own Renderer on the same object, so GetComponent<Renderer>() on a
        // label finds one; the BoostCostGem label in the slot template relies on this.
        Add<Renderer>(t.gameObject);
        t.text = text;
        return t;
    }
    static T Btn<T>(string name, Transform p, float x = 0, float y = 0, float z = 0) where T : Component
    {
        GameObject g = Go(name, p, x, y, z);
        Add<Renderer>(g);
        // Every button is one object holding a Renderer, a 0.2 x 0.2 x 0.2 collider and the
        // requested component, added in that order.
        Add<Collider>(g).size = new Vector3(0.2f, 0.2f, 0.2f);
        return Add<T>(g);
    }
    /// <summary>
    /// The common case: a plain Menu_BtnSc with z left at 0.
    /// </summary>
    static Menu_BtnSc Btn(string name, Transform p, float x = 0, float y = 0) { return Btn<Menu_BtnSc>(name, p, x, y); }
    static AnimationCurve Cv(params float[] tv)
    {
        AnimationCurve c = new AnimationCurve();
        // Arguments are read as time, value pairs, so Cv(0, 0.1f, 1, 0.8f) adds keys (0, 0.1) and
        // (1, 0.8). The count must be even, because an odd count makes tv[i + 1] throw
        // IndexOutOfRangeException.
        for (int i = 0; i < tv.Length; i += 2) c.AddKey(tv[i], tv[i + 1]);
        return c;
    }
    /// <summary>
    /// A 4 x 4 texture identified only by the name it is given.
    /// </summary>
    static Texture2D Tex(string name) { Texture2D t = new Texture2D(4, 4); t.name = name; return t; }
    /// <summary>
    /// The lambda's cast widens each Texture2D to Texture, for fields typed as Texture[].
    /// </summary>
    static Texture[] Texs(params string[] names) { return Array.ConvertAll(names, n => (Texture)Tex(n)); }
    /// <summary>
    /// Returns the object it deactivates, so it can wrap a creation or an assignment.
    /// </summary>
    static GameObject Off(GameObject g) { g.SetActive(false); return g; }
    /// <summary>
    /// The resource path doubles as the texture's name.
    /// </summary>
    static void Icon(string path) { EngineHost.RegisterResource(path, Tex(path)); }
    static string[] Lv(string fmt, int n, float a, float b)
    {
        string[] s = new string[n];
        // Fills n labels from the series a + b * i. For example, Lv("Magnet lasts {0} s", 9, 6, 2)
        // gives 6, 8, … 22 s.
        for (int i = 0; i < n; i++) s[i] = string.Format(fmt, a + b * i);
        return s;
    }
    static Menu_ObjectiveDisplaySc Objective(string name, Transform p, float y)
    {
        Menu_ObjectiveDisplaySc o = Add<Menu_ObjectiveDisplaySc>(name, p, 0, y);
        // Message sits at the display's origin and Counter one unit to its right. Both start
        // empty.
        o.Message = Tx(name + "_Task", o.transform, "");
        o.Counter = Tx(name + "_Count", o.transform, "", 1);
        return o;
    }
    static Transform Ticket(string name, Transform p, float x = 0, float y = 0)
    {
        // One layout serves both the six pick-up status holders and the reward template: objective
        // text and its shadow 0.1 below, and the level plane and text at (0.05, 0.05).
        Transform t = Rd(name, p, x, y).transform;
        Tx("ObjectiveText", t, "", 0, -0.1f); Tx("ObjectiveTextShadow", t, "", 0, -0.1f);
        Rd("LevelPlane", t, 0.05f, 0.05f); Tx("LevelText", t, "", 0.05f, 0.05f);
        return t;
    }

    // The in-run offer menus: menu k has k+1 options, a cancel button and two edge pieces.
    static Gui_InRunInappSc InApp(string name, Camera cam)
    {
        // Parented to the given camera, 0.8 in front of it. Build calls this once for the menu
        // camera and once for the GUI camera, so each has its own three menus.
        Gui_InRunInappSc g = Add<Gui_InRunInappSc>(name, cam.transform, 0, 0, 0.8f);
        g.Cam = cam;
        g.btnMats = new Material[] { new Material(), new Material(), new Material() };
        g.SourceScale = Tr("InApp_Scale", g.transform, 0, 0.1f);
        g.InAppMenus = new InAppMenu[3];
        for (int k = 0; k < 3; k++)
        {
            Transform r = Tr("InApp_Menu" + (k + 1), g.transform);
            // Arrays sized k + 1 give menu index k options 0 to k. So InApp_Menu1 has one option
            // and InApp_Menu3 has three.
            InAppMenu m = g.InAppMenus[k] = new InAppMenu { Root = r.gameObject, MenuText = new TextMesh[k + 1], MenuBtn = new Menu_BtnSc[k + 1] };
            m.HeaderText = Tx("InApp_Header", r, "Special offer", 0, 0.3f);
            m.ScalebleElements = new Transform[] { Rd("InApp_EdgeL", r, -1).transform, Rd("InApp_EdgeR", r, 1).transform };
            for (int i = 0; i <= k; i++)
            {
                // Rows step down by 0.2 from y 0.15: option i sits at 0.15 - 0.2i (0.15, -0.05,
                // -0.25). Its text is at x -0.5 and its button at x 0.8 on the same row.
                m.MenuText[i] = Tx("InApp_Text" + (i + 1), r, "", -0.5f, 0.15f - 0.2f * i);
                Tx("SubrText", m.MenuText[i].transform, "");
                m.MenuBtn[i] = Btn("InApp_Btn" + (i + 1), r, 0.8f, 0.15f - 0.2f * i);
                Tx("btnText", m.MenuBtn[i].transform, "");
            }
            m.CancelBtn = Btn("InApp_Cancel", r, 1.2f, 0.3f);
            // All three menus start inactive.
            Off(r.gameObject);
        }
        return g;
    }

    // `saved`: what earlier launches left in PlayerPrefs, there before the scene awakes.
    public static void Build(string input, Action saved = null)
    {
        EngineHost.Reset();
        // Runs after the host reset and before any object of the scene is created.
        if (saved != null) saved();
        // the game's statics forget the last scene too
        foreach (FieldInfo f in typeof(GameInfo).GetFields()) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
        // Set back to 1 after the blanket reset above would have left it at zero.
        GameInfo.TimeFlow = 1;
        // This counter lives outside GameInfo, so the reflection loop does not reach it and it is
        // reset here.
        Supersonic.Agent.TotalCredits = 0;
        // cameras
        Camera mainCam = Add<Camera>("Main Camera", null, 0, 0.4f, -1.2f);
        mainCam.fieldOfView = 60;
        Add<Core_CameraSc>(mainCam.gameObject);
        Camera menuCam = Add<Camera>("Menu Camera", null, 0, 0, -50);
        Camera guiCam = Add<Camera>("GuiCamera", null, 0, 0, -100);
        menuCam.orthographic = guiCam.orthographic = true;
        menuCam.orthographicSize = guiCam.orthographicSize = 1;
        Transform M = menuCam.transform, G = guiCam.transform;

        // audio, singletons, services
        Sound snd = Add<Sound>("Sound", null);
        // Each source is a child of Sound with a new AudioClip already assigned.
        Func<string, AudioSource> src = n => { AudioSource a = Add<AudioSource>(n, snd.transform); a.clip = new AudioClip(); return a; };
        snd.MenuMusic = src("MenuMusic"); snd.RunMusic = src("RunMusic"); snd.InAppMini = src("InAppMini");
        snd.Loops = new AudioSource[] { src("WindLoop"), src("BoostLoop") };
        ChallengeController chc = Add<ChallengeController>("ChallengeController", null);
        chc.subTaskChanceFactor = Cv(0, 0.1f, 1, 0.8f);
        chc.globalTaskChanceFactor = Cv(0, 0.2f, 1, 0.6f);
        // Six curves, each ending at 1 at time 1. The fourth starts at 0.2, the sixth at 0.15 and
        // the rest at 0.05.
        chc.challengeGrovFactors = new AnimationCurve[] { Cv(0, 0.05f, 1, 1), Cv(0, 0.05f, 1, 1), Cv(0, 0.05f, 1, 1), Cv(0, 0.2f, 1, 1), Cv(0, 0.05f, 1, 1), Cv(0, 0.15f, 1, 1) };
        Add<CommercialController>("CommercialController", null);
        Add<Notification>("Notification", null);
        Add<AnalyticsSc>("Analytics", null);
        Go("AndroidNative", null);

        // the runner, the road, coins
        Core_ControlsSc ctl = Add<Core_ControlsSc>("GameControls", null);
        // Any other input, null included, selects keyboard.
        ctl.ActiveInput = input == "tablet" ? ControlInput.Tablet : input == "gamepad" ? ControlInput.Gamepad : ControlInput.Keyboard;
        ctl.TurnDistance = 0.4f; ctl.SlidingTime = 0.6f; ctl.ZSmooth = Cv(0, 0.5f, 1, 1);
        Core_CharacterControllerSc cc = Add<Core_CharacterControllerSc>("CharacterController", null);
        Transform pivot = Tr("CamPivot", cc.transform, 0, 0.35f, -0.6f);
        pivot.localEulerAngles = new Vector3(20, 0, 0);
        Add<Core_CharacterSubSc>("CharacterSubController", null, 0, 0.1f, 0);
        Core_PoolSc pool = Add<Core_PoolSc>("PoolControl", null);
        // Makes a tile template: a Tile, a Renderer and options of Length 1. It can add
        // PickUpSpawn and SoulShardPos markers and a BirdPos marker, then hands the object to
        // EngineHost.Prefab and returns the result's transform.
        Func<string, bool, bool, Transform> tile = (n, pick, bird) =>
        {
            GameObject t = Go(n, null);
            Add<Tile>(t); Add<Renderer>(t);
            Add<Core_TileSetOptionsSc>(t).Length = 1;
            if (pick) { Tr("PickUpSpawn", t.transform, 0, 0.05f, 0.5f); Tr("SoulShardPos", t.transform, 0, 0.1f, 0.8f); }
            if (bird) Tr("BirdPos", t.transform, 0.15f, 0, 0.5f);
            return EngineHost.Prefab(t).transform;
        };
        // Only Tile_Road gets pick-up spawn markers, and only Tile_Trees gets a bird position.
        pool.StraightTiles = new Transform[] { tile("Tile_Road", true, false), tile("Tile_Trees", false, true), tile("Tile_Plain", false, false) };
        pool.ForkTiles = new Transform[] { tile("Tile_Fork", false, false) };
        Add<Core_GeneratorSc>("GeneratorControl", null);
        Core_CoinControlSc coins = Add<Core_CoinControlSc>("CoinControl", null);
        GameObject coin = Go("Coin", null);
        Add<Core_CoinSc>(coin);
        // The coin's renderer is a child named CoinMesh, while the shard below carries its
        // Renderer on the root.
        Rd("CoinMesh", coin.transform);
        coins.CoinPref = EngineHost.Prefab(coin).transform;
        GameObject shard = Go("SoulShard", null);
        Add<Core_SoulShardSc>(shard); Add<Renderer>(shard);
        coins.ShardPref = EngineHost.Prefab(shard).transform;
        coins.PickUpM = Add<Core_PickUpMasterSc>("PickUp", null);
        // The pick-up master is deactivated first, and its Renderer is added to the already
        // inactive object.
        Add<Renderer>(Off(coins.PickUpM.gameObject));
        coins.CoinDispence_Distanse = 0.06f; coins.CoinDispence_RotSpeed = 180; coins.CoinDispence_CurveAffectRot = true;
        coins.CoinDispence_SpinDifference = 15;
        coins.c_PatternLevel1 = new int[] { 1, 2, 1, 2, 2 };
        coins.c_PatternLevel2 = new int[] { 2, 3, 2, 3, 3 };
        BirdPoolSc birds = Add<BirdPoolSc>("BirdPool", null);
        GameObject bird = Go("Bird", null);
        Add<Renderer>(bird);
        birds.BirdPref = EngineHost.Prefab(bird).transform;
        Add<Core_ObjectiveTrackerSc>("ObjectivesTracker", null);
        Core_TutorialControlSc tut = Add<Core_TutorialControlSc>("TutorialControl", null);
        Add<ShaderWarmUpSc>("ShaderWarmup", null);

        // boosts (BoostPower order) and pick-ups (Magnet, Shield, SuperRun, BoostBonus, soul value, multiplier)
        Core_BoostDataSc bd = Add<Core_BoostDataSc>("BoostData", null);
        // Five items per boost, in BoostPower order: name, description, reward text, price and
        // whether the price is in gems. Prices must be int literals, because the (int) unboxing
        // below throws InvalidCastException on any other boxed type. Row 0 is blank.
        object[] boosts = {
            "", "", "", 0, false,
            "Soul Bonus", "Souls rain on the beast", "New ability: Soul Bonus", 500, false,
            "Score Bonus", "Extra score in beast form", "New ability: Score Bonus", 750, false,
            "Shield", "Survive one crash", "New ability: Shield", 1000, false,
            "Magnet", "Souls fly to you", "New ability: Magnet", 1000, false,
            "Spirit Run", "Run on spirit roads", "New ability: Spirit Run", 3, true,
            "Recharge", "One more beast form", "New ability: Recharge", 1500, false,
            "Speed Drop", "Slow down the run", "New ability: Speed Drop", 2000, false };
        // The count 8 must match the table's rows (40 items / 5). A ninth row would be ignored,
        // and a missing row throws on indexing.
        for (int i = 0; i < 8; i++)
        {
            BoostData b = new BoostData { Name = (string)boosts[i * 5], Discrition = (string)boosts[i * 5 + 1], RewardDiscrition = (string)boosts[i * 5 + 2],
                Price = (int)boosts[i * 5 + 3], GemPrice = (bool)boosts[i * 5 + 4], BoostPower = (BoostPower)i };
            // Row 0 gets no texture or icon. For the others, the texture name is the enum member's
            // name for i, registered under Menu/BoostIcons/.
            if (i > 0) { b.BoostTexture = ((BoostPower)i).ToString(); Icon("Menu/BoostIcons/" + b.BoostTexture); }
            bd.BoostData.Add(b);
        }
        bd.PickUpData = new PickUpData[] {
            new PickUpData { Name = "Magnet", Texture = "PU_Magnet", LevelDiscr = Lv("Magnet lasts {0} s", 9, 6, 2) },
            new PickUpData { Name = "Shield", Texture = "PU_Shield", LevelDiscr = Lv("Shield lasts {0} s", 9, 6, 2) },
            new PickUpData { Name = "Super Run", Texture = "PU_SuperRun", LevelDiscr = Lv("Super Run lasts {0} s", 9, 6, 2) },
            new PickUpData { Name = "Boost Bonus", Texture = "PU_BoostBonus", LevelDiscr = Lv("Boost pick-up level {0}", 9, 1, 1) },
            new PickUpData { Name = "Soul Value", Texture = "PU_SoulValue", LevelDiscr = Lv("Soul value level {0}", 9, 1, 1) },
            new PickUpData { Name = "Multiplier", Texture = "PU_Multiplier", LevelDiscr = Lv("Score multiplier x{0}", 9, 1, 1), Power = new int[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 } } };
        bd.GemRewardData = new PickUpData { Name = "Gems", Texture = "PU_Gems" };
        // Gems are registered on their own, because GemRewardData is not part of PickUpData.
        foreach (PickUpData p in bd.PickUpData) Icon("Menu/BoostIcons/" + p.Texture);
        Icon("Menu/BoostIcons/PU_Gems");

        // characters: free, souls, gems, store
        Core_CharacteReaderSc cr = Add<Core_CharacteReaderSc>("CharacterReader", null);
        // Fox is owned from the start. Bear costs 5000 souls and Owl 5 gems. Wolf has no price
        // fields and is tied to the in-app id char_wolf, which the store listing adds separately
        // below.
        cr.CharacterData = new Character[] {
            new Character { Name = "Fox", Bought = true, BoostPower = BoostPower.MagnetBoost, BoostSlots = 1 },
            new Character { Name = "Bear", BoostPower = BoostPower.ShieldBoost, BoostSlots = 2, PriceType = CharacterPriceType.Souls, Price = 5000 },
            new Character { Name = "Owl", BoostPower = BoostPower.SoulBonus, BoostSlots = 2, PriceType = CharacterPriceType.Gems, Price = 5 },
            new Character { Name = "Wolf", BoostPower = BoostPower.InviRunBoost, BoostSlots = 3, AndroidInAppRefrence = "char_wolf", InAppRefrence = "char_wolf" } };
        // One avatar per character, in CharacterData order.
        cr.CharTextures = Array.ConvertAll(cr.CharacterData, c => Tex("Avatar_" + c.Name));

        // in-app packs and the store listing the billing stand-in answers with
        GameObject iap = Go("InAppControl", null);
        Core_InAppControlSc ipc = Add<Core_InAppControlSc>(iap);
        Add<InternetReachabilityVerifier>(iap);
        AndroidNativeReciverJs an = Add<AndroidNativeReciverJs>(iap);
        Add<GameServiceEventsSc>(iap);
        ipc.PredefinedInAppList = new List<InAppEntry>();
        ipc.LoadedInAppList = new List<InAppEntry>();
        ipc.CharactersInApp = new List<InAppEntry>();
        // Four items per pack: sku, amount, bonus text (empty for none) and price string. The loop
        // steps by 4, so the array length must stay a multiple of 4.
        object[] packs = { "gems_50", 50, "", "$0.99", "gems_150", 150, "20", "$2.49", "gems_500", 500, "100", "$6.99",
                           "soul_5000", 5000, "", "$0.99", "soul_15000", 15000, "2000", "$2.49", "soul_50000", 50000, "10000", "$6.99" };
        for (int i = 0; i < packs.Length; i += 4)
        {
            // Any sku not starting with "gems" counts as Souls.
            string sku = (string)packs[i], unit = sku.StartsWith("gems") ? "Gems" : "Souls";
            // DisplayTexture numbers packs 1 to 3 within each unit through i / 4 % 3 + 1. For
            // example, gems_150 (i 4) gives Gems_2 and soul_5000 (i 12) gives Souls_1. This holds
            // only while each unit has three packs in a row.
            InAppEntry e = new InAppEntry { ReferenceId = sku, AndroidReferenceId = sku, Value = (int)packs[i + 1], BonusString = (string)packs[i + 2],
                Type = unit == "Gems" ? InAppType.Gems : InAppType.Souls, DisplayTexture = unit + "_" + (i / 4 % 3 + 1) };
            e.Description = unit + " " + e.Value; // the offers read it back as "Buy <value> <unit>"
            // Gives "20 Gems free" for gems_150, and "A handful of gems" when the bonus is empty.
            e.SubDescription = e.BonusString.Length > 0 ? e.BonusString + " " + unit + " free" : "A handful of " + unit.ToLower();
            ipc.PredefinedInAppList.Add(e);
            // The listing title is the description plus " (Spirit Run)", e.g. "Gems 150 (Spirit
            // Run)". The price comes from the table.
            an.StoreListing.Add(new GoogleProductTemplate { SKU = sku, title = e.Description + " (Spirit Run)", description = e.SubDescription, price = (string)packs[i + 3] });
            Icon("Menu/InnAppIcons/" + e.DisplayTexture);
        }
        // char_wolf is only in the store listing; PredefinedInAppList holds the six packs, and
        // CharactersInApp stays empty.
        an.StoreListing.Add(new GoogleProductTemplate { SKU = "char_wolf", title = "Wolf (Spirit Run)", description = "Unlock the Wolf", price = "$1.99" });

        // scene control
        Core_SceneControlSc sc = Add<Core_SceneControlSc>("SceneControl", null);
        // SceneControl's object also carries the session-stat and level controllers.
        Add<Core_SesStatControlSc>(sc.gameObject);
        Add<Core_LevelControlSc>(sc.gameObject);
        sc.PlayerT = cc.transform;
        sc.Coin_PickUpDistance = 0.06f; sc.Coin_AnimTime = 0.3f;
        sc.ForceRoadMat = new Material();
        sc.ForceRoadMat.SetColor("_Color", new Color(0.5f, 0.8f, 1, 0));
        // The splash sits on the menu camera tree, 0.5 in front of it.
        sc.SSP = Add<MenuSplashScreen>("SplashScreen", M, 0, 0, 0.5f);
        Add<Renderer>(sc.SSP.gameObject);
        // BlendControl is placed on the GUI camera with its renderer disabled.
        Add<Renderer>(Add<BlendControlSc>("BlendControl", G, 0, 0, 0.5f).gameObject).enabled = false;

        // menu mesh (Resources "MenuMesh"): the altar scene with the camera animation and its pivot
        GameObject mesh = Go("MenuMesh", null);
        Animation camAnim = Add<Animation>("CamAnim", mesh.transform);
        // Clips are stored under the names BasePos and Switch, with lengths 1 and 2.
        camAnim.AddClip(new AnimationClip { length = 1 }, "BasePos");
        camAnim.AddClip(new AnimationClip { length = 2 }, "Switch");
        // The chain is CamAnim, then pyramid-camera-bone, then CamFix, which holds TemoCam and a
        // MenuCamPivot tilted 10 degrees.
        Transform camFix = Tr("CamFix", Tr("pyramid-camera-bone", camAnim.transform, 0, 0.3f, -1.2f));
        Add<TemoCam>(camFix.gameObject);
        Tr("MenuCamPivot", camFix).localEulerAngles = new Vector3(10, 0, 0);
        WaterFallAnimSc fall = Add<WaterFallAnimSc>("WaterFall", mesh.transform, 0, 0.5f, 2);
        Add<Renderer>(fall.gameObject);
        fall.Speed = 0.3f;
        // The whole MenuMesh tree, with the animation, camera chain and waterfall, is registered
        // as the resource.
        EngineHost.RegisterResource("MenuMesh", mesh);
        Add<Renderer>(Add<AltarFxSc>("Fx_Altar", null, 0, 0.1f, 0).gameObject).enabled = false;

        // the main menu (Menu Camera): MenuRootEl 0 bottom, 1 upper, 2 bottom buttons, 3 top (LevelText), 4 top buttons, 5 left, 6 right
        GameObject mc = Go("MenuControl", null);
        Menu_MainSc mm = Add<Menu_MainSc>(mc);
        Menu_SubMenuSc sub = Add<Menu_SubMenuSc>(mc);
        Add<Menu_BackPlateConfigSc>(mc);
        Add<Menu_StatMenuSc>(mc);
        string[] roots = { "MainM_Bottom", "MainM_Upper", "MainM_BottomBtns", "MainM_Top", "MainM_TopBtns", "MainM_Left", "MainM_Right" };
        // x, y pairs per root, all at z 1. For example, root 3 (top) is at (0, 0.7) and root 5
        // (left) at (-1.5, 0).
        float[] rootPos = { 0, -0.75f, 0, 0.85f, 0, -0.9f, 0, 0.7f, 0, 0.7f, -1.5f, 0, 1.5f, 0 };
        mm.MenuRootEl = new Transform[7];
        for (int i = 0; i < 7; i++) mm.MenuRootEl[i] = Tr(roots[i], M, rootPos[i * 2], rootPos[i * 2 + 1], 1);
        Transform[] R = mm.MenuRootEl;
        Tx("LevelText", R[3], "Lv 1", -0.2f);
        Add<Renderer>(Add<Menu_AvatarDisplaySc>("MainM_Avatar", R[3], 0.2f).gameObject);
        mm.SoulDisplayElements = new TextMesh[] { Tx("MainM_Souls", R[1], "0", -1.2f), Tx("MainM_Gems", R[1], "0", -0.6f) };
        Add<SpriteSineAnimation>(Add<SpriteRenderer>("MainM_AltarGlow", R[0], 0, 0.3f).gameObject).mAnimShift = 0.5f;
        Menu_StartArrowSc arrow = Btn<Menu_StartArrowSc>("StartBtn", R[0], 1.1f);
        arrow.ArrowTex = Texs("Arrow_Start", "Arrow_Continue", "Arrow_Short", "Arrow_Locked");
        arrow.IconTex = Texs("Icon_Soul", "Icon_Gem");
        Rd("SoulIcon", arrow.transform, -0.1f); Tx("Price", arrow.transform, "");
        string[] btns = { "", "MainM_PrevChar", "MainM_NextChar", "MainM_Level", "MainM_Score", "MainM_Shop", "MainM_Leaderboards",
                          "MainM_Achievements", "MainM_GiftBox", "MainM_Invite", "MainM_Quests", "MainM_SignIn", "MainM_FreeGems" };
        // Triples for buttons 1 to 12: root index into R, then x and y. Button i reads btnPos[3i -
        // 3 .. 3i - 1], so MainM_Level (i 3) goes on root 3 at (0.4, 0) and MainM_FreeGems (i 12)
        // on root 4 at (1, 0).
        float[] btnPos = { 5, 0, 0.3f, 6, 0, 0.3f, 3, 0.4f, 0, 2, -1.4f, 0, 4, 1.4f, 0, 5, 0, -0.2f, 5, 0, -0.4f, 5, 0, -0.6f, 6, 0, -0.2f, 6, 0, -0.4f, 6, 0, -0.6f, 4, 1, 0 };
        mm.MainMenuBtns = new Menu_BtnSc[13];
        // Button 0 is the start arrow itself: a Menu_BtnSc is added next to its Menu_StartArrowSc,
        // so btns[0] is never used.
        mm.MainMenuBtns[0] = Add<Menu_BtnSc>(arrow.gameObject);
        for (int i = 1; i < 13; i++)
            mm.MainMenuBtns[i] = Btn(btns[i], R[(int)btnPos[i * 3 - 3]], btnPos[i * 3 - 2], btnPos[i * 3 - 1]);
        Transform build = Tr("MainM_BoostBuild", R[0], -0.6f);
        mm.BoostBtns = new Menu_BoostBuildBtn[3];
        mm.BoostLocks = new GameObject[3];
        mm.BoostBP = new GameObject[4];
        // Four icons and BoostBP markers sit at x 0, 0.3, 0.6 and 0.9, but the loop continues past
        // i 4 before making a button. Buttons 1 to 3 sit at x 0.3i, over icon i + 1, and their
        // price pieces are numbered i + 1 (_2 to _4).
        for (int i = 1; i <= 4; i++)
        {
            float x = (i - 1) * 0.3f;
            Rd("BoostIcon_" + i, build, x);
            mm.BoostBP[i - 1] = Rd("BoostBP_" + (i - 1), build, x, -0.1f).gameObject;
            if (i == 4) continue;
            mm.BoostBtns[i - 1] = Btn<Menu_BoostBuildBtn>("BoostBtn_" + i, build, i * 0.3f);
            Rd("BoostPlus_" + i, build, i * 0.3f);
            mm.BoostLocks[i - 1] = Rd("BoostLock_" + i, build, i * 0.3f).gameObject;
            Rd("SoulIcon_" + (i + 1), build, i * 0.3f, -0.15f); Rd("Boost_PriceBack_" + (i + 1), build, i * 0.3f, -0.15f);
            Tx("BoostPrice_" + (i + 1), build, "", i * 0.3f, -0.15f); Tx("BoostPriceGem_" + (i + 1), build, "", i * 0.3f, -0.15f);
            Rd("GemIcon_" + (i + 1), build, i * 0.3f, -0.15f);
        }
        Menu_DimondIndiSc di = Add<Menu_DimondIndiSc>("DinondIndi", R[1], 0.2f);
        di.Menu = Off(Go("DinondMenu", di.transform, 0, -0.2f));
        // Btns holds the indicator's own button, then plus and minus inside the menu, which starts
        // hidden.
        di.Btns = new Menu_BtnSc[] { Btn("DinondBtn", di.transform), Btn("Dinond_Plus", di.Menu.transform, 0.2f), Btn("Dinond_Minus", di.Menu.transform, -0.2f) };
        di.IndiText = Tx("DinondCount", di.Menu.transform, "0");
        mm.MiniInApp = InApp("MainM_RunInApp", menuCam);
        mm.IPC = ipc;
        GameObject part = Go("SoulParticle", null);
        Add<MenuSoulParticleFx>(part); Add<Renderer>(part);
        mm.menuParticles = EngineHost.Prefab(part).transform;

        // popups (ids as the code calls them); each closes with its "CloseBtn" except 4 (purchase in progress)
        PopUpControlSc pop = Add<PopUpControlSc>("PopupControl", M, 0, 0, 0.7f);
        // Sized 20 and indexed by the parsed id, so unlisted ids (0–3, 7–9, 11, 12, 16–18) stay
        // null. An id above 19 in the table would throw.
        pop.PopUps = new GameObject[20];
        string[] popText = { "4", "Purchase in progress...", "5", "No internet connection.\nThe shop needs one.", "6", "The store is not ready yet.",
            "10", "Invite your friends!", "13", "Sign in to Google Play Games?", "14", "You are signed in to Google Play Games.",
            "15", "Sign in to Google Play Games first.", "19", "Leave Spirit Run?" };
        for (int i = 0; i < popText.Length; i += 2)
        {
            Transform p = Tr("Popup_" + popText[i], pop.transform);
            Tx("Popup_Text", p, popText[i + 1]);
            if (popText[i] != "4") Btn<Menu_BtnPopSc>("CloseBtn", p, 0, -0.3f);
            pop.PopUps[int.Parse(popText[i])] = Off(p.gameObject);
        }

        // sub-menu (boost list, shop, score, level): SlideM and its children
        Transform slide = Rd("SlideM", M, 0, 0, 0.9f).transform;
        // The slide menu's collider spans 3 x 1.5 x 1 around its centre.
        Add<Collider>(slide.gameObject).size = new Vector3(3, 1.5f, 1);
        sub.SlideM = slide;
        Tr("SlideM_BorderArrow", slide, 0, -0.5f); Tr("ScalePoint", slide, 0, 0.6f);
        Tr("ArrayRoot", slide); Tr("ArrayLowPoint", slide, 0, -0.6f);
        sub.SliderBack = Go("SliderBack", slide, 1.3f);
        sub.SliderIndi = Rd("SliderIndi", sub.SliderBack.transform).transform;
        sub.ArrayBounds = new Vector2(0, 0.6f);
        sub.BackPlates = new Renderer[] { Rd("SlideM_Plate1", slide), Rd("SlideM_Plate2", slide) };
        sub.MenuHeader = Tx("SlideM_Header", slide, "", 0, 0.65f);
        sub.BtnMats = Texs("Btn_Use", "Btn_Remove", "Btn_Active");
        sub.ScoreMenuElements = new Transform[] { Rd("ScoreM_Plate", slide).transform };
        sub.CharMenuElements = new Transform[] { Rd("CharM_Plate", slide).transform };
        Menu_ScoreIndiSc score = Add<Menu_ScoreIndiSc>("ScoreIndi", slide);
        Tx("Score_Title", score.transform, "Last run", 0, 0.4f);
        score.ScoreText = new TextMesh[] { Tx("Score_Points", score.transform, "", 0, 0.2f), Tx("Score_Distance", score.transform, ""), Tx("Score_Souls", score.transform, "", 0, -0.2f) };
        // The score panel starts hidden.
        sub.ScoreIndi = Off(score.gameObject);
        GameObject slot = Go("BoostDataSlotP", null);
        Tx("BoostName", slot.transform, ""); Tx("BoostDiscription", slot.transform, "", 0, -0.05f); Rd("BoostPlate", slot.transform, -0.6f);
        Tx("BoostCost", slot.transform, "", 0.5f); Rd("Boost_PriceBack_2", slot.transform, 0.5f); Rd("SoulIcon_2", slot.transform, 0.45f);
        // The gem price pieces start with disabled renderers, while the soul price pieces show.
        Rd("GemIcon", slot.transform, 0.45f).enabled = false; Tx("BoostCostGem", slot.transform, "", 0.5f).GetComponent<Renderer>().enabled = false;
        // Both row buttons carry a child label also named BoostName, as does the row itself.
        Tx("BoostName", Btn("SlideM_Btn", slot.transform, 1).transform, "");
        Tx("BoostName", Btn("SlideM_Btn2", slot.transform, -0.6f).transform, "");
        sub.BoostDataSlotP = EngineHost.Prefab(slot).transform;

        // level indicator (character menu): dots, stars, texts, rewards, objectives, pick-up status
        Menu_LevelIndiSc li = Add<Menu_LevelIndiSc>("LevelIndi", slide);
        Transform lt = li.transform;
        li.submenus = new GameObject[] { Go("LevelI_Level", lt), Go("LevelI_PickUps", lt) };
        Transform s0 = li.submenus[0].transform, s1 = li.submenus[1].transform;
        li.Btns = new Menu_BtnSc[] { Btn("LevelI_TabLevel", lt, -0.3f, 0.6f), Btn("LevelI_TabPickUps", lt, 0.3f, 0.6f) };
        Tx("Text", li.Btns[0].transform, "Level");
        // The Pick-ups tab label starts greyed; the Level tab keeps the default colour.
        Tx("Text", li.Btns[1].transform, "Pick-ups").color = new Color(0.6f, 0.6f, 0.6f, 1);
        li.DotM = new Mesh[] { new Mesh(), new Mesh() };
        li.StarsM = new Mesh[] { new Mesh(), new Mesh() };
        li.Dots = new MeshFilter[14];
        // Fourteen dots spaced 0.1 apart, from x -0.65 to 0.65.
        for (int i = 0; i < 14; i++) li.Dots[i] = Add<MeshFilter>("Dot_" + (i + 1), s0, -0.65f + 0.1f * i, 0.3f);
        li.Stars = new MeshFilter[3];
        for (int i = 0; i < 3; i++) li.Stars[i] = Add<MeshFilter>("Star_" + (i + 1), s0, new float[] { -0.15f, 0.05f, 0.25f }[i], 0.4f);
        li.CurLevel = new TextMesh[] { Tx("LevelI_Cur", s0, "", -0.8f, 0.3f), Tx("LevelI_CurShadow", s0, "", -0.8f, 0.3f) };
        li.NextLevel = new TextMesh[] { Tx("LevelI_Next", s0, "", 0.8f, 0.3f), Tx("LevelI_NextShadow", s0, "", 0.8f, 0.3f) };
        Transform rewardBox = Tr("LevelI_RewardBox", s0, 0, -0.3f);
        Tx("Level_Max", rewardBox, "Max level"); Tx("Level_MaxShadow", rewardBox, "Max level");
        // The order is rituals text, its shadow, rewards text, its shadow; the last two sit in the
        // reward box.
        li.LevelRewardText = new TextMesh[] { Tx("LevelI_Rituals", s0, "", 0, 0.15f), Tx("LevelI_RitualsShadow", s0, "", 0, 0.15f),
                                              Tx("LevelI_Rewards", rewardBox, ""), Tx("LevelI_RewardsShadow", rewardBox, "") };
        li.ObjectiveDisplay = new Menu_ObjectiveDisplaySc[3];
        // Objective rows at y 0.05, -0.05 and -0.15.
        for (int i = 0; i < 3; i++) li.ObjectiveDisplay[i] = Objective("LevelI_Objective" + (i + 1), s0, 0.05f - 0.1f * i);
        li.PickUpStatusHolders = new Transform[6];
        // Six holders from x -0.75 to 0.75, 0.3 apart.
        for (int i = 0; i < 6; i++) li.PickUpStatusHolders[i] = Ticket("PickUpStatus_" + (i + 1), s1, -0.75f + 0.3f * i);
        // Built at the root with the same layout as the status holders, then turned into a
        // template.
        GameObject reward = Ticket("RewardObj", null).gameObject;
        li.RewardObj = EngineHost.Prefab(reward);
        li.characterNameInCharacterView = Tx("LevelI_CharName", lt, "", 0, 0.5f).transform;
        // An empty marker; the pause menu gets one with the same name and position.
        Tr("SounBtns", lt, 1.5f, 0.6f);
        sub.LevelIndi = Off(li.gameObject);
        Menu_LevelUpSc lup = Add<Menu_LevelUpSc>("LevelUpIndi", slide);
        Tx("LevelUp_Title", lup.transform, "Level up!", 0, 0.7f);
        lup.LevelIndi = li;
        sub.LevelUpIndi = Off(lup.gameObject);

        // intro (first launch): four frames and the captions on the Menu Camera
        Menu_IntroControlSc intro = Add<Menu_IntroControlSc>("IntroSystem", null);
        intro.Cam = menuCam;
        intro.Root = Tr("IntroRoot", M, 0, 0, 0.5f);
        Rd("BackPlate", intro.Root);
        intro.IntroAnim = new FrameAnimation[4];
        // Frames have start times 0, 2.5, 5 and 9. Each uses one Xpos curve (keys at 0, 1, 3 and
        // 4, from 0.4 through 0 to -0.4) and a Blend curve rising to 1 over 0–1 and falling to 0
        // over 3–4.
        for (int i = 0; i < 4; i++)
            intro.IntroAnim[i] = new FrameAnimation { FrameTr = Rd("IntroFrame" + (i + 1), intro.Root).transform, StartTime = new float[] { 0, 2.5f, 5, 9 }[i],
                Xpos = Cv(0, 0.4f, 1, 0, 3, 0, 4, -0.4f), Blend = Cv(0, 0, 1, 1, 3, 1, 4, 0) };
        intro.TextDisp = Tx("IntroText", intro.Root, "", 0, -0.7f).transform;
        intro.TextAnimPosX = Cv(0, 0.3f, 1, 0);
        // Two fade cycles: up by 1, down by 10, up again by 11, down by 15.
        intro.TextAnimBlend = Cv(0, 0, 1, 1, 9, 1, 10, 0, 11, 1, 14, 1, 15, 0);
        intro.scaleAnchors = new Transform[] { Tr("IntroAnchorTop", intro.Root, 0, 0.8f), Tr("IntroAnchorLeft", intro.Root, -1.5f) };
        // The intro tree starts hidden.
        Off(intro.Root.gameObject);

        // in-run GUI (GuiCamera): HUD with the pause button, pause menu, resurrection window, in-run offers
        Core_GuiControlSc gui = Add<Core_GuiControlSc>("GameGui", G, 0, 0, 1);
        gui.Hud = Go("Hud", gui.transform);
        TempPauseBtn pb = Add<TempPauseBtn>("PauseControl", G, 0, 0, 0.9f);
        Transform pt = pb.transform;
        // The pause button is a child of Hud, so it is hidden with Hud at the end of this section.
        pb.pauseBtn = Btn("PauseBtn", gui.Hud.transform, 1.4f, 0.8f);
        pb.TutAnims = Rd("TutAnims", gui.Hud.transform).gameObject;
        pb.Tutorial = tut;
        pb.SourceScale = Tr("Pause_Scale", pt);
        pb.Menu_BackPlate = Tr("PauseMenu", pt);
        Transform pm = pb.Menu_BackPlate;
        Tr("SounBtns", pm, 1.5f, 0.6f);
        pb.resBtn = Btn("Pause_Resume", pm, -0.4f, -0.7f);
        pb.menuBtn = Btn("Pause_Menu", pm, 0.4f, -0.7f);
        // The pause menu's texts: score, souls, distance, level and level shadow.
        pb.MenuElements = new Transform[] { Tx("Pause_Score", pm, "", 0, 0.6f).transform, Tx("Pause_Souls", pm, "", -0.5f, 0.45f).transform,
            Tx("Pause_Distance", pm, "", 0.5f, 0.45f).transform, Tx("Pause_Level", pm, "", 0, 0.3f).transform, Tx("Pause_LevelShadow", pm, "", 0, 0.3f).transform };
        pb.ObjectiveDisplay = new Menu_ObjectiveDisplaySc[3];
        for (int i = 0; i < 3; i++) pb.ObjectiveDisplay[i] = Objective("Pause_Objective" + (i + 1), pm, 0.15f - 0.12f * i);
        pb.sideElements = new Transform[] { Tr("Pause_SideL", pm), Tr("Pause_SideR", pm), Tr("Pause_Edge", pm) };
        Off(pm.gameObject);
        pb.ConfPop = Go("ConfirmPopup", pt);
        Tx("Confirm_Text", pb.ConfPop.transform, "Leave this run?");
        pb.ConfBtns = new Menu_BtnPopSc[] { Btn<Menu_BtnPopSc>("Confirm_Yes", pb.ConfPop.transform, -0.3f, -0.2f), Btn<Menu_BtnPopSc>("Confirm_No", pb.ConfPop.transform, 0.3f, -0.2f) };
        pb.MorphGO = Go("MorphSplash", pt);
        Tx("Morph_Text", pb.MorphGO.transform, "Double tap to become the beast!");
        pb.MorphBtn = Btn<Menu_BtnPopSc>("Morph_Ok", pb.MorphGO.transform, 0, -0.3f);
        Off(pb.MorphGO);
        Off(gui.Hud);

        Menu_GuiRessurectSc res = Add<Menu_GuiRessurectSc>("Gui_RessurectWindow", G, 0, 0, 0.8f);
        Transform rr = Tr("Root", res.transform);
        res.RessBtn = Btn("RessBtn", rr, -0.4f, -0.5f);
        res.SkipBtn = Btn("SkipBtn", rr, 0.4f, -0.5f);
        res.RVBtn = Btn("RVBtn", rr, 0, -0.75f);
        // The price label and its shadow are children of the resurrect button.
        res.PriceText = new TextMesh[] { Tx("RessPrice", res.RessBtn.transform, ""), Tx("RessPriceShadow", res.RessBtn.transform, "") };
        res.timerTm = Tx("RessTimer", rr, "", 0, 0.6f);
        res.AnimatedTextMesh = new TextMesh[] { Tx("RessHeader", rr, "Continue?", 0, 0.8f) };
        res.photo = Rd("RessPhoto", rr, 0, 0.3f).gameObject;
        res.screenshotMenu = Add<ScreenShotMenu>("RessScreenShot", rr);
        res.screenshotMenu.Photo = res.photo;
        // Two photo positions, the second shifted 0.5 to the left.
        res.screenshotMenu.PhotoPos = new Vector3[] { new Vector3(0, 0.3f, 0), new Vector3(-0.5f, 0.3f, 0) };
        res.note_root = Go("RessNotes", rr, 0.8f, 0.2f);
        res.note_headerText = new TextMesh[] { Tx("RessNotesHeader", res.note_root.transform, "Almost there!"), Tx("RessNotesHeaderShadow", res.note_root.transform, "Almost there!") };
        Off(res.note_root);
        // Note template: a label with a shadow label and an icon as children, built at the root
        // and then turned into a template.
        TextMesh note = Tx("Note", null, "");
        Tx("Shadow", note.transform, ""); Rd("Icon", note.transform, -0.1f);
        res.note_Prefab = EngineHost.Prefab(note.gameObject).transform;
        res.btnEl = new Transform[] { Tr("RessBtnPic", rr), Tr("RessBtnRay", rr), Tr("SkipBtnPic", rr), Tr("SkipBtnRay", rr), Tr("RessTextBack", rr) };
        res.btnAnim_C = Cv(0, -0.05f, 0.6f, 0.0253f);
        // The same key values as btnAnim_C, shifted 0.3 later.
        res.btnAnim_A = Cv(0.3f, -0.05f, 0.9f, 0.0253f);
        res.backPlateMat = new Material(); res.SubMat = new Material();
        // The resurrect window's Root starts hidden.
        Off(rr.gameObject);
        // A second set of offer menus, parented to the GUI camera.
        InApp("Gui_RunInApp", guiCam);

        // Runs only after every field above is assigned.
        EngineHost.LoadScene();
    }
}
