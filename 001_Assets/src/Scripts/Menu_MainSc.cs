/*
 * Runs the main menu of the game. Start and IniMainMenuScene look up the scene controllers, build
 * the menu mesh and camera, and choose the menu state. Each frame with no session running, Update
 * does three things: it polls buttons and swipes, steps the displayed soul and gem counts toward
 * the stored totals, and slides the menu panels in or out. UpdateBoostBuild prices the selected
 * character and boost slots for the start arrow. BuyCharacter and BuyBoost spend currency, and
 * BuyBoost hands control to the game session through a camera switch. MenuStatus and the lock
 * flags are shared state that keeps these coroutines from overlapping.
 */
using UnityEngine;
using Prime31;
using System.Collections;

[System.Serializable]
public class Menu_MainSc : MonoBehaviour
{
	
	
/// <summary>
/// These references are filled in by Start through GameObject.Find on fixed scene object names, so
/// each named object must exist before Start runs.
/// </summary>
private Core_CharacterSubSc CS;
private Core_SceneControlSc SC;
private Core_CameraSc MCam;
private Core_SesStatControlSc SSC;
private Core_BoostDataSc BD;
private Core_CharacterControllerSc CC;
private Core_CharacteReaderSc CR;
private Core_LevelControlSc LC;
private Menu_DimondIndiSc DI;
private Menu_StartArrowSc Arrow;
	
/// <summary>
/// Public, but Start overwrites both references with its own lookups.
/// </summary>
public Gui_InRunInappSc MiniInApp;
public Core_InAppControlSc IPC;
private PopUpControlSc Pop;
	
private Camera MenuCam;
private Transform SceneMesh;
private Animation CamAnim;

private Menu_SubMenuSc SubM;
	
/// <summary>
/// Blend factor from 0 to 1 for the sliding panel groups; 1 leaves every panel at its captured rest
/// position.
/// </summary>
private float MenuElAnim;
/// <summary>
/// Rest positions of MenuRootEl, captured once by Start. While this is null, UpdateMenuControlsAnim
/// does nothing.
/// </summary>
private Vector3[] MenuElRootPos;
	
	
private int ActiveBoostSlots;
	
private AltarFxSc AltarFx;
	
private TextMesh LevelText;
	
int CBCounter;

public Menu_BoostBuildBtn[] BoostBtns;
public Menu_BtnSc[] MainMenuBtns;
	
/// <summary>
/// Index roles used by UpdateMenuControlsAnim: 0 and 2 slide from below, 3 and 4 from above, 5 from
/// the left, 6 from the right, and 1 follows MenuUpperAnim. Start also expects a LevelText child
/// under 3.
/// </summary>
public Transform[] MenuRootEl;
public bool MenuElementsActive;
public bool TempBlock;
bool SSloaded;
	
/// <summary>
/// 0 is the main menu with live controls, 1 is the score sub-menu after a run, and 2 is the
/// level-up sub-menu. StartBtnKlick moves 2 to 1, then 1 to 0.
/// </summary>
public int MenuStatus;
	
/// <summary>
/// True means the current touch can no longer trigger a swipe. A new touch (Began) clears it, and a
/// completed swipe or touch end sets it again.
/// </summary>
bool TouchConsumed=true;
Vector2 TouchStartPos;
Touch ActiveTouch;
/// <summary>
/// Horizontal drag scaled by SwipeUpdate, reset to 0 when no finger is down.
/// </summary>
public float SipeStatus;
	
	
public bool UpperMenu;
public float MenuUpperAnim;
	
	
	
	
/// <summary>
/// The -1000 sentinel guarantees that the first UpdateMenuData call sees a difference. The first
/// step still leaves the value negative, which snaps it to the real total.
/// </summary>
int lastSouls = -1000;
int lastGems = -1000;
	
/// <summary>
/// Index 0 shows souls and index 1 shows gems.
/// </summary>
public TextMesh[] SoulDisplayElements;
	
	
/// <summary>
/// Holds one indicator per slot count; only the entry at ActiveBoostSlots is shown.
/// </summary>
public GameObject[] BoostBP;
public GameObject[] BoostLocks;
	
bool BuyCharacterLock;
/// <summary>
/// Player level recorded when BuyBoost starts a run. After the run, IniMainMenuScene compares it
/// with the new level to choose the level-up or score menu.
/// </summary>
int LastCharacterLevel;
bool BuyBoostlock;
	
	
	
	
/// <summary>
/// Runs as a coroutine and can be restarted by IniMainMenuScene. Its references are re-found on
/// each run, but the rest positions and the ad agent setup happen only once per component.
/// </summary>
public IEnumerator Start () 
{
SC = GameObject.Find("SceneControl").GetComponent<Core_SceneControlSc>();
CS=GameObject.Find("CharacterSubController").GetComponent<Core_CharacterSubSc>();
	
MCam=GameObject.Find("Main Camera").GetComponent<Core_CameraSc>();
SSC=GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
MenuCam= GameObject.Find("Menu Camera").camera;
SubM = GetComponent<Menu_SubMenuSc>();
Arrow = GameObject.Find("StartBtn").GetComponent<Menu_StartArrowSc>();
MiniInApp = GameObject.Find("MainM_RunInApp").GetComponent<Gui_InRunInappSc>();
BD = GameObject.Find("BoostData").GetComponent<Core_BoostDataSc>();
CC = GameObject.Find("CharacterController").GetComponent<Core_CharacterControllerSc>();
CR = GameObject.Find("CharacterReader").GetComponent<Core_CharacteReaderSc>();
LC = GameObject.Find("SceneControl").GetComponent<Core_LevelControlSc>();
DI = GameObject.Find("DinondIndi").GetComponent<Menu_DimondIndiSc>();
IPC= GameObject.Find("InAppControl").GetComponent<Core_InAppControlSc>();
AltarFx=GameObject.Find("Fx_Altar").GetComponent<AltarFxSc>();
Pop = GameObject.Find("PopupControl").GetComponent<PopUpControlSc>();
ANReciver = GameObject.Find("InAppControl").GetComponent<AndroidNativeReciverJs>();
	
LevelText=(TextMesh)MenuRootEl[3].FindChild("LevelText").GetComponent(typeof(TextMesh));
	
FirstRun();
	
// Waits one frame before reading the panel positions, so the stored rest positions are the ones
// that exist after the first frame.
yield return null;
if (MenuElRootPos==null)
	{
		MenuElRootPos=new Vector3[MenuRootEl.Length];
		for (int i=0;i<MenuRootEl.Length;i++)
		{
			MenuElRootPos[i] = MenuRootEl[i].position;
		}
		// Once the flags are set, the panels are drawn from their offset spots back to rest. At 60
		// fps, the first step moves MenuElAnim from 0 to about 0.05, which places the bottom group
		// about 0.475 below rest.
		yield return new WaitForSeconds(0.2f);
		
		MenuElementsActive=true;
		UpperMenu=true;
	}	
	
yield return new WaitForSeconds(0.5f);
	
	
	
	// SSloaded limits agent start and offerwall setup to one time. UpdateSSGems then polls credits
	// every 4 seconds.
	if (!SSloaded)
		{
		SSloaded=true;	
		Supersonic.Agent.start();
		Supersonic.Agent.initRewardedVideo("YOUR_SUPERSONIC_APP_KEY", SystemInfo.deviceUniqueIdentifier);
		Supersonic.Agent.initOfferwall("YOUR_SUPERSONIC_APP_KEY", SystemInfo.deviceUniqueIdentifier);
		Supersonic.Agent.getOfferwallCredits();
		InvokeRepeating("UpdateSSGems",0,4);
		}
	
}
	
	
	
	
	
