/*
 * Runs the slide-out submenu of the main menu and tracks which panel is open in ActiveMenu: 0
 * none, 1 ability-slot picker, 2 character, 3 scores, 4 level-up, 5 in-app shop. Most Get* methods
 * toggle, so calling the same one again closes the panel. The ability and shop lists are built by
 * instantiating slot rows under ArrayRoot into TempArray and the button lists, and
 * DeactivateBoostArray destroys them. Update scrolls ArrayRoot by drag, enables only the buttons
 * inside a visible band, and handles presses. A press either writes a boost into
 * CC.ActiveBoostPowers[LastTrgSlot] or buys a shop entry by index. ActivateSubMenuBase must run
 * before ArrayRoot is used, because it looks ArrayRoot up and records its start height.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

[Serializable]
public class Menu_SubMenuSc : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Its collider is the drag area for scrolling, and its renderer is shown only with the score
	/// menu.
	/// </summary>
	public UnityEngine.Transform SlideM;

	public bool SubBaseActive;

	private UnityEngine.Camera MenuCam;

	private UnityEngine.Transform Arrow;

	/// <summary>
	/// Index into CC.ActiveBoostPowers of the slot being edited; DeactivateBoostArray resets it to
	/// 0.
	/// </summary>
	private int LastTrgSlot;

	private UnityEngine.Transform ArrayRoot;

	private Core_BoostDataSc BD;

	/// <summary>
	/// Drag offset in world units, subtracted from ArrayRootActivePoint to give the scroll target
	/// height.
	/// </summary>
	private float AnchorSlide;

	private bool ActiveSliding;

	private UnityEngine.Vector2 StartPointSliding;

	/// <summary>
	/// Height of ArrayRoot when the current drag began.
	/// </summary>
	private float ArrayRootActivePoint;

	/// <summary>
	/// Height of ArrayRoot when it was first found; this is the lower scroll limit.
	/// </summary>
	private float ArrayRootStartPoint;

	/// <summary>
	/// Upper scroll limit, set so the last row can be lifted to the ArrayLowPoint height; it is
	/// never below ArrayRootStartPoint.
	/// </summary>
	private float ArrayMaxClampP;

	private Menu_MainSc MM;

	private Core_LevelControlSc LC;

	/// <summary>
	/// x is added to a button's world y, and y is the half-width of the band in which list buttons
	/// stay enabled.
	/// </summary>
	public UnityEngine.Vector2 ArrayBounds;

	public UnityEngine.Transform BoostDataSlotP;

	/// <summary>
	/// Rows instantiated for the current list. A non-empty list means a list is built, so neither
	/// builder rebuilds it.
	/// </summary>
	public System.Collections.Generic.List<UnityEngine.Transform> TempArray;

	/// <summary>
	/// Entry i belongs to row TempArray[i] and to ActiveBoostarray[i + 1], because boost entry 0
	/// gets no row.
	/// </summary>
	public System.Collections.Generic.List<Menu_BtnSc> BtnsArray;

	public System.Collections.Generic.List<Menu_BtnSc> BtnsArray2;

	public System.Collections.Generic.List<Menu_BtnSc> InAppBtnsArray;

	public UnityEngine.Transform SliderIndi;

	public UnityEngine.GameObject SliderBack;

	public int ActiveMenu;

	private System.Collections.Generic.List<BoostData> ActiveBoostarray;

	private System.Collections.Generic.List<InAppEntry> ActiveInApparray;

	/// <summary>
	/// These are enabled for the list panels (1 and 5) and disabled for the others.
	/// </summary>
	public UnityEngine.Renderer[] BackPlates;

	public UnityEngine.Transform[] ScoreMenuElements;

	public UnityEngine.GameObject ScoreIndi;

	public UnityEngine.Transform[] CharMenuElements;

	public UnityEngine.GameObject LevelIndi;

	public UnityEngine.Vector2 ClampZone;

	public UnityEngine.TextMesh MenuHeader;

	private Menu_DimondIndiSc DM;

	public UnityEngine.GameObject LevelUpIndi;

	private Core_InAppControlSc IC;

	private Core_CharacterControllerSc CC;

	public UnityEngine.Texture[] BtnMats;

	/// <summary>
	/// The lists are created here so Update and DeactivateBoostArray can read Count before any
	/// panel has opened.
	/// </summary>
	public Menu_SubMenuSc()
	{
		TempArray = new System.Collections.Generic.List<UnityEngine.Transform>();
		BtnsArray = new System.Collections.Generic.List<Menu_BtnSc>();
		BtnsArray2 = new System.Collections.Generic.List<Menu_BtnSc>();
		InAppBtnsArray = new System.Collections.Generic.List<Menu_BtnSc>();
	}

	/// <summary>
	/// Looks up scene objects by name, so those names must exist in the scene.
	/// </summary>
	public virtual void Start()
	{
		MenuCam = UnityEngine.GameObject.Find("Menu Camera").camera;
		BD = (Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
		MM = (Menu_MainSc)transform.GetComponent(typeof(Menu_MainSc));
		DM = (Menu_DimondIndiSc)UnityEngine.GameObject.Find("DinondIndi").GetComponent(typeof(Menu_DimondIndiSc));
		LC = (Core_LevelControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
	}

	public virtual void CloseMenus()
	{
		DeactivateBoostArray();
		ActiveMenu = 0;
		DeactivateSubMenuBase();
	}

	/// <summary>
	/// The ability picker opens only for a slot other than the one already shown and only when
	/// LC.Boostlevel is above 1; in every other case the submenu closes. Example: slot 2 then slot
	/// 2 closes it, and slot 2 then slot 3 keeps the rows and only refreshes their buttons for slot
	/// 3.
	/// </summary>
	public virtual void GetBoost(int TrgSlot, UnityEngine.Vector3 ArrowPoint)
	{
		DM.Close();
		if (ActiveMenu == 5)
		{
			DeactivateBoostArray();
			ActiveMenu = 0;
			DeactivateSubMenuBase();
		}
		if (LastTrgSlot != TrgSlot && LC.Boostlevel > 1)
		{
			LastTrgSlot = TrgSlot;
			if(!(SubBaseActive)) ActivateSubMenuBase();
			if (ActiveMenu != 1)
			{
				ActiveMenu = 1;
				DeactivateCharMenu();
				DeactivateScoreMenu();
				// The scroll position resets only when switching in from another panel, not
				// between slots.
				UnityEngine.Vector3 vector = ArrayRoot.position;
				vector.y = ArrayRootStartPoint;
				ArrayRoot.position = vector;
				AnchorSlide = ArrayRootStartPoint;
			}
			for (int j = 0; j < BackPlates.Length; j++)
			{
				BackPlates[j].enabled = true;
			}
			SetArrow(ArrowPoint);
			MenuHeader.text = "Abilities";
			// This builds rows only if none exist; it always recomputes the Use, Remove or Active
			// state.
			IniBoostArray();
		}
		else
		{
			ActiveMenu = 0;
			DeactivateSubMenuBase();
		}
	}

	/// <summary>
	/// A second call while the character panel is open closes it.
	/// </summary>
	public virtual void GetCharMenu(UnityEngine.Vector3 ArrowPoint)
	{
		DM.Close();
		if (ActiveMenu != 2)
		{
			if(!(SubBaseActive)) ActivateSubMenuBase();
			for (int j = 0; j < BackPlates.Length; j++)
			{
				BackPlates[j].enabled = false;
			}
			ActiveMenu = 2;
			IniCharMenu();
			SetArrow(ArrowPoint);
			DeactivateBoostArray();
			DeactivateScoreMenu();
		}
		else
		{
			ActiveMenu = 0;
			DeactivateCharMenu();
			DeactivateScoreMenu();
			DeactivateSubMenuBase();
		}
	}

	public virtual void GetScoreMenu()
	{
		DM.Close();
		if (ActiveMenu != 3)
		{
			ActiveMenu = 3;
			DeactivateLevelUpMenu();
			DeactivateCharMenu();
			DeactivateBoostArray();
			if(!(SubBaseActive)) ActivateSubMenuBase();
			SetArrow(new UnityEngine.Vector3(100, 0, 0));
			AnchorSlide = ArrayRootStartPoint;
			SliderBack.SetActive(false);
			for (int j = 0; j < BackPlates.Length; j++)
			{
				BackPlates[j].enabled = false;
			}
			IniScoreMenu();
		}
		else
		{
			ActiveMenu = 0;
			DeactivateScoreMenu();
			DeactivateSubMenuBase();
		}
	}

	/// <summary>
	/// The shop shares TempArray with the ability list, so DeactivateBoostArray above must clear it
	/// first or IniInAppArray would skip the build.
	/// </summary>
	public virtual void GetInAppMenu(UnityEngine.Vector3 ArrowPoint)
	{
		DM.Close();
		if (ActiveMenu != 5)
		{
			ActiveMenu = 5;
			DeactivateLevelUpMenu();
			DeactivateCharMenu();
			DeactivateBoostArray();
			DeactivateScoreMenu();
			// ArrayRoot is null until ActivateSubMenuBase has run once.
			if (ArrayRoot != null)
			{
				UnityEngine.Vector3 vector = ArrayRoot.position;
				vector.y = ArrayRootStartPoint;
				ArrayRoot.position = vector;
			}
			if (AnchorSlide != 0) AnchorSlide = ArrayRootStartPoint;
			if(!(SubBaseActive)) ActivateSubMenuBase();
			MenuHeader.text = "Souls Shop";
			// Runs after ActivateSubMenuBase so ArrayRoot exists to parent the rows.
			IniInAppArray();
			UpdateSlideIndi();
			SetArrow(ArrowPoint);
			for (int j = 0; j < BackPlates.Length; j++)
			{
				BackPlates[j].enabled = true;
			}
		}
		else
		{
			ActiveMenu = 0;
			DeactivateSubMenuBase();
		}
	}

	/// <summary>
	/// There is no close branch; a repeat call while panel 4 is open does nothing.
	/// </summary>
	public virtual void GetLevelUpMenu()
	{
		DM.Close();
		if (ActiveMenu != 4)
		{
			ActiveMenu = 4;
			DeactivateCharMenu();
			DeactivateBoostArray();
			if(!(SubBaseActive)) ActivateSubMenuBase();
			SetArrow(new UnityEngine.Vector3(100, 0, 0));
			AnchorSlide = ArrayRootStartPoint;
			SliderBack.SetActive(false);
			for (int j = 0; j < BackPlates.Length; j++)
			{
				BackPlates[j].enabled = false;
			}
			IniSLevelUpMenu();
		}
	}

	public virtual void IniSLevelUpMenu()
	{
		LevelUpIndi.SetActive(true);
		StartCoroutine(((Menu_LevelUpSc)LevelUpIndi.GetComponent(typeof(Menu_LevelUpSc))).AnimateLevelUp());
	}

	public virtual void DeactivateLevelUpMenu()
	{
		((Menu_LevelUpSc)LevelUpIndi.GetComponent(typeof(Menu_LevelUpSc))).DeactivateMenu();
		LevelUpIndi.SetActive(false);
	}

	public virtual void IniScoreMenu()
	{
		SlideM.renderer.enabled = true;
		ScoreIndi.SetActive(true);
		for (int j = 0; j < ScoreMenuElements.Length; j++)
		{
			ScoreMenuElements[j].renderer.enabled = true;
		}
		((Menu_ScoreIndiSc)ScoreIndi.GetComponent(typeof(Menu_ScoreIndiSc))).SetScores();
	}

	public virtual void DeactivateScoreMenu()
	{
		SlideM.renderer.enabled = false;
		ScoreIndi.SetActive(false);
		for (int j = 0; j < ScoreMenuElements.Length; j++)
		{
			ScoreMenuElements[j].renderer.enabled = false;
		}
	}

	/// <summary>
	/// Called after a boost is assigned and when the shop loses its connection.
	/// </summary>
	public virtual void DeactivateAll()
	{
		ActiveMenu = 0;
		DeactivateBoostArray();
		DeactivateScoreMenu();
		DeactivateSubMenuBase();
		DeactivateCharMenu();
	}

	public virtual void IniCharMenu()
	{
		SliderBack.SetActive(false);
		LevelIndi.SetActive(true);
		((Menu_LevelIndiSc)LevelIndi.GetComponent(typeof(Menu_LevelIndiSc))).Ini();
		for (int j = 0; j < CharMenuElements.Length; j++)
		{
			CharMenuElements[j].renderer.enabled = true;
		}
	}

	public virtual void DeactivateCharMenu()
	{
		LevelIndi.SetActive(false);
		for (int j = 0; j < CharMenuElements.Length; j++)
		{
			CharMenuElements[j].renderer.enabled = false;
		}
	}

	/// <summary>
	/// While the shop is open, it closes everything as soon as the in-app controller reports no
	/// connection; the controller is looked up lazily.
	/// </summary>
	public virtual void UpdateInAppConnectionCheck()
	{
		if (ActiveMenu == 5)
		{
			if (IC == null) IC = (Core_InAppControlSc)UnityEngine.GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
			if (!(IC.connectionEstablished)) DeactivateAll();
		}
	}

	/// <summary>
	/// Builds one row per loaded shop entry, spaced 0.16 apart on local z; for example, 5 entries
	/// sit at z 0, 0.16, 0.32, 0.48 and 0.64. Row k maps to entry k, which the purchase handler
	/// relies on.
	/// </summary>
	public virtual void IniInAppArray()
	{
		float y = UnityEngine.GameObject.Find("ArrayLowPoint").transform.position.y;
		if (IC == null) IC = (Core_InAppControlSc)UnityEngine.GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
		if (TempArray.Count == 0)
		{
			ActiveInApparray = IC.LoadedInAppList;
			int count = ActiveInApparray.Count;
			for (int i = 0; i < count; i++)
			{
				UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(BoostDataSlotP);
				transform.parent = ArrayRoot;
				transform.localPosition = UnityEngine.Vector3.zero;
				UnityEngine.Vector3 localPosition = transform.localPosition;
				localPosition.z = i * 0.16f;
				transform.localPosition = localPosition;
				((UnityEngine.TextMesh)transform.FindChild("BoostName").GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveInApparray[i].Description;
				((UnityEngine.TextMesh)transform.FindChild("BoostDiscription").GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveInApparray[i].SubDescription;
				UnityEngine.Texture texture = (UnityEngine.Texture)UnityEngine.Resources.Load("Menu/InnAppIcons/" + ActiveInApparray[i].DisplayTexture);
				if (texture != null)
				{
					transform.FindChild("BoostPlate").renderer.material.SetTexture("_MainTex", texture);
					transform.FindChild("BoostPlate").localScale = new UnityEngine.Vector3((float)1.4, (float)1.4, (float)1.4);
				}
				else transform.FindChild("BoostPlate").renderer.material.SetTexture("_MainTex", null);
				UnityEngine.Vector3 localPosition2 = transform.FindChild("BoostPlate").localPosition;
				localPosition2.y = (float) - 0.075;
				transform.FindChild("BoostPlate").localPosition = localPosition2;
				((UnityEngine.TextMesh)transform.FindChild("BoostCost").GetComponent(typeof(UnityEngine.TextMesh))).text = string.Empty;
				transform.FindChild("Boost_PriceBack_2").renderer.enabled = false;
				transform.FindChild("SoulIcon_2").renderer.enabled = false;
				// Recomputed for every row, so the last row sets the final limit. If that row is
				// already above the low point, the result falls below the start and is raised to
				// it, which leaves no scroll.
				ArrayMaxClampP = ArrayRootStartPoint + (y - transform.position.y);
				if (!(ArrayMaxClampP >= ArrayRootStartPoint)) ArrayMaxClampP = ArrayRootStartPoint;
				Menu_BtnSc menu_BtnSc = (Menu_BtnSc)transform.FindChild("SlideM_Btn").GetComponent(typeof(Menu_BtnSc));
				// Places the buy button at 82% of the menu camera's viewport width.
				float x = MenuCam.ViewportToWorldPoint(new UnityEngine.Vector3(0.82f, 0, 0)).x;
				UnityEngine.Vector3 position = menu_BtnSc.transform.position;
				position.x = x;
				menu_BtnSc.transform.position = position;
				UnityEngine.Vector3 localPosition3 = menu_BtnSc.transform.localPosition;
				localPosition3.y = (float) - 0.12;
				menu_BtnSc.transform.localPosition = localPosition3;
				// Type 4 only sets the texture and label scale; the price text is written next.
				SetBtn(menu_BtnSc.transform, 4);
				((UnityEngine.TextMesh)menu_BtnSc.transform.FindChild("BoostName").GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveInApparray[i].DisplayPrice;
				InAppBtnsArray.Add(menu_BtnSc);
				TempArray.Add(transform);
			}
		}
	}

	/// <summary>
	/// Builds rows for every available boost except entry 0, with row i-1 holding entry i. It then
	/// sets each row's button on every call: Remove if the boost fills the edited slot, Active if
	/// it fills another slot, Use otherwise. Example: ActiveBoostPowers [A, B, None, None] and
	/// LastTrgSlot 1 give A Active and B Remove. Only slots 0 to 3 are checked.
	/// </summary>
	public virtual void IniBoostArray()
	{
		float y = UnityEngine.GameObject.Find("ArrayLowPoint").transform.position.y;
		if (CC == null) CC = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		if (TempArray.Count == 0)
		{
			ActiveBoostarray = BD.GetAvailableBoost();
			int count = ActiveBoostarray.Count;
			for (int i = 1; i < count; i++)
			{
				UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(BoostDataSlotP);
				transform.parent = ArrayRoot;
				transform.localPosition = UnityEngine.Vector3.zero;
				UnityEngine.Vector3 localPosition = transform.localPosition;
				localPosition.z = (i - 1) * 0.16f;
				transform.localPosition = localPosition;
				((UnityEngine.TextMesh)transform.FindChild("BoostName").GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Name;
				((UnityEngine.TextMesh)transform.FindChild("BoostDiscription").GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Discrition;
				UnityEngine.Texture texture = (UnityEngine.Texture)UnityEngine.Resources.Load("Menu/BoostIcons/" + ActiveBoostarray[i].BoostTexture);
				if (texture != null) transform.FindChild("BoostPlate").renderer.material.SetTexture("_MainTex", texture);
				else transform.FindChild("BoostPlate").renderer.material.SetTexture("_MainTex", null);
				// Gem-priced boosts hide the soul cost and show the gem icon and gem cost fields
				// instead.
				if (!ActiveBoostarray[i].GemPrice) ((UnityEngine.TextMesh)transform.FindChild("BoostCost").GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Price.ToString();
				else
				{
					transform.FindChild("BoostCost").renderer.enabled = false;
					transform.FindChild("SoulIcon_2").renderer.enabled = false;
					transform.FindChild("GemIcon").renderer.enabled = true;
					transform.FindChild("BoostCostGem").renderer.enabled = true;
					((UnityEngine.TextMesh)transform.FindChild("BoostCostGem").GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Price.ToString();
				}
				ArrayMaxClampP = ArrayRootStartPoint + (y - transform.position.y);
				if (!(ArrayMaxClampP >= ArrayRootStartPoint)) ArrayMaxClampP = ArrayRootStartPoint;
				Menu_BtnSc menu_BtnSc = (Menu_BtnSc)transform.FindChild("SlideM_Btn2").GetComponent(typeof(Menu_BtnSc));
				Menu_BtnSc menu_BtnSc2 = (Menu_BtnSc)transform.FindChild("SlideM_Btn").GetComponent(typeof(Menu_BtnSc));
				float x = MenuCam.ViewportToWorldPoint(new UnityEngine.Vector3(0.82f, 0, 0)).x;
				UnityEngine.Vector3 position = menu_BtnSc2.transform.position;
				position.x = x;
				menu_BtnSc2.transform.position = position;
				BtnsArray.Add(menu_BtnSc2);
				BtnsArray2.Add(menu_BtnSc);
				TempArray.Add(transform);
			}
		}
		for (int i = 1; i < ActiveBoostarray.Count; i++)
		{
			bool inUse = false;
			for (int k = 0; k < 4; k++)
			{
				if (CC.ActiveBoostPowers[k] == ActiveBoostarray[i].BoostPower)
				{
					inUse = true;
				}
			}
			UnityEngine.Transform slideBtn = TempArray[i - 1].FindChild("SlideM_Btn");
			if ((int)CC.ActiveBoostPowers[LastTrgSlot] == (int)ActiveBoostarray[i].BoostPower)
			{
				SetBtn(slideBtn, 1);
			}
			else if (inUse)
			{
				SetBtn(slideBtn, 2);
			}
			else
			{
				SetBtn(slideBtn, 0);
			}
		}
	}

	/// <summary>
	/// Destroys every row and clears all three button lists, whichever panel built them.
	/// </summary>
	public virtual void DeactivateBoostArray()
	{
		if (TempArray.Count > 0)
		{
			for (int j = 0; j < TempArray.Count; j++)
			{
				UnityEngine.Object.Destroy(TempArray[j].gameObject);
			}
			TempArray.Clear();
			BtnsArray.Clear();
			BtnsArray2.Clear();
			InAppBtnsArray.Clear();
		}
		LastTrgSlot = 0;
	}

	/// <summary>
	/// The slider and button checks run only while a list exists. The indicator and connection
	/// checks run every frame.
	/// </summary>
	public virtual void Update()
	{
		if (TempArray.Count > 0)
		{
			UpdateBoostSlider();
			UpdateBoostArrayActivity();
		}
		UpdateSlideIndi();
		UpdateInAppConnectionCheck();
	}

	/// <summary>
	/// A button is disabled when |y + ArrayBounds.x| is greater than |ArrayBounds.y| and enabled
	/// when it is less; at equality it keeps its state. Example: with bounds (-0.5, 0.3), y 0.9
	/// gives 0.4 and disables, while y 0.7 gives 0.2 and enables. Paired ability buttons switch
	/// together.
	/// </summary>
	public virtual void UpdateBoostArrayActivity()
	{
		int count = BtnsArray.Count;
		for (int i = 0; i < count; i++)
		{
			if (BtnsArray[i].enabled && !(UnityEngine.Mathf.Abs(BtnsArray[i].transform.position.y + ArrayBounds.x) <= UnityEngine.Mathf.Abs(ArrayBounds.y)))
			{
				(BtnsArray[i]).enabled = false;
				(BtnsArray2[i]).enabled = false;
			}
			if (!BtnsArray[i].enabled && !(UnityEngine.Mathf.Abs(BtnsArray[i].transform.position.y + ArrayBounds.x) >= UnityEngine.Mathf.Abs(ArrayBounds.y)))
			{
				(BtnsArray[i]).enabled = true;
				(BtnsArray2[i]).enabled = true;
			}
		}
		int count2 = InAppBtnsArray.Count;
		for (int j = 0; j < count2; j++)
		{
			if (InAppBtnsArray[j].enabled && !(UnityEngine.Mathf.Abs(InAppBtnsArray[j].transform.position.y + ArrayBounds.x) <= UnityEngine.Mathf.Abs(ArrayBounds.y)))
			{
				(InAppBtnsArray[j]).enabled = false;
			}
			if (!InAppBtnsArray[j].enabled && !(UnityEngine.Mathf.Abs(InAppBtnsArray[j].transform.position.y + ArrayBounds.x) >= UnityEngine.Mathf.Abs(ArrayBounds.y)))
			{
				(InAppBtnsArray[j]).enabled = true;
			}
		}
	}

	/// <summary>
	/// The scrollbar shows only with more than 4 rows. Its z runs from -0.5 at the start height to
	/// 0.01 at the upper limit; for example, progress 0.5 gives z -0.245. Mathf.Lerp clamps the
	/// progress to 0..1.
	/// </summary>
	public virtual void UpdateSlideIndi()
	{
		if (SliderIndi != null)
		{
			if (ArrayRoot != null && TempArray.Count > 4)
			{
				if (!(SliderBack.active)) SliderBack.SetActive(true);
				float progress = (ArrayRootStartPoint - ArrayRoot.position.y) / (ArrayRootStartPoint - ArrayMaxClampP);
				float indiZ = UnityEngine.Mathf.Lerp((float) - 0.5, (float)0.01, progress);
				UnityEngine.Vector3 localPosition = SliderIndi.localPosition;
				localPosition.z = indiZ;
				SliderIndi.localPosition = localPosition;
			}
			else if (SliderBack.active) SliderBack.SetActive(false);
		}
	}

	/// <summary>
	/// A drag begins only when a press ray hits SlideM's collider within 100 units.
	/// </summary>
	public virtual void UpdateBoostSlider()
	{
		if (UnityEngine.Input.GetButtonDown("Fire1"))
		{
			UnityEngine.Ray ray = MenuCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
			UnityEngine.RaycastHit raycastHit = default(UnityEngine.RaycastHit);
			if (SlideM.collider.Raycast(ray, out raycastHit, 100))
			{
				ActiveSliding = true;
				ArrayRootActivePoint = ArrayRoot.position.y;
				StartPointSliding = (UnityEngine.Vector2)UnityEngine.Input.mousePosition;
			}
		}
		if (ActiveSliding && UnityEngine.Input.GetButtonUp("Fire1")) ActiveSliding = false;
		// Drag distance in pixels times 0.00185. Dragging up 200 pixels gives -0.37, so the target
		// is 0.37 above the drag start.
		if (ActiveSliding) AnchorSlide = (StartPointSliding.y - UnityEngine.Input.mousePosition.y) * 0.00185f;
		// Eases toward the target at a rate of deltaTime times 12 instead of jumping to it.
		float slideY = UnityEngine.Mathf.Lerp(ArrayRoot.position.y, ArrayRootActivePoint - AnchorSlide, UnityEngine.Time.deltaTime * 12);
		UnityEngine.Vector3 position = ArrayRoot.position;
		position.y = slideY;
		ArrayRoot.position = position;
		// Keeps the list between its start height and the upper limit.
		float clampedY = UnityEngine.Mathf.Clamp(ArrayRoot.position.y, ArrayRootStartPoint, ArrayMaxClampP);
		UnityEngine.Vector3 position2 = ArrayRoot.position;
		position2.y = clampedY;
		ArrayRoot.position = position2;
		float localY = UnityEngine.Mathf.Clamp(ArrayRoot.position.y, 0, 0.001f);
		UnityEngine.Vector3 localPosition = ArrayRoot.localPosition;
		localPosition.y = localY;
		ArrayRoot.localPosition = localPosition;
		// BtnsArray is filled only by IniBoostArray, which sets CC first, so CC is set whenever
		// this loop runs.
		for (int i = 0; i < BtnsArray.Count; i++)
		{
			if (BtnsArray[i].Active || BtnsArray2[i].Active)
			{
				(BtnsArray[i]).Active = false;
				(BtnsArray2[i]).Active = false;
				bool inUse = false;
				for (int j = 0; j < 4; j++)
				{
					if ((int)CC.ActiveBoostPowers[j] == (int)ActiveBoostarray[i + 1].BoostPower)
					{
						inUse = true;
					}
				}
				// A boost already in the edited slot is cleared to None. An unused boost is
				// assigned and all panels close. A boost used in another slot changes nothing, but
				// the build is still refreshed.
				if ((int)CC.ActiveBoostPowers[LastTrgSlot] == (int)ActiveBoostarray[i + 1].BoostPower)
				{
					CC.ActiveBoostPowers[LastTrgSlot] = BoostPower.None;
					SetBtn(BtnsArray[i].transform, 0);
				}
				else
				{
					if (!inUse)
					{
						CC.ActiveBoostPowers[LastTrgSlot] = ActiveBoostarray[i + 1].BoostPower;
						DeactivateAll();
					}
				}
				MM.UpdateBoostBuild();
			}
		}
		int count2 = InAppBtnsArray.Count;
		for (int k = 0; k < count2; k++)
		{
			// Index k matches the position in IC.LoadedInAppList because rows were built in list
			// order.
			if ((InAppBtnsArray[k]).Active)
			{
				(InAppBtnsArray[k]).Active = false;
				UnityEngine.Debug.Log(k);
				IC.BuyInApp(k);
			}
		}
	}

	/// <summary>
	/// Types 0 (Use), 1 (Remove) and 2 (Active) set the label and texture. Type 4 keeps the label
	/// and uses texture 0. Any other value changes nothing. BtnMats needs at least 3 entries.
	/// </summary>
	public virtual void SetBtn(UnityEngine.Transform btnTrn, int btnType)
	{
		if (btnType == 0)
		{
			((UnityEngine.TextMesh)btnTrn.FindChild("BoostName").GetComponent(typeof(UnityEngine.TextMesh))).text = "Use";
			btnTrn.renderer.material.SetTexture("_MainTex", BtnMats[0]);
			btnTrn.FindChild("BoostName").transform.localScale = new UnityEngine.Vector3((float)0.07, (float)0.2, (float)0.11);
		}
		if (btnType == 1)
		{
			((UnityEngine.TextMesh)btnTrn.FindChild("BoostName").GetComponent(typeof(UnityEngine.TextMesh))).text = "Remove";
			btnTrn.renderer.material.SetTexture("_MainTex", BtnMats[1]);
			btnTrn.FindChild("BoostName").transform.localScale = new UnityEngine.Vector3((float)0.055, (float)0.174, (float)0.009);
		}
		if (btnType == 2)
		{
			((UnityEngine.TextMesh)btnTrn.FindChild("BoostName").GetComponent(typeof(UnityEngine.TextMesh))).text = "Active";
			btnTrn.renderer.material.SetTexture("_MainTex", BtnMats[2]);
			btnTrn.FindChild("BoostName").transform.localScale = new UnityEngine.Vector3((float)0.064, (float)0.2, (float)0.011);
		}
		if (btnType == 4)
		{
			btnTrn.renderer.material.SetTexture("_MainTex", BtnMats[0]);
			btnTrn.FindChild("BoostName").transform.localScale = new UnityEngine.Vector3((float)0.06, (float)0.188, (float)0.103);
		}
	}

	/// <summary>
	/// ArrayRoot is found only once, so ArrayRootStartPoint is its height at the first activation.
	/// Opening resets the scroll and sets Menu_MainSc.TempBlock, which DeactivateSubMenuBase
	/// clears.
	/// </summary>
	public virtual void ActivateSubMenuBase()
	{
		SubBaseActive = true;
		SlideM.gameObject.SetActive(true);
		Arrow = UnityEngine.GameObject.Find("SlideM_BorderArrow").transform;
		if (ArrayRoot == null)
		{
			ArrayRoot = UnityEngine.GameObject.Find("ArrayRoot").transform;
			ArrayRootStartPoint = ArrayRoot.position.y;
			ArrayRootActivePoint = ArrayRootStartPoint;
		}
		UnityEngine.Vector3 position = ArrayRoot.position;
		position.y = ArrayRootStartPoint;
		ArrayRoot.position = position;
		AnchorSlide = ArrayRootStartPoint;
		((Menu_MainSc)transform.GetComponent(typeof(Menu_MainSc))).TempBlock = true;
	}

	public virtual void DeactivateSubMenuBase()
	{
		SubBaseActive = false;
		AnchorSlide = 0;
		SlideM.gameObject.SetActive(false);
		DeactivateBoostArray();
		((Menu_MainSc)transform.GetComponent(typeof(Menu_MainSc))).TempBlock = false;
	}

	/// <summary>
	/// A target in the lower half of the viewport turns the arrow 180 degrees and places it at its
	/// parent's height. Otherwise it faces forward at the ScalePoint height. Either way it takes
	/// the target's x. Example: viewport y 0.3 flips it.
	/// </summary>
	public virtual void SetArrow(UnityEngine.Vector3 TrgPos)
	{
		if (!(MenuCam.WorldToViewportPoint(TrgPos).y >= 0.5f))
		{
			UnityEngine.Vector3 localEulerAngles = Arrow.localEulerAngles;
			localEulerAngles.y = 180;
			Arrow.localEulerAngles = localEulerAngles;
			float y = Arrow.parent.position.y;
			UnityEngine.Vector3 position = Arrow.position;
			position.y = y;
			Arrow.position = position;
		}
		else
		{
			UnityEngine.Vector3 localEulerAngles2 = Arrow.localEulerAngles;
			localEulerAngles2.y = 0;
			Arrow.localEulerAngles = localEulerAngles2;
			float y2 = Arrow.parent.FindChild("ScalePoint").position.y;
			UnityEngine.Vector3 position2 = Arrow.position;
			position2.y = y2;
			Arrow.position = position2;
		}
		float x = TrgPos.x;
		UnityEngine.Vector3 position3 = Arrow.position;
		position3.x = x;
		Arrow.position = position3;
		// Any target whose y is at most 1000 lowers the arrow a further 0.041.
		if ((TrgPos.y <= 1000))
		{
			float arrowY = (float)(Arrow.position.y - 0.041);
			UnityEngine.Vector3 position4 = Arrow.position;
			position4.y = arrowY;
			Arrow.position = position4;
		}
	}

	public virtual void Main()
	{
	}
}
