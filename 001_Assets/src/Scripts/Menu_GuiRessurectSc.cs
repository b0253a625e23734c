/*
 * Runs the revive-or-skip menu shown when a run ends. CallRessurectionGui opens it, starts a
 * ten-second countdown and adds notes for objectives that are between 45% and 99.9% done. While
 * MenuActive is set, Update handles the buttons, the fade-in, the button slide, the note header
 * fade and the timer each frame. Reviving either uses a reward-video success token or pays gems,
 * where the price is revives so far plus one, and may first open an in-app gem purchase. Skip and
 * timer expiry play the splash, show ads and end the session. DeactivateGui is the close path
 * shared by skip, timeout and a successful revive.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public partial class Menu_GuiRessurectSc : MonoBehaviour {
	//Object Link Variables & Constants
	public Menu_BtnSc RessBtn; // Ressurect Button
	public Menu_BtnSc SkipBtn; // Skip Button
	public Menu_BtnSc RVBtn; // RV Button
	public ScreenShotMenu screenshotMenu;
	public GameObject photo;
	private Transform trRoot;	// Root Object Transform
	
	//Generic Data
	public bool MenuActive;
	
	private Core_SceneControlSc SceneC;
	private Core_SesStatControlSc SSC; 
	private Core_InAppControlSc InAppC;
	private Gui_InRunInappSc GuiInApp;
	private Core_ObjectiveTrackerSc OT;
	private Core_CharacterControllerSc CC;
	
	
	// TIMER
	public TextMesh timerTm;
	private float ressTimer;
	private bool skiplock;
	private bool stopTimer;
	
	
	// VISUALS
	public Material backPlateMat;
	public Material SubMat;
	public TextMesh[] AnimatedTextMesh;
	private float MenuTransp;
	public TextMesh[] PriceText;
	
	
	/// <summary>
	/// Only the first call, which sees the value zero, gets through; every later call finds it
	/// above zero.
	/// </summary>
	public int fixVar; // Protection against a double call of CallRessurectionGui
	
	public virtual void Start() {
		// Toggling this child shows or hides the whole menu, so Start must run before
		// CallRessurectionGui or DeactivateGui.
		trRoot = transform.FindChild("Root");
		
		SceneC = (Core_SceneControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SceneControlSc));
		GuiInApp = (Gui_InRunInappSc)GameObject.Find("Gui_RunInApp").GetComponent(typeof(Gui_InRunInappSc));
		OT = (Core_ObjectiveTrackerSc)GameObject.Find("ObjectivesTracker").GetComponent(typeof(Core_ObjectiveTrackerSc));
		
		// The menu starts fully transparent and UpdateTransparancy fades it in.
		backPlateMat.SetFloat("_Blend", 0);
		SubMat.SetFloat("_Blend", 0);
		for (var i=0; i<AnimatedTextMesh.Length; i++) {
			Color textColor = AnimatedTextMesh[i].color;
			textColor.a = 0;
			AnimatedTextMesh[i].color = textColor;
		}
		// The lower queue draws first, so the sub material renders before the back plate.
		backPlateMat.renderQueue = 2998;
		SubMat.renderQueue = 2997;
	}
	
	
	// *** MAIN PROGRAMM TICK ***
	public virtual void Update() {
		if (MenuActive){
			// A new UpdateBtns coroutine starts on every active frame, so each button press is
			// handled on the frame it is seen.
			StartCoroutine(UpdateBtns());
			
			updateBtnsPos();
			UpdateTransparancy();
			UpdateAlmostThereNotes();
			UpdateTimer();
		}
	}
	
	
	public virtual void UpdateTimer() {
		// The countdown runs only while it is positive and not frozen by StopTimer or a reward
		// video. The display floors the value, so 9.4 seconds shows 9.
		if (ressTimer > 0 &&!stopTimer) {
			ressTimer -= Time.deltaTime;
			timerTm.text = Mathf.FloorToInt(ressTimer).ToString();
		
			// Once the timer drops below zero, it takes the same close path as skip, but without
			// skip's half-second wait.
			if (ressTimer<0) {
				StartCoroutine(((BlendControlSc)GameObject.Find("BlendControl").GetComponent(typeof(BlendControlSc))).AnimateSplashIn());
				ShowCommercialAll();
				DeactivateGui();
				SceneC.DeactivateSession();
			}
		}
	}
	
	// UPDATE BUTTONS
	public virtual IEnumerator UpdateBtns() {
		if (Singleton<CommercialController>.Instance.isChartBostOnScreen) yield break; // LOCK MENU ON CHARTBOOST PRESENCE
		
		// Ressurect clears RessBtn.Active itself, so one press starts one revive.
		if (RessBtn.Active) StartCoroutine(Ressurect());
		
		// skiplock stops a second skip from starting during the half-second wait. It is cleared
		// after the session has ended.
		if (SkipBtn.Active && !skiplock) {
			SkipBtn.Active = false;
			skiplock = true;
			photo.SetActive(false);
			StartCoroutine(((BlendControlSc)GameObject.Find("BlendControl").GetComponent(typeof(BlendControlSc))).AnimateSplashIn());
			yield return new WaitForSeconds(0.5f);
			ShowCommercialAll();
			
			DeactivateGui();
			SceneC.DeactivateSession();
			skiplock = false;
		}
		// The RV button only responds while reward video is enabled and a video is available.
		// Active is cleared first so that one press plays one video.
		if (InAppC.RVActive && Singleton<CommercialController>.Instance.IsRewardVideoAwailable()) {
			if (RVBtn.Active) {
				RVBtn.Active = false;
				StartCoroutine(RVRessurect());
			}
		}
	}
	
	// DECIDE WHAT COMMERCIAL PRESENT
	public virtual void ShowCommercialAll() {
		Singleton<CommercialController>.Instance.ShowBanner();
		
		// The banner always shows. The interstitial shows only if any of tasks 0 to 2 is missing
		// or below full progress, so the tasks array needs at least three entries.
		var showCharboost = false;
		MainTask[] tasks = Singleton<ChallengeController>.Instance.challenge.tasks;
		for (var i=0; i<3; i++) {
			if (tasks[i] == null || tasks[i].GetTaskProgress() < 1) {
				showCharboost = true;
				break;
			}
		}
		if (showCharboost) Singleton<CommercialController>.Instance.ShowUpInterstitial();
	}
	
	
	public virtual void StopTimer() {
		stopTimer = true;
	}
	
	
	// RV RESSURRECT
	public virtual IEnumerator RVRessurect() {
		StartCoroutine(InAppC.CallRV());
		// Freezes the countdown so the menu cannot expire while the video plays.
		stopTimer = true;
		
		while (InAppC.RVInProgress) yield return null;
		yield return new WaitForSeconds(0.2f);
		// On success, GameInfo.RVRessurect is cleared so CallRessurectionGui stops offering RV.
		// Ressurect then consumes the token instead of charging gems.
		if (InAppC.RVSuccessToken) {
			GameInfo.RVRessurect = false;
			StartCoroutine(Ressurect());
		}
	}
	
	
	public virtual void UpdateTransparancy() {
		// The fade rises by 1.5 per second and is full after about 0.67 s. MenuTransp keeps
		// growing past 1, but every use clamps it or only tests whether it is above 1. The sub
		// material jumps to full at that point instead of fading.
		if (btnAnimMode) MenuTransp += Time.deltaTime*1.5f;
		else MenuTransp = 0;
		backPlateMat.SetFloat("_Blend", Mathf.Clamp01(MenuTransp));
		
		if (MenuTransp>1) SubMat.SetFloat("_Blend", 1);
		
		
		for (var i=0; i<AnimatedTextMesh.Length; i++) {
			Color textColor = AnimatedTextMesh[i].color;
			textColor.a = Mathf.Clamp01(MenuTransp);
			AnimatedTextMesh[i].color = textColor;
		}
	}
	
	
	
	// -- CALLERS
	
	// CALL RESSURECTION GUI
	public virtual IEnumerator CallRessurectionGui() {
		if (fixVar++ > 0) yield break; // Protection against a double call
		
		Debug.Log("ResBug: RessurectionGui Call.");
		
		stopTimer = false;
		
		// The controllers are looked up lazily because Ressurect may run and fill them either
		// before or after this call.
		if (!SSC) SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		if (!InAppC) InAppC = (Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
		
		
		
		var canCallResurect = true;
		
		
		if (canCallResurect) {
			
			MenuActive = true;
			trRoot.gameObject.SetActive(true);
			
			if (!SSC) SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
			
			backPlateMat.SetFloat("_Blend", 0);
			SubMat.SetFloat("_Blend", 0);
			
			
			// The price shown is revives used plus one, so after two revives it shows 3. Ressurect
			// charges the same amount.
			PriceText[0].text = (SSC.Ressurections+1).ToString();
			PriceText[1].text = (SSC.Ressurections+1).ToString();
			btnAnimMode = true;
			
			ressTimer = 10;
			
			AlmostThere();
			
			skiplock = false;
			
			// The RV button and the screenshot menu's RV mode appear only when reward video is
			// enabled, a video is available and GameInfo.RVRessurect still allows it.
			if (InAppC.RVActive && Singleton<CommercialController>.Instance.IsRewardVideoAwailable() && GameInfo.RVRessurect) {
				RVBtn.gameObject.SetActive(true);
				screenshotMenu.MakeScreenShootMenu(true);
			}
			else {
				RVBtn.gameObject.SetActive(false);
				screenshotMenu.MakeScreenShootMenu(false);
			}
		}
		else {
			StartCoroutine(((BlendControlSc)GameObject.Find("BlendControl").GetComponent(typeof(BlendControlSc))).AnimateSplashIn());
			yield return new WaitForSeconds(0.5f);
			DeactivateGui();
			SceneC.DeactivateSession();
		}
	}
	
	
	
	// DECIDE FINAL TEXT STRING HEIGHT ON LENGTH
	public virtual int GetLineCount( string  input ,  int lineLength ) {
		// Counts lines with a greedy word wrap: a word that makes the line longer than lineLength
		// starts a new line. The leading space makes the first line measure one character longer.
		// With lineLength 10 and "aa bbbb cccc": " aa" is 3, " aa bbbb" is 8, " aa bbbb cccc" is
		// 13 and breaks, giving 2.
		var splitLine = input.Split(' ');
		var actualLine = string.Empty;
		var lineCount = 1;
		
		for (var i=0; i<splitLine.Length; i++) {
			var lineString = (actualLine + " " + splitLine[i]);
			
			if (lineString.Length>lineLength) {
				actualLine = splitLine[i];
				lineCount++;
			}
			else {
				actualLine = lineString;
			}
		}
		return lineCount;
	}
	
	
	
	private string note_objectiveIcon = "Test Icon";
	public GameObject note_root;
	public TextMesh[] note_headerText;
	
	
	private bool notr_animSwitch;
	private float notr_anim;
	
	
	/// <summary>
	/// The notes built by AlmostThere stay here until DeactiveteAlmostThere destroys their objects
	/// and clears the list.
	/// </summary>
	private List<AlmostThereNote> totalNotes = new List<AlmostThereNote>();
	public Transform note_Prefab;
	// ALMOST THERE!
	public virtual void AlmostThere() {
		Debug.Log("ResBug: AlmostThere Call.");
		
		string tempString = null;
		
		// *** OBJECTIVE 1 ***
		if (!OT.GetObjectiveStatus(0)) {
			MainTask t1 = OT.GetCurrentObjective(0);
			// The progress ratio is clamped to 0..1. Only a ratio strictly between 0.45 and 0.999
			// adds a note, so 0.6 qualifies and 1 does not.
			var objectiveProgress = Mathf.Clamp01(t1.counter/t1.limmit);
			if (objectiveProgress > 0.45f && objectiveProgress < 0.999f) {
				var newNote = new AlmostThereNote();
				
				newNote.Icon = note_objectiveIcon;
				tempString = t1.GetMessage();
				// RESIZE MESSAGE
				tempString = ResolveTextSize(tempString, 30);
				
				newNote.Descr = tempString;
				totalNotes.Add(newNote);
			}
		}
		
		// *** OBJECTIVE 2 ***
		if (!OT.GetObjectiveStatus(1)) {
			MainTask t2 = OT.GetCurrentObjective(1);
			var objectiveProgress = Mathf.Clamp01(t2.counter/t2.limmit);
			if (objectiveProgress > 0.45f && objectiveProgress < 0.999f) {
				var newNote = new AlmostThereNote();
				
				newNote.Icon = note_objectiveIcon;
				tempString = t2.GetMessage();
				// RESIZE MESSAGE
				tempString = ResolveTextSize(tempString, 30);
				
				newNote.Descr = tempString;
				totalNotes.Add(newNote);
			}
		}
		
		// *** OBJECTIVE 3 ***
		if (!OT.GetObjectiveStatus(2)) {
			MainTask t3 = OT.GetCurrentObjective(2);
			var objectiveProgress = Mathf.Clamp01(t3.counter/t3.limmit);
			if (objectiveProgress > 0.45f && objectiveProgress < 0.999f) {
				var newNote = new AlmostThereNote();
				
				newNote.Icon = note_objectiveIcon;
				tempString = t3.GetMessage();
				// RESIZE MESSAGE
				tempString = ResolveTextSize(tempString, 30);
				newNote.Descr = tempString;
				totalNotes.Add(newNote);
			}
		}
		
		// ACTIVATE MAIN ROOT
		if (totalNotes.Count>0) {
			notr_animSwitch = true;
			notr_anim = 0;
			
			note_root.SetActive(true);
		}
		
		// DRAW NOTES
		for (var i=0; i<totalNotes.Count; i++) {
			totalNotes[i].Trans = (Transform)Instantiate(note_Prefab);
			totalNotes[i].Trans.parent = note_root.transform;
			// Notes stack 0.12 apart along local z, starting at 0.13, so the note with i=2 sits at
			// 0.37.
			totalNotes[i].Trans.localPosition = new Vector3(0.22f, 0, 0.13f + 0.12f*i);
			totalNotes[i].Trans.localEulerAngles = new Vector3(90, 180, 0);
			
			totalNotes[i].anim_text = (TextMesh)totalNotes[i].Trans.GetComponent(typeof(TextMesh));
			totalNotes[i].anim_shadow = (TextMesh)totalNotes[i].Trans.FindChild("Shadow").GetComponent(typeof(TextMesh));
			totalNotes[i].anim_icon = totalNotes[i].Trans.FindChild("Icon").renderer.material;
			totalNotes[i].anim_text.text = totalNotes[i].Descr;
			totalNotes[i].anim_shadow.text = totalNotes[i].Descr;
		}
		
	}
	
	
	// UPDATE ALMOST THERE NOTES ANIMATION
	public virtual void UpdateAlmostThereNotes() {
		// Animate in-out Root
		if (notr_animSwitch) {
			// The header alpha rises over one second and its shadow tops out at 0.75.
			// note_headerText needs the text at index 0 and the shadow at index 1.
			notr_anim += Time.deltaTime;
			
			var anim = Mathf.Clamp01(notr_anim);
			
			Color headerColor = note_headerText[0].color;
			headerColor.a = anim;
			note_headerText[0].color = headerColor;
			var shadowAnim = Mathf.Clamp01(notr_anim)*0.75f;   // 0.75f is shadow alpha
			Color shadowColor = note_headerText[1].color;
			shadowColor.a = shadowAnim;
			note_headerText[1].color = shadowColor;
		}
	}
	
	
	
	public virtual void DeactiveteAlmostThere() {
		// Spawned notes are destroyed before the list is cleared, and the header alpha goes back
		// to zero so the next opening fades in from hidden.
		for (var i=0; i<totalNotes.Count; i++) Destroy(totalNotes[i].Trans.gameObject);
		totalNotes.Clear();
		
		notr_animSwitch = false;
		note_root.SetActive(false);
		
		Color headerColor = note_headerText[0].color;
		headerColor.a = 0;
		note_headerText[0].color = headerColor;
		Color shadowColor = note_headerText[1].color;
		shadowColor.a = 0;
		note_headerText[1].color = shadowColor;
	}
	
	
	
	/// <summary>
	/// Flags are cleared before the update calls so that the slide, fade and text alpha snap back
	/// to their start state. Update stops driving them once MenuActive is false.
	/// </summary>
	public virtual void DeactivateGui() {
		MenuActive = false;
		btnAnimMode = false;
		trRoot.gameObject.SetActive(false);
		MenuTransp = 0;
		updateBtnsPos();
		UpdateTransparancy();
		DeactiveteAlmostThere();
		photo.SetActive(false);
	}
	
	
	
	// BUTTON ANIMATION VARIABLES
	public Transform[] btnEl; // RessBtn 0-1 (PicTrans / RayBak Trans) || SkipBtn 2-3 (PicTrans / RayBak Trans) || BottomTextBackgroundTrans 4
	/// <summary>
	/// This is the time along the slide curves. It advances at 1.3 per second while btnAnimMode is
	/// set and resets to 0 when it clears.
	/// </summary>
	public float btnAnim;
	public bool btnAnimMode;
	public AnimationCurve btnAnim_C;
	public AnimationCurve btnAnim_A;
	// UPDATE BUTTON POSITIONS
	public virtual void updateBtnsPos() {
		// *** RESS BUTTON UPDATE ***
		var tempPos = btnEl[1].localPosition.z - 0.0365f;
		btnEl[0].localPosition = new Vector3(btnEl[0].localPosition.x, btnEl[0].localPosition.y, tempPos );
		
		var clampVar = Mathf.Clamp(btnEl[0].localPosition.z, -0.0066f, 0.0253f);
		btnEl[0].localPosition = new Vector3(btnEl[0].localPosition.x, btnEl[0].localPosition.y, clampVar);
		
		// *** SKIP BUTTON UPDATE ***
		tempPos = btnEl[3].localPosition.z - 0.0365f;
		btnEl[2].localPosition = new Vector3(btnEl[2].localPosition.x, btnEl[2].localPosition.y, tempPos );
		
		clampVar = Mathf.Clamp(btnEl[2].localPosition.z, -0.0066f, 0.0253f);
		btnEl[2].localPosition = new Vector3(btnEl[2].localPosition.x, btnEl[2].localPosition.y, clampVar);
		
		
		if (btnAnimMode) btnAnim += Time.deltaTime*1.3f;
		if (!btnAnimMode && btnAnim>0) btnAnim = 0;
		
		
		// *** ANIMATE ***
		var posAnim = btnAnim_C.Evaluate(btnAnim);
		btnEl[1].localPosition = new Vector3( btnEl[1].localPosition.x, btnEl[1].localPosition.y, posAnim );
		
		
		posAnim = btnAnim_A.Evaluate(btnAnim);
		btnEl[3].localPosition = new Vector3( btnEl[3].localPosition.x, btnEl[3].localPosition.y, posAnim );
	}
	
	
	
	// *** RESSURECTION ***
	public virtual IEnumerator Ressurect(){
		if (!SSC) SSC = (Core_SesStatControlSc)GameObject.Find("SceneControl").GetComponent(typeof(Core_SesStatControlSc));
		if (!InAppC) InAppC = (Core_InAppControlSc)GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
		
		RessBtn.Active = false;
		// Clearing MenuActive stops Update, so UpdateBtns does not run again while payment is
		// pending.
		MenuActive = false;
		
		
		var ResPrice = SSC.Ressurections+1;
		
		// With no video token and too few gems, the in-app store offers the shortfall, so a price
		// of 3 with 1 gem asks for 2. The coroutine waits until the store releases MenuLock. If
		// the store is not ready, the gem check below fails.
		if (!InAppC.RVSuccessToken && SSC.Cur_Gems < ResPrice) {
			Debug.Log("No Gems!");
			if (InAppC.InAppReady && InAppC.connectionEstablished) {
				note_root.SetActive(false);
				
				GuiInApp.Call_RessInApp(ResPrice - SSC.Cur_Gems.GetValue(), ResPrice);
				
				while (GuiInApp.MenuLock) yield return null;
			}
		}
		
		if (InAppC.RVSuccessToken) {
			// The token takes priority over gems and is consumed so that it cannot revive twice.
			InAppC.RVSuccessToken = false;
			
			StartCoroutine(GameInfo.PlayerSc.Resurrect());
			
			DeactivateGui();
		}
		else if (SSC.Cur_Gems >= ResPrice) {
			// The count goes up before paying, which raises the next price by one.
			SSC.Ressurections = SSC.Ressurections + 1;
			SSC.Pay(0, ResPrice);
			
			StartCoroutine(GameInfo.PlayerSc.Resurrect());
			
			DeactivateGui();
		}
		else
			MenuActive = true;
	}
	
	public virtual void Main() {
		
	}
}