	/// <summary>
	/// Copies the plain integer PlayerPrefs keys for souls, gems and level into IntEnc-serialized
	/// keys, once per install. Souls above 1,000,000 or gems above 100,000 are stored as 0.
	/// </summary>
	public void	FirstRun()
	{
		if (PlayerPrefs.GetInt("KarnelSd")==1) return; //skip if FirstRun already RUN
		
		int Amount = PlayerPrefs.GetInt("Global Souls");
		if (Amount>1000000) Amount=0;
		IntEnc EncS = Amount;
		EncS.SerializeStr("Player_Souls");
	
		Amount = PlayerPrefs.GetInt("Global Gems");
		if (Amount>100000) Amount=0;
		IntEnc EncG = Amount;
		EncG.SerializeStr("Player_Gems");
		
		int PlayerLevel = PlayerPrefs.GetInt("lvl");
		IntEnc EncL = PlayerLevel;
		EncL.SerializeStr("Player_Level");
	
	// The done flag is written last, so if any step before it throws, the whole copy runs again on
	// the next call.
	PlayerPrefs.SetInt("KarnelSd",1);
	
		
		
		
	}
	
	
	
	
	
	/// <summary>
	/// Polling is skipped during a run. If the offerwall reports it is unavailable, it is set up
	/// again before credits are requested.
	/// </summary>
	public void UpdateSSGems()
	{
		if (!GameInfo.SessionInProgress)
		{
			if (!Supersonic.Agent.isOfferwallAvailable()) Supersonic.Agent.initOfferwall("YOUR_SUPERSONIC_APP_KEY", SystemInfo.deviceUniqueIdentifier);
			Supersonic.Agent.getOfferwallCredits();
		}
	}
	
	
	
	
	
	
	/// <summary>
	/// Replaces any earlier menu mesh with a fresh copy of the MenuMesh resource, parented here at
	/// the origin. It then re-points CamAnim into the new copy and moves the main camera pivot onto
	/// the MenuCamPivot found under the camera bone. Each child name on that path must exist.
	/// </summary>
	public void LoadMenuMesh()
	{	
	MCam=GameObject.Find("Main Camera").GetComponent<Core_CameraSc>();
	
	if (SceneMesh) Destroy(SceneMesh.gameObject);
		
		Transform CMenuMesh = (Transform)Instantiate(Resources.Load("MenuMesh", typeof(Transform)));
		CMenuMesh.name="MenuMesh";
		CMenuMesh.parent = this.transform;
		CMenuMesh.position = new Vector3(0,0,0);
		
		SceneMesh=CMenuMesh;
	
	CamAnim = CMenuMesh.FindChild("CamAnim").animation;
	CamAnim.Play("BasePos");
	
	
	// Field of view and fog distances are set for the menu view.
	MCam.camera.fieldOfView = 60;
	
	
	RenderSettings.fogStartDistance = 10;
	RenderSettings.fogEndDistance = 20;
	
	MCam.PivotSwitch(CamAnim.transform.FindChild("pyramid-camera-bone").FindChild("CamFix").FindChild("MenuCamPivot"));
	
	}
	
	

	/// <summary>
	/// Entry point for showing the menu, both at launch (AfterRun false) and after a run.
	/// StartCoroutine runs Start up to its first yield right away, so the references are refreshed
	/// before the calls below use them.
	/// </summary>
	public void IniMainMenuScene(bool AfterRun)
	{
		StartCoroutine(Start());
		
		LoadMenuMesh();
		
		SSC.UpdateCurrentStats();
		LC.UpdateLevel();
		
		MenuCam.enabled =true;
		
		 // Panels start hidden and are revealed later by ReleaseMenuControls; the upper group
		 // shows at once.
		 MenuElementsActive=false;
		 UpperMenu=true;
		
		DI.UpdateIndi();
		UpdateBoostBuild();
		
		Sound.StopMusic();
		
		if (AfterRun)
		{
			
		StartCoroutine(Sound.SD.AnimteMenuTransition());
		
		Arrow.ChangeTo(1);
			
		// BuyBoost stores the level when a run begins. If it rose during the run, the level-up
		// menu (status 2) opens; otherwise the score menu (status 1) opens and a banner is shown.
		if (LastCharacterLevel<LC.PlayerLevel)
			{
			SubM.GetLevelUpMenu();
			MenuStatus=2;
			}
		else
			{
			SubM.GetScoreMenu();
			MenuStatus=1;
			Singleton<CommercialController>.Instance.ShowBanner();
			}
		
			
		SetArrowPriceOff();
		}
		else
		{
		// Coming straight to the menu skips the result screens, so controls are released and the
		// status is 0.
		UpdateMenuData();
		UpdateBoostBuild();
		Sound.PlayMenuMusic();
		MenuStatus=0;
		ReleaseMenuControls();
		}
	}
	
	

	
	
