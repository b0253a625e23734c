/*
 * Wires the game scene together at start, then drives the time scale and force-road effect every
 * frame and switches between the menu and a run. Start caches scene components found by object
 * name and publishes several of them through static GameInfo fields. It then starts the GameIni
 * coroutine, which loads tiles, stats and the last character before the menu intro plays. A run is
 * entered through PreActivateSession followed by ActivateGameSession, and left through
 * DeactivateSession. GameInfo.SessionInProgress is the shared flag that these methods set and
 * UpdateTimeFlow reads.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Core_SceneControlSc : MonoBehaviour
{
  public Transform PlayerT;
  public bool DisplayRails;
  public float Coin_PickUpDistance;
  public float Coin_AnimTime;
  private GameObject GameCam;
  private Core_PoolSc PC;
  private Core_CharacterControllerSc CC;
  private Core_CharacterSubSc CSC;
  private Core_GuiControlSc GuiC;
  private Core_GeneratorSc GC;
  private Core_SesStatControlSc SST;
  private Core_CoinControlSc CoinC;
  private Core_CharacteReaderSc CR;
  private Core_ObjectiveTrackerSc OT;
  private Core_TutorialControlSc TC;
  private Core_LevelControlSc LC;
  public MenuSplashScreen SSP;
  private GameObject MenuCam;
  private Menu_BackPlateConfigSc MB;
  private Menu_StatMenuSc MS;
  private Menu_MainSc MM;
  /// <summary>
  /// Fading force-road level after a resurrection: it is set to 1 while the player reports
  /// RessRoads, then decays toward 0 in Update.
  /// </summary>
  private float resForceRoads;
  public Material ForceRoadMat;
  /// <summary>
  /// Cached material colour; a red channel of 0, as in the default value, makes UpdateFirceRoadMat
  /// read it from the material again.
  /// </summary>
  private Color FRcolor;

  public virtual void Start()
  {
    GameInfo.Coin_AnimTime = Coin_AnimTime;
    GameInfo.Coin_PickUpDistance = Coin_PickUpDistance;
    GameInfo.CoinControl = (Core_CoinControlSc) GameObject.Find("CoinControl").GetComponent(typeof(Core_CoinControlSc));
    GameInfo.PlayerT = PlayerT;
    GameInfo.GuiCamera = GameObject.Find("GuiCamera").camera;
    GameInfo.MainCamera = GameObject.Find("Main Camera").camera;
    GameInfo.CharT = GameObject.Find("CharacterSubController").transform;
    GameInfo.Pool = (Core_PoolSc) GameObject.Find("PoolControl").GetComponent(typeof(Core_PoolSc));
    GameInfo.PlayerSc = (Core_CharacterControllerSc) GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
    GameInfo.PlayerSubSc = (Core_CharacterSubSc) GameObject.Find("CharacterSubController").GetComponent(typeof(Core_CharacterSubSc));
    // Caps rendering at 60 frames per second.
    Application.targetFrameRate = 60;
    PC = (Core_PoolSc) GameObject.Find("PoolControl").GetComponent(typeof(Core_PoolSc));
    CC = (Core_CharacterControllerSc) GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
    CSC = (Core_CharacterSubSc) GameObject.Find("CharacterSubController").GetComponent(typeof(Core_CharacterSubSc));
    GuiC = (Core_GuiControlSc) GameObject.Find("GameGui").GetComponent(typeof(Core_GuiControlSc));
    GC = (Core_GeneratorSc) GameObject.Find("GeneratorControl").GetComponent(typeof(Core_GeneratorSc));
    SST = (Core_SesStatControlSc) transform.GetComponent(typeof(Core_SesStatControlSc));
    CoinC = (Core_CoinControlSc) GameObject.Find("CoinControl").GetComponent(typeof(Core_CoinControlSc));
    CR = (Core_CharacteReaderSc) GameObject.Find("CharacterReader").GetComponent(typeof(Core_CharacteReaderSc));
    OT = (Core_ObjectiveTrackerSc) GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
    TC = (Core_TutorialControlSc) GameObject.Find("TutorialControl").GetComponent(typeof(Core_TutorialControlSc));
    LC = (Core_LevelControlSc) GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
    SSP.gameObject.SetActive(true);
    GameCam = GameObject.Find("Main Camera");
    MenuCam = GameObject.Find("Menu Camera");
    Transform menuControl = GameObject.Find("MenuControl").transform;
    MB = (Menu_BackPlateConfigSc) menuControl.GetComponent(typeof(Menu_BackPlateConfigSc));
    MS = (Menu_StatMenuSc) menuControl.GetComponent(typeof(Menu_StatMenuSc));
    MM = (Menu_MainSc) menuControl.GetComponent(typeof(Menu_MainSc));
    GameInfo.MainMenu = MM;
    // -1 equals Unity's SleepTimeout.NeverSleep, which keeps the screen on.
    Screen.sleepTimeout = -1;
    // StartCoroutine runs GameIni synchronously up to its first yield, so tile, stat and character
    // loading happen before the next line initialises the main menu.
    StartCoroutine(this.GameIni());
    MM.IniMainMenuScene(false);
  }

  public virtual void Update()
  {
    UpdateTimeFlow();
    // Boost state is re-read from the player every frame; ForceRoads starts from the
    // invincible-run boost and may be raised below.
    GameInfo.Coin_BoostMagnet = GameInfo.PlayerSc.Boost_Magnet;
    GameInfo.ForceRoads = GameInfo.PlayerSc.Boost_InviRun;
    if (GameInfo.PlayerSc.RessRoads)
      resForceRoads = 1;
    if (resForceRoads > 0)
    {
      // On player level 1 the resurrection effect is dropped at once.
      if (LC.PlayerLevel == 1)
        resForceRoads = 0;
      if (resForceRoads > GameInfo.ForceRoads)
        GameInfo.ForceRoads = resForceRoads;
      // Lerp with deltaTime removes that fraction each frame. At 60 fps and timeScale 1 that is
      // about 1.7 percent, so a value of 1 falls to roughly 0.37 after one second.
      resForceRoads = Mathf.Lerp(resForceRoads, 0.0f, Time.deltaTime);
      if (resForceRoads < 0.01f)
        resForceRoads = 0;
    }
    UpdateFirceRoadMat();
    if (DisplayRails)
      GameInfo.Debug_DisplayRails = true;
    else
      GameInfo.Debug_DisplayRails = false;
  }

  public virtual void UpdateFirceRoadMat()
  {
    // Nothing is written to the material while force roads are off.
    if (GameInfo.ForceRoads <= 0)
      return;
    if (FRcolor.r == 0)
      FRcolor = ForceRoadMat.GetColor("_Color");
    // Alpha is half of ForceRoads, clamped to 0..1, then halved again: ForceRoads 1 gives 0.25,
    // and 2 or more gives 0.5.
    FRcolor.a = Mathf.Clamp01(GameInfo.ForceRoads * 0.5f) * 0.5f;
    ForceRoadMat.SetColor("_Color", FRcolor);
  }

  public virtual void UpdateTimeFlow()
  {
    // Outside a run, time flow is forced back to normal speed.
    if (!GameInfo.SessionInProgress)
      GameInfo.TimeFlow = 1f;
    // Slow motion is cancelled once the character is dead.
    if (CC.Dead)
      GameInfo.TimeSlowMo = 0.0f;
    // Example: TimeFlow 1.2 and TimeSlowMo 0.5 give a timeScale of 0.6.
    Time.timeScale = 1f * GameInfo.TimeFlow * (1f - GameInfo.TimeSlowMo);
  }

  public virtual IEnumerator GameIni()
  {
    GameInfo.RVRessurect = true;
    PC.LoadTileDatabase();
    SST.UpdateCurrentStats();
    // PlayerPrefs.GetInt returns 0 for a key that was never saved, so a first launch loads
    // character 0.
    CR.LoadCharacter(PlayerPrefs.GetInt("lastCharacter"));
    ShaderWarmUpSc WarmUp = (ShaderWarmUpSc) GameObject.Find("ShaderWarmup").GetComponent(typeof(ShaderWarmUpSc));
    StartCoroutine(WarmUp.WarmUp());
    // Unity's overloaded equality makes a destroyed component compare equal to null, so this waits
    // one frame at a time until the warm-up component is gone.
    while (WarmUp != null)
      yield return null;
    CSC.AnimateGameStart();
    SSP.Activate();
    // The intro plays only while InroDone is not 1; later launches set IntroSuperDone and clean
    // the intro system up instead.
    if (PlayerPrefs.GetInt("InroDone") != 1)
    {
      PlayerPrefs.SetInt("InroDone", 1);
      StartCoroutine(((Menu_IntroControlSc) GameObject.Find("IntroSystem").GetComponent(typeof(Menu_IntroControlSc))).StartIntro());
    }
    else
    {
      PlayerPrefs.SetInt("IntroSuperDone", 1);
      ((Menu_IntroControlSc) GameObject.Find("IntroSystem").GetComponent(typeof(Menu_IntroControlSc))).Clean();
    }
    yield return new WaitForSeconds(0.85f);
    StartCoroutine(CSC.AnimateCharChangeIn());
  }

  public virtual void PreActivateSession()
  {
    // Clearing stats here also refreshes the score multiplier before the run begins.
    SST.ClearSessionStats();
    GC.ActivateGen();
    Resources.UnloadUnusedAssets();
  }

  public virtual IEnumerator ActivateGameSession()
  {
    LC.NextLevelFix = false;
    StartCoroutine(MM.DeactivateMainMenu());
    if (LC.PlayerLevel == 1)
      TC.IniTutorial();
    GameInfo.SessionInProgress = true;
    // Each new run places the player at this control object's position.
    GameInfo.PlayerT.position = transform.position;
    GameCam.camera.enabled = true;
    // WaitForSeconds uses scaled time, so this delay follows the timeScale set in UpdateTimeFlow.
    yield return new WaitForSeconds(1f);
    // Run counter kept in PlayerPrefs; a missing key reads as 0.
    PlayerPrefs.SetInt("GA_LevelRun", PlayerPrefs.GetInt("GA_LevelRun") + 1);
    ((AnalyticsSc) GameObject.Find("Analytics").GetComponent(typeof(AnalyticsSc))).ReportExperiment();
    StartCoroutine(CC.ActivateSession());
    CSC.ActivateSubRun();
    // The game GUI is shown one frame after the character run starts.
    yield return null;
    GuiC.ActivateGameGui();
  }

  public virtual void DeactivateSession()
  {
    DeactivateSession(false);
  }

  public virtual void DeactivateSession(bool SesQuit)
  {
    // Only the first call after a run does the teardown, so repeated calls do nothing.
    if (!GameInfo.SessionInProgress)
      return;
    StartCoroutine(((BlendControlSc) GameObject.Find("BlendControl").GetComponent(typeof(BlendControlSc))).AnimateSplashOut());
    GameInfo.SessionInProgress = false;
    Debug.Log("Session Deactivated");
    CoinC.CoinsForPlasement = 0;
    GC.DeactivateGen();
    CC.DeactivateSession();
    CSC.DeActivateSubRun();
    GuiC.DeactivateGameGui();
    // Session stats are folded into the saved totals before the objective tracker updates its
    // progress.
    SST.ProcessSessionStats();
    OT.UpdateProgress();
    // Quitting a run shows an interstitial and passes false to IniMainMenuScene; a normal end
    // passes true.
    if (SesQuit)
    {
      Singleton<CommercialController>.Instance.ShowUpInterstitial();
      MM.IniMainMenuScene(false);
    }
    else
      MM.IniMainMenuScene(true);
    Sound.StopAllLoops();
  }

  public virtual void IniStatMenu()
  {
  }
}