	/// <summary>
	/// Handles the start arrow according to MenuStatus. The status 1 check comes before the status
	/// 2 check, so one click moves 2 to 1 and a second click moves 1 to 0. In status 0, an unbought
	/// character goes to BuyCharacter and a bought one goes to BuyBoost.
	/// </summary>
	public void StartBtnKlick()
	{
	
	if (Singleton<CommercialController>.Instance.isChartBostOnScreen) return;
		
	
	
	// Clicks are ignored while the arrow is animating, unless its target texture is 2.
	if (Arrow.ActiveAnim && Arrow.GetTrgTex()!=2) return;
		
	if (Singleton<CommercialController>.Instance.isChartBostOnScreen) return;
	if (MenuStatus==0 && !CR.CharacterData[CR.ActiveChar].Bought)
		{
			Singleton<CommercialController>.Instance.EndUpAllCommercial();
			StartCoroutine(BuyCharacter());
		}
	else
		if (MenuStatus==0)
		{
			Singleton<CommercialController>.Instance.EndUpAllCommercial();
			
			bool BuyStart=true;
			// Shown at most once: if the flag is unset and the active challenge has three tasks
			// with any of them a gems task, the gem boost menu opens instead of a run. The flag is
			// then set.
			if (PlayerPrefs.GetInt("GemBoosterPOP_after")!=1)
			if (Singleton<ChallengeController>.Instance.challenge != null)
			{
				
				MainTask[] CHLtasks = Singleton<ChallengeController>.Instance.challenge.tasks;
			
			if (CHLtasks[0]!=null && CHLtasks[1]!=null && CHLtasks[2]!=null)
				if (CHLtasks[0].IsGemsTask() || CHLtasks[1].IsGemsTask() || CHLtasks[2].IsGemsTask())
				{
					PlayerPrefs.SetInt("GemBoosterPOP_after",1);
					DI.OpenGemsBoostMenu();
					BuyStart=false;
				}
			
			}
		
		if (BuyStart) StartCoroutine(BuyBoost());
			else return;
		}
	if (MenuStatus==1)
		{
			MenuStatus=0;
			ReleaseMenuControls();
			UpdateMenuData();
			UpdateBoostBuild();
			GameInfo.RVRessurect=true;
			Singleton<CommercialController>.Instance.HideBanner();
		}
	if (MenuStatus==2)
		{
			SubM.GetScoreMenu();
			MenuStatus=1;
		}
	}
	

/// <summary>
/// Shows the main panels and closes every sub-menu; this is the way into status 0.
/// </summary>
public void ReleaseMenuControls()
{
MenuElementsActive=true;
SubM.DeactivateAll();
}
	

	
	
/// <summary>
/// While no session runs, a new MonitorBtns coroutine starts every frame. Swipes count only when no
/// sub-menu is open. Panel animation runs in every state.
/// </summary>
public void Update () 
	{
	if (!GameInfo.SessionInProgress) 
	{
		StartCoroutine(MonitorBtns());
		UpdateCharStats();
		UpdateMenuData();
		
		if (SubM.ActiveMenu==0)
		SwipeUpdate();
	}
	UpdateMenuControlsAnim();
	
	}

/// <summary>
/// Reads only the first touch. The pixel drag is divided by Screen.dpi and multiplied by 100.
/// Example at 320 dpi: a finger moving from x 500 to x 300 gives 200 px, which becomes 62.5 units.
/// That passes the 50 threshold, and because the raw 200 px is positive, the next character is
/// chosen.
/// </summary>
public void SwipeUpdate()
{
	if (Input.touchCount>0)
	{	
		ActiveTouch=Input.GetTouch(0);
	
		if (ActiveTouch.phase==TouchPhase.Began)
			{
				TouchStartPos = ActiveTouch.position;
				TouchConsumed=false;
			}
		
		if (ActiveTouch.phase==TouchPhase.Moved && !TouchConsumed)
			{
				 Vector2 ActiveSipe = TouchStartPos - ActiveTouch.position;
				 Vector2 ActiveSipe_mm = new Vector2 (100 * (ActiveSipe.x/Screen.dpi), 100 * (ActiveSipe.y/Screen.dpi));
				// From the example above, 62.5 units times 0.00045 gives about 0.028.
				SipeStatus = ActiveSipe_mm.x * 0.00045f;
				
				
				if (Mathf.Abs(ActiveSipe_mm.x)>50)
					{
						TouchConsumed=true;
						// The direction check uses the raw pixel delta, not the scaled value. A
						// leftward drag (positive delta) selects the next character, and a
						// rightward drag selects the previous one.
						if (ActiveSipe.x>50)
							{
							StartCoroutine(CR.ChengeCharacter(true));
							StartCoroutine(AltarFx.AnimateCharChange());
							}
						else
							if (ActiveSipe.x<-50)
							{
							StartCoroutine(CR.ChengeCharacter(false));
							StartCoroutine(AltarFx.AnimateCharChange());
							}
					}	
				
			}
		
		if (ActiveTouch.phase==TouchPhase.Ended)
			{
			 TouchConsumed=true;
			}
		
		
		
	}
	else SipeStatus=0;
}
	
public void UpdateCharStats()
{
		LevelText.text ="Lv "+LC.PlayerLevel;
}
	


/// <summary>
/// Each factor moves toward its target by a fraction of the gap every frame: rate 3 when showing
/// panels, 8 when hiding the main ones. Positions are written only while a factor is strictly
/// between 0.00001 and 0.99999, so panels stop being moved once a factor settles.
/// </summary>
public void UpdateMenuControlsAnim()
	{
		
		if (MenuElRootPos!=null)
		{	
			if (MenuElementsActive) MenuElAnim = Mathf.Lerp(MenuElAnim,1,Time.deltaTime * 3); else
				MenuElAnim = Mathf.Lerp(MenuElAnim,0,Time.deltaTime * 8);
			
			 if (UpperMenu) MenuUpperAnim = Mathf.Lerp(MenuUpperAnim,1,Time.deltaTime * 3); else
				MenuUpperAnim = Mathf.Lerp(MenuUpperAnim,0,Time.deltaTime * 3);
			
			if (MenuElAnim<0.99999f && MenuElAnim>0.00001f)
			{
				
			Vector3 bottomPos = MenuRootEl[0].position;
			// Offsets are 0.5 units vertically and 0.3 units horizontally from rest. At MenuElAnim
			// 0.5, the bottom group sits 0.25 below rest.
			bottomPos.y = Mathf.Lerp(MenuElRootPos[0].y-0.5f,MenuElRootPos[0].y,MenuElAnim);
			MenuRootEl[0].position = bottomPos;
				
			Vector3 bottomBtnsPos = MenuRootEl[2].position;
			bottomBtnsPos.y = Mathf.Lerp(MenuElRootPos[2].y-0.5f,MenuElRootPos[2].y,MenuElAnim);
			MenuRootEl[2].position = bottomBtnsPos;
				
			Vector3 topPos = MenuRootEl[3].position;
			topPos.y = Mathf.Lerp(MenuElRootPos[3].y+0.5f,MenuElRootPos[3].y,MenuElAnim);
			MenuRootEl[3].position = topPos;
				
			Vector3 topBtnsPos = MenuRootEl[4].position;
			topBtnsPos.y = Mathf.Lerp(MenuElRootPos[4].y+0.5f,MenuElRootPos[4].y,MenuElAnim);
			MenuRootEl[4].position = topBtnsPos;
				
			Vector3 leftPos = MenuRootEl[5].position;
			leftPos.x = Mathf.Lerp(MenuElRootPos[5].x-0.3f,MenuElRootPos[5].x,MenuElAnim);
			MenuRootEl[5].position = leftPos;
				
			Vector3 rightPos = MenuRootEl[6].position;
			rightPos.x = Mathf.Lerp(MenuElRootPos[6].x+0.3f,MenuElRootPos[6].x,MenuElAnim);
			MenuRootEl[6].position = rightPos;
			
			
			}
			
			
			if (MenuUpperAnim<0.99999f && MenuUpperAnim>0.00001f)
			{
			
			
			Vector3 upperPos = MenuRootEl[1].position;
			upperPos.y = Mathf.Lerp(MenuElRootPos[1].y-0.5f,MenuElRootPos[1].y,MenuUpperAnim);
			MenuRootEl[1].position = upperPos;
			}
		}
	}
	
	
/// <summary>
/// Steps the shown counts toward the stored totals by 100, 10 or 1 per call, depending on the gap.
/// Souls from 0 to 250 go 100, 200, 210, 220, 230, 240, then single steps to 250.
/// </summary>
public void UpdateMenuData()
{
	
	
	if (lastSouls != SSC.Cur_Souls)
		{
		if (lastSouls+100 < SSC.Cur_Souls) lastSouls +=100; else
		if (lastSouls+10 < SSC.Cur_Souls) lastSouls +=10; else
		if (lastSouls < SSC.Cur_Souls) lastSouls +=1;
			
		if (lastSouls-100 > SSC.Cur_Souls) lastSouls -= 100; else
		if (lastSouls-10 > SSC.Cur_Souls) lastSouls -= 10; else
		if (lastSouls > SSC.Cur_Souls) lastSouls -=1;
			
		// A count still negative after stepping, as happens with the -1000 start, jumps straight
		// to the real value.
		if (lastSouls<0) lastSouls= SSC.Cur_Souls.GetValue();
			
		SoulDisplayElements[0].text = lastSouls.ToString("n0");
		}
	
	
	if (lastGems != SSC.Cur_Gems)
		{
		if (lastGems+100 < SSC.Cur_Gems) lastGems +=100; else
		if (lastGems+10 < SSC.Cur_Gems) lastGems +=10; else
		if (lastGems < SSC.Cur_Gems) lastGems +=1;
			
		// Unlike souls, a falling gem count only steps down by 1 per call.
		if (lastGems > SSC.Cur_Gems) lastGems -=1;
			
		if (lastGems<0) lastGems= SSC.Cur_Gems.GetValue();
			
		SoulDisplayElements[1].text = lastGems.ToString("n0");
		}
}



/// <summary>
/// Two seconds after being called, this removes the menu mesh, but only if a session is running and
/// the character is alive.
/// </summary>
public IEnumerator DeactivateMainMenu()
	{
	yield return new WaitForSeconds(2);
	if (SceneMesh && !CC.Dead && GameInfo.SessionInProgress) Destroy(SceneMesh.gameObject);
	}
	

public void CleanMenu()
	{
	if (SceneMesh) Destroy(SceneMesh.gameObject);
	}
/// <summary>
/// Clears the soul icon and price text on the start button.
/// </summary>
public void SetArrowPriceOff()
	{
		Transform BoostBtn =  GameObject.Find("StartBtn").transform;
		BoostBtn.FindChild("SoulIcon").renderer.enabled=false;
		((TextMesh)BoostBtn.FindChild("Price").GetComponent(typeof(TextMesh))).text  = string.Empty;
	}


/// <summary>
/// Slot 0 always holds the character's own boost. Slots 1 to ActiveBoostSlots hold chosen boosts,
/// and higher slots are cleared. The method sums soul and gem prices, updates each slot's icon and
/// price labels, picks the arrow's price format, and then sets its lock or affordability state.
/// </summary>
public void UpdateBoostBuild()
{
	
	Transform BoostBtn =  GameObject.Find("MainM_BoostBuild").transform;
	Transform ArrowBtn =  GameObject.Find("StartBtn").transform;
	int BoostPrice=0;
	int BoostGemPrice=0;
	
	
	
	
	
	
	//Default
	CC.ActiveBoostPowers[0]=CR.CharacterData[CR.ActiveChar].BoostPower;
	ActiveBoostSlots=CR.CharacterData[CR.ActiveChar].BoostSlots;
	
	
	for (int i=0;i<BoostBP.Length;i++) BoostBP[i].SetActive(false);
	
		
			if (ActiveBoostSlots<BoostBP.Length)
			BoostBP[ActiveBoostSlots].SetActive(true);
	
	
	foreach (GameObject s in BoostLocks) s.SetActive(false);
	
	
	if (LC.Boostlevel==1)
		for (int i=0;i<ActiveBoostSlots;i++) BoostLocks[i].SetActive(true);
	
	
	
	// Through the else chain, only the first slot from 1 to 3 that repeats slot 0 is cleared. If
	// slots 1 and 2 both match, only slot 1 is emptied.
	if (CC.ActiveBoostPowers[0]==CC.ActiveBoostPowers[1]) CC.ActiveBoostPowers[1]=BoostPower.None; else
	if (CC.ActiveBoostPowers[0]==CC.ActiveBoostPowers[2]) CC.ActiveBoostPowers[2]=BoostPower.None; else
	if (CC.ActiveBoostPowers[0]==CC.ActiveBoostPowers[3]) CC.ActiveBoostPowers[3]=BoostPower.None;
	
	
	// Slot buttons are named by i, while icons and prices use i+1 as the name suffix.
	for (int i=0;i<4;i++)
		{
				if (i!=0)
				{
					if (i<=ActiveBoostSlots)
					BoostBtn.FindChild("BoostBtn_"+i).collider.enabled=true
					;else
					{
						CC.ActiveBoostPowers[i]=BoostPower.None;
						BoostBtn.FindChild("BoostBtn_"+i).collider.enabled=false
						;
					}
				}
				
			// BoostData is indexed by the integer value of BoostPower, so its order must match the
			// enum, with a None entry included.
			BoostData Curb = BD.BoostData[(int)CC.ActiveBoostPowers[i]];
			
			Texture IcoTex = (Texture)Resources.Load("Menu/BoostIcons/"+Curb.BoostTexture);
			
			if (IcoTex)
				{
			BoostBtn.FindChild("BoostIcon_"+(i+1)).renderer.enabled=true;
			BoostBtn.FindChild("BoostIcon_"+(i+1)).renderer.material.SetTexture("_MainTex", IcoTex);
				}
				else
					BoostBtn.FindChild("BoostIcon_"+(i+1)).renderer.enabled=false;	
			
			if (i!=0)
			{
				// The plus marker shows on an empty, unlocked slot only when Boostlevel is above
				// 1.
				if (Curb.BoostPower==BoostPower.None && i<=ActiveBoostSlots && LC.Boostlevel>1)
					BoostBtn.FindChild("BoostPlus_"+(i)).renderer.enabled=true;
				else
					BoostBtn.FindChild("BoostPlus_"+(i)).renderer.enabled=false;
				
				// The first else binds to the GemPrice test and the second to the Price test. A
				// price of zero hides every price element for that slot.
				if (Curb.Price>0)
					if (!Curb.GemPrice)
						{
						BoostBtn.FindChild("SoulIcon_"+(i+1)).renderer.enabled=true;
						BoostBtn.FindChild("Boost_PriceBack_"+(i+1)).renderer.enabled=true;
						((TextMesh)BoostBtn.FindChild("BoostPrice_"+(i+1)).GetComponent(typeof(TextMesh))).text  = Curb.Price.ToString();
						
						((TextMesh)BoostBtn.FindChild("BoostPriceGem_"+(i+1)).GetComponent(typeof(TextMesh))).text  =string.Empty;
						BoostBtn.FindChild("GemIcon_"+(i+1)).renderer.enabled=false;
						BoostPrice+=Curb.Price;
						}
					else
						{
						BoostBtn.FindChild("SoulIcon_"+(i+1)).renderer.enabled=false;
						BoostBtn.FindChild("Boost_PriceBack_"+(i+1)).renderer.enabled=true;	
						((TextMesh)BoostBtn.FindChild("BoostPrice_"+(i+1)).GetComponent(typeof(TextMesh))).text  = string.Empty;
						
						((TextMesh)BoostBtn.FindChild("BoostPriceGem_"+(i+1)).GetComponent(typeof(TextMesh))).text  =Curb.Price.ToString();	
						BoostBtn.FindChild("GemIcon_"+(i+1)).renderer.enabled=true;
						BoostGemPrice+=Curb.Price;
						}
					
				else
					{
					BoostBtn.FindChild("SoulIcon_"+(i+1)).renderer.enabled=false;
					BoostBtn.FindChild("Boost_PriceBack_"+(i+1)).renderer.enabled=false;
					((TextMesh)BoostBtn.FindChild("BoostPrice_"+(i+1)).GetComponent(typeof(TextMesh))).text  = string.Empty;
					
					((TextMesh)BoostBtn.FindChild("BoostPriceGem_"+(i+1)).GetComponent(typeof(TextMesh))).text  =string.Empty;	
					BoostBtn.FindChild("GemIcon_"+(i+1)).renderer.enabled=false;
					}
			}
		}
	
	// Arrow formats: 1 is a soul price with no gem cost at all, 2 is gems only, 3 is both, and 0
	// is free. DI.CurrentIndi counts toward gems; for example, souls 0, CurrentIndi 2 and gem
	// boosts 5 give format 2 with 7.
	if 		(BoostPrice>0 && DI.CurrentIndi==0 && BoostGemPrice==0)
		Arrow.FormatPrice(1,BoostPrice,DI.CurrentIndi); 
		else
		{
		if 		(BoostPrice==0) 
					if 	(DI.CurrentIndi>0|| BoostGemPrice>0)
						Arrow.FormatPrice(2,BoostPrice,DI.CurrentIndi+BoostGemPrice); else
						Arrow.FormatPrice(0,0,0);
		if 		(BoostPrice>0)
					if  (DI.CurrentIndi>0 || BoostGemPrice>0)
						Arrow.FormatPrice(3,BoostPrice,DI.CurrentIndi+BoostGemPrice); else
						Arrow.FormatPrice(0,0,0);
		
		}
	
	if (MenuStatus==0)
		{
		if (!CR.CharacterData[CR.ActiveChar].Bought)
			{
				// A reference longer than one character marks a store-bought character. Its lock
				// shows the matching store price, or a connection notice when no IPC entry
				// matches.
				if (CR.CharacterData[CR.ActiveChar].AndroidInAppRefrence.Length>1)
				{
					string dn = CR.CharacterData[CR.ActiveChar].AndroidInAppRefrence;
					bool FoundEntry =false;
					
					foreach (InAppEntry ie in IPC.CharactersInApp)
					{
						if (dn==ie.AndroidReferenceId)
						{
							Arrow.AnimateLock(ie.DisplayPrice,lockPriceType.InApp);
							FoundEntry =true;
							break;
						}
					}
					
					if (!FoundEntry) Arrow.AnimateLock("Connection \n required",lockPriceType.InApp);
				}
			else
				{
			if (CR.CharacterData[CR.ActiveChar].PriceType==CharacterPriceType.Souls)
					Arrow.AnimateLock(CR.CharacterData[CR.ActiveChar].Price,lockPriceType.Souls);
			if (CR.CharacterData[CR.ActiveChar].PriceType==CharacterPriceType.Gems)
					Arrow.AnimateLock(CR.CharacterData[CR.ActiveChar].Price,lockPriceType.Gems);
				}
			}
		else
			{
			// For a bought character, the arrow shows state 2 when either total exceeds the
			// balance, and state 0 otherwise.
			if ((IntEnc)BoostPrice>SSC.Cur_Souls || (IntEnc)BoostGemPrice > SSC.Cur_Gems) Arrow.AnimateTo(2); else
			Arrow.AnimateTo(0);
			}}
	
}	

public void RemoveRedundantBoost()
{
	int BoostIndx=GetRedundantBoost();
	CC.ActiveBoostPowers[BoostIndx]=BoostPower.None;
}

/// <summary>
/// Slot 0, the character's own boost, is left untouched.
/// </summary>
public void RemoveAllBoost()
{
	
	for (int i=1;i<4;i++)
		{
			CC.ActiveBoostPowers[i]=BoostPower.None;
		}
}


/// <summary>
/// Finds the one slot from 1 to 3 whose price alone covers the soul shortfall, choosing the
/// cheapest one that does. Example: prices 100, 200 and 300 with 450 souls give a shortfall of 150,
/// so slot 2 is returned. When no slot qualifies, the result is -100.
/// </summary>
public int GetRedundantBoost()
{
	
	int BoostPrice=0;
	
	
	for (int i=1;i<4;i++)
		{
			BoostPrice+= BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
		}
	
	
	int Difference =BoostPrice -SSC.Cur_Souls.GetValue();
	
	
	int SuitableI = -100;
	
	for (int i=1;i<4;i++)
		{
		if (Difference-BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price<=0)
			{
			if (SuitableI!=-100) 
				{
				if (Difference-BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price>Difference-BD.BoostData[(int)CC.ActiveBoostPowers[SuitableI]].Price) SuitableI=i;
				} else SuitableI=i;
			}
		}
	return SuitableI;
}



/// <summary>
/// Spawns three particles 0.2 s apart, then refreshes the arrow and slots.
/// </summary>
public IEnumerator BuyCharacterAnim()
{
	yield return new WaitForSeconds(0.2f);
	SpwnParticle();
	yield return new WaitForSeconds(0.2f);
	SpwnParticle();
	yield return new WaitForSeconds(0.2f);
	SpwnParticle();
	UpdateBoostBuild();
}

/// <summary>
/// The lock blocks overlapping purchases. On the store route, the matched entry's position in
/// CharactersInApp is passed to BuyInApp, and the lock is released at once. On the currency route,
/// the price is checked again after the optional shortfall offer. Example: a price of 500 souls
/// with 300 on hand offers 200.
/// </summary>
public IEnumerator BuyCharacter()
	{
	if (!BuyCharacterLock)
	{
		BuyCharacterLock=true;
			
		if (CR.CharacterData[CR.ActiveChar].AndroidInAppRefrence.Length>1) {
			string dn = CR.CharacterData[CR.ActiveChar].AndroidInAppRefrence;
			bool FoundEntry =false;
			int i=0;
			
			foreach (InAppEntry ie in IPC.CharactersInApp)
			{
				if (dn==ie.AndroidReferenceId)
				{
					StartCoroutine(IPC.BuyInApp(i,true));
					FoundEntry =true;
					break;
				}
			++i;
			}
			BuyCharacterLock=false;
			
		} else
		{
		
		int Price = CR.CharacterData[CR.ActiveChar].Price;
		if (Price>(CR.CharacterData[CR.ActiveChar].PriceType!=CharacterPriceType.Souls?SSC.Cur_Gems.GetValue():SSC.Cur_Souls.GetValue()) && IPC.InAppReady && IPC.connectionEstablished)
			{
				
				
				
				if (SubM.ActiveMenu!=0) SubM.DeactivateAll();
				
			
			if (CR.CharacterData[CR.ActiveChar].PriceType==CharacterPriceType.Souls)
				MiniInApp.Call_BuyCharacterSouls(Price - SSC.Cur_Souls.GetValue(),CurrencyType.Souls);
			 if (CR.CharacterData[CR.ActiveChar].PriceType==CharacterPriceType.Gems)
				MiniInApp.Call_BuyCharacterSouls(Price - SSC.Cur_Gems.GetValue(),CurrencyType.Gems);
			
			
				while (MiniInApp.MenuLock) yield return 0;
			}
		
		
		if (Price<=(CR.CharacterData[CR.ActiveChar].PriceType!=CharacterPriceType.Souls?SSC.Cur_Gems.GetValue():SSC.Cur_Souls.GetValue()))
			{
				
				if (CR.CharacterData[CR.ActiveChar].PriceType==CharacterPriceType.Souls)
					SSC.Pay(Price,0);
				else
					SSC.Pay(0,Price);
				
				// Ownership is saved under a key of Char_ followed by the character name, and the
				// flag is updated in memory.
				PlayerPrefs.SetInt("Char_"+CR.CharacterData[CR.ActiveChar].Name,1);
				CR.CharacterData[CR.ActiveChar].Bought=true;
				StartCoroutine(BuyCharacterAnim());
				
			}
		
		
		
		BuyCharacterLock=false;
		}
	
	
	
	}
}



/// <summary>
/// Totals are counted twice because the shortfall offer can change the balance, and
/// UpdateBoostBuild can change the slots. Gems start from DI.CurrentIndi, and the shortfall offer
/// receives only the soul shortfall.
/// </summary>
public IEnumerator BuyBoost()
	{
	
	if (!BuyBoostlock)
		{
			BuyBoostlock=true;
			int BoostPrice;
			BoostPrice=0;
		
			int BoostGemPrice = DI.CurrentIndi;
			
			for (int i=1;i<4;i++)
				if (!BD.BoostData[(int)CC.ActiveBoostPowers[i]].GemPrice)
					BoostPrice+= BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
					else
					BoostGemPrice+= BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
		
		
		if ((IntEnc)BoostPrice>SSC.Cur_Souls || (IntEnc)BoostGemPrice > SSC.Cur_Gems)
				{
				
				if (SubM.ActiveMenu!=0) SubM.DeactivateAll();
					
				MiniInApp.Call_StartInApp(BoostPrice - SSC.Cur_Souls.GetValue());
				
					while (MiniInApp.MenuLock) yield return 0;
				
					UpdateBoostBuild();
				}
		
		
		
		
				BoostPrice=0;
		
				BoostGemPrice = DI.CurrentIndi;
				for (int i=1;i<4;i++)
				if (!BD.BoostData[(int)CC.ActiveBoostPowers[i]].GemPrice)
					BoostPrice+= BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
					else
					BoostGemPrice+= BD.BoostData[(int)CC.ActiveBoostPowers[i]].Price;
		
		if ((IntEnc)BoostPrice<=SSC.Cur_Souls && (IntEnc)BoostGemPrice <= SSC.Cur_Gems)
				{
				
				
				if (SubM.ActiveMenu!=0) SubM.DeactivateAll();
				
				
					// Two passes move empty slots to the end of slots 1 to 3. For example, [A,
					// None, None, B] becomes [A, None, B, None], then [A, B, None, None].
					for (int j=0;j<2;j++) 
					for (int i=1;i<3;i++)
						{
						if (CC.ActiveBoostPowers[i]==BoostPower.None && CC.ActiveBoostPowers[i+1]!=BoostPower.None)
							{
							CC.ActiveBoostPowers[i]=CC.ActiveBoostPowers[i+1];
							CC.ActiveBoostPowers[i+1]=BoostPower.None;
							}
						}
					
					if (CC.ActiveBoostPowers[1]==BoostPower.InviRunBoost 
						|| CC.ActiveBoostPowers[2]==BoostPower.InviRunBoost 
						|| CC.ActiveBoostPowers[3]==BoostPower.InviRunBoost
						)
				{
					Debug.Log("SpiritRun reported");
					((AnalyticsSc)GameObject.Find("Analytics").GetComponent(typeof(AnalyticsSc))).ReportGemExperiment();
				}
					
					((GameServiceEventsSc)GameObject.Find("InAppControl").GetComponent(typeof(GameServiceEventsSc))).ReportEvent(GSEventType.RunStarted,1);
					
				SSC.GemBoostEnchanter=DI.CurrentIndi;
				DI.Close();
				// Payment, session preparation and the saved last character all happen before the
				// camera transition starts.
				SSC.Pay(BoostPrice,BoostGemPrice);
				
				CC.ActiveBoostLevel=DI.CurrentIndi;
				Arrow.GlowSplash();
				SC.PreActivateSession();
				StartCoroutine(Sound.SD.AnimateRunStart());
				PlayerPrefs.SetInt("lastCharacter",CR.ActiveChar);
				if (BoostPrice!=0)
				{
				StartCoroutine( Arrow.AnimatrSoulConsume());
				SpwnParticle();
				// The wait is 0.6 s when souls were spent, which leaves time for the consume
				// animation and a particle, and 0.5 s otherwise.
				yield return new WaitForSeconds(0.6f);
				}
					else
				yield return new WaitForSeconds(0.5f);
				StartCoroutine(SC.ActivateGameSession());
				
				
				CS.Anim_Spawn();
				
				CamAnim.Play("Switch");
				CamAnim["Switch"].speed = 0.9f;
				MenuElementsActive=false;
				UpperMenu=false;
				
				// The menu camera turns off after a quarter of the Switch clip's length. The pivot
				// then eases to CamPivot, finishing 0.30 of the clip length after this point.
				yield return new WaitForSeconds(CamAnim["Switch"].length*0.25f);
				
				MenuCam.enabled =false;
				
				MCam.PivotSwitchSmooth(GameObject.Find("CamPivot").transform, Time.time+CamAnim["Switch"].length*0.30f);
				
				
				
				// Adds the souls spent on boosts to a running total kept in PlayerPrefs.
				int CurrentValue = PlayerPrefs.GetInt("Obj BoostSpent");
				PlayerPrefs.SetInt("Obj BoostSpent",CurrentValue+BoostPrice);
				
				LastCharacterLevel=LC.PlayerLevel;
				}
		
		
		BuyBoostlock=false;
		}
	}
	

/// <summary>
/// Spawns a particle at the bottom-right viewport corner, 0.1 units in front of the main camera,
/// and sends it to a point 0.25 above the player.
/// </summary>
public void SpwnParticle()
{
	if (!MainCam) MainCam = GameObject.Find("Main Camera").camera;
	Transform Particle = (Transform)Instantiate(menuParticles,MainCam.ViewportToWorldPoint(new Vector3(1,0,0.1f)),menuParticles.rotation);
	MenuSoulParticleFx PF=((MenuSoulParticleFx)Particle.GetComponent(typeof(MenuSoulParticleFx)));
	PF.StartParticle(MainCam.ViewportToWorldPoint(new Vector3(1,0,0.1f)), GameInfo.PlayerT.position+new Vector3(0,0.25f,0));
}
	



public Transform menuParticles;
Camera MainCam;
	AndroidNativeReciverJs ANReciver;

/// <summary>
/// Started anew every frame by Update, this reads the button Active flags. Boost buttons 0 to 2
/// open slots 1 to 3. Buttons 1 and 2 change character and hold BuyBoostlock for 0.5 s, so the
/// coroutines of later frames skip them; the checks further down in that same coroutine instance
/// run only after the wait.
/// </summary>
public IEnumerator MonitorBtns()
	{
	if(Singleton<CommercialController>.Instance.isChartBostOnScreen) yield break;
	
	for (int i=0;i<3;i++)
		if(BoostBtns[i].Active) SubM.GetBoost(i+1,BoostBtns[i].transform.position);
		
	if (MainMenuBtns[3].Active)
				SubM.GetCharMenu(MainMenuBtns[3].transform.position);
	
	
	if (!SubM.SubBaseActive)
	if (!BuyBoostlock)
		{
		if 	(MainMenuBtns[1].Active) 
			{
			BuyBoostlock=true;
			
			StartCoroutine(CR.ChengeCharacter(false));
			
			StartCoroutine(AltarFx.AnimateCharChange());
			
			yield return new WaitForSeconds(0.5f);
			
			BuyBoostlock=false;
		
			}
		if 	(MainMenuBtns[2].Active) 
			{
			BuyBoostlock=true;
			
			StartCoroutine(CR.ChengeCharacter(true));
			
			StartCoroutine(AltarFx.AnimateCharChange());
			
			yield return new WaitForSeconds(0.5f);
			
			BuyBoostlock=false;
			}
		}
	
	if (MainMenuBtns[4].Active)
				
				{
				SubM.GetScoreMenu();
				}
	
	
				// The store button opens the store only when it is both connected and ready.
				// Otherwise it shows popup 5 when there is no connection, or popup 6 when
				// connected but not ready.
				if (MainMenuBtns[5].Active && (IPC.InAppReady && IPC.connectionEstablished))
					{
				SubM.GetInAppMenu(MainMenuBtns[5].transform.position);
					
					} else
				if (MainMenuBtns[5].Active && !IPC.connectionEstablished)
						Pop.CallPopUp(5); 
						else
				if (MainMenuBtns[5].Active && (IPC.connectionEstablished && !IPC.InAppReady))
						Pop.CallPopUp(6);
	
	
				// Buttons 6 to 8 need a connection. They close any sub-menu and open the game
				// service screen, or show popup 15 when the player is not signed in.
				if (MainMenuBtns[6].Active && IPC.connectionEstablished)
					{
					if (SubM.ActiveMenu!=0) SubM.CloseMenus();
						if (ANReciver.gameServiceSigned)
						ANReciver.GetLeaderboards(); else Pop.CallPopUp(15);
					}
	
				if (MainMenuBtns[7].Active && IPC.connectionEstablished)
					{
					if (SubM.ActiveMenu!=0) SubM.CloseMenus();
						if (ANReciver.gameServiceSigned)
						ANReciver.GetAchivements(); else Pop.CallPopUp(15);
					}
	
				if (MainMenuBtns[8].Active && IPC.connectionEstablished)
					{
					if (SubM.ActiveMenu!=0) SubM.CloseMenus();
						if (ANReciver.gameServiceSigned)
						ANReciver.GetGiftBox(); else Pop.CallPopUp(15);
					}
	
				// Buttons 9 to 11 act only while no sub-menu is open and a connection exists.
				if (SubM.ActiveMenu==0 && MainMenuBtns[9].Active && IPC.connectionEstablished)
					if (ANReciver.gameServiceSigned)
						Pop.CallPopUp(10); else Pop.CallPopUp(15);
				
				if (SubM.ActiveMenu==0 && MainMenuBtns[10].Active && IPC.connectionEstablished)
					if (ANReciver.gameServiceSigned)
						ANReciver.GetQuests(); else Pop.CallPopUp(15);
	
				if (SubM.ActiveMenu==0 && MainMenuBtns[11].Active && IPC.connectionEstablished)
					if (ANReciver.gameServiceSigned)
						Pop.CallPopUp(14); 
					else 
						Pop.CallPopUp(13);
	
				// Escape acts like the start arrow in status 1 or 2. Otherwise it closes
				// sub-menus, or shows popup 19 when no popup or mini store is open.
				if (Input.GetKeyDown(KeyCode.Escape)) 
					if (MenuStatus==1 || MenuStatus==2)
						StartBtnKlick(); else
						if (SubM.ActiveMenu!=0)
						SubM.DeactivateAll();
						 else
						if (!Pop.PopUpActive && !MiniInApp.menuActive)
							Pop.CallPopUp(19);	
		
				
				// Button 12 sets up the offerwall again if it reports unavailable, then shows it.
				if (SubM.ActiveMenu==0 && MainMenuBtns[12].Active && IPC.connectionEstablished) 
				{
					if (!Supersonic.Agent.isOfferwallAvailable()) 
						Supersonic.Agent.initOfferwall("YOUR_SUPERSONIC_APP_KEY", SystemInfo.deviceUniqueIdentifier);
					
					Supersonic.Agent.showOfferwall();
				}
				
	}
}
