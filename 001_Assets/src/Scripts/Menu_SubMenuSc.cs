using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class Menu_SubMenuSc : UnityEngine.MonoBehaviour
{
	public UnityEngine.Transform SlideM;

	public bool SubBaseActive;

	private UnityEngine.Camera MenuCam;

	private UnityEngine.Transform Arrow;

	private int LastTrgSlot;

	private UnityEngine.Transform ArrayRoot;

	private Core_BoostDataSc BD;

	private float AnchorSlide;

	private bool ActiveSliding;

	private UnityEngine.Vector2 StartPointSliding;

	private float ArrayRootActivePoint;

	private float ArrayRootStartPoint;

	private float ArrayMaxClampP;

	private Menu_MainSc MM;

	private Core_LevelControlSc LC;

	public UnityEngine.Vector2 ArrayBounds;

	public UnityEngine.Transform BoostDataSlotP;

	public System.Collections.Generic.List<UnityEngine.Transform> TempArray;

	public System.Collections.Generic.List<Menu_BtnSc> BtnsArray;

	public System.Collections.Generic.List<Menu_BtnSc> BtnsArray2;

	public System.Collections.Generic.List<Menu_BtnSc> InAppBtnsArray;

	public UnityEngine.Transform SliderIndi;

	public UnityEngine.GameObject SliderBack;

	public int ActiveMenu;

	private System.Collections.Generic.List<BoostData> ActiveBoostarray;

	private System.Collections.Generic.List<InAppEntry> ActiveInApparray;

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

	public Menu_SubMenuSc()
	{
		TempArray = new System.Collections.Generic.List<UnityEngine.Transform>();
		BtnsArray = new System.Collections.Generic.List<Menu_BtnSc>();
		BtnsArray2 = new System.Collections.Generic.List<Menu_BtnSc>();
		InAppBtnsArray = new System.Collections.Generic.List<Menu_BtnSc>();
	}

	public virtual void Start()
	{
		MenuCam = UnityEngine.GameObject.Find("Menu Camera").camera;
		BD = (Core_BoostDataSc)UnityEngine.GameObject.Find("BoostData").GetComponent(typeof(Core_BoostDataSc));
		MM = (Menu_MainSc)((UnityEngine.Component)this).transform.GetComponent(typeof(Menu_MainSc));
		DM = (Menu_DimondIndiSc)UnityEngine.GameObject.Find("DinondIndi").GetComponent(typeof(Menu_DimondIndiSc));
		LC = (Core_LevelControlSc)UnityEngine.GameObject.Find("SceneControl").GetComponent(typeof(Core_LevelControlSc));
	}

	public virtual void CloseMenus()
	{
		DeactivateBoostArray();
		ActiveMenu = 0;
		DeactivateSubMenuBase();
	}

	public virtual void GetBoost(int TrgSlot, UnityEngine.Vector3 ArrowPoint)
	{
		DM.Close();
		if (((int)ActiveMenu == 5))
		{
			DeactivateBoostArray();
			ActiveMenu = 0;
			DeactivateSubMenuBase();
		}
		if (((int)LastTrgSlot != (int)TrgSlot && LC.Boostlevel > 1))
		{
			LastTrgSlot = TrgSlot;
			if(!(SubBaseActive)) ActivateSubMenuBase();
			if (!(((int)ActiveMenu == 1)))
			{
				ActiveMenu = 1;
				DeactivateCharMenu();
				DeactivateScoreMenu();
				UnityEngine.Vector3 vector = ArrayRoot.position;
				UnityEngine.Vector3 vector2 = vector;
				float num = default(float);
				vector2.y = ArrayRootStartPoint;
				num = vector2.y;
				UnityEngine.Vector3 vector3;
				ArrayRoot.position = vector3 = vector2;
				AnchorSlide = ArrayRootStartPoint;
			}
			for (int j = 0; j < BackPlates.Length; j++)
			{
				BackPlates[j].enabled = true;
			}
			SetArrow(ArrowPoint);
			MenuHeader.text = "Abilities";
			IniBoostArray();
		}
		else
		{
			ActiveMenu = 0;
			DeactivateSubMenuBase();
		}
	}

	public virtual void GetCharMenu(UnityEngine.Vector3 ArrowPoint)
	{
		DM.Close();
		if (!(((int)ActiveMenu == 2)))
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
		if (!(((int)ActiveMenu == 3)))
		{
			ActiveMenu = 3;
			DeactivateLevelUpMenu();
			DeactivateCharMenu();
			DeactivateBoostArray();
			if(!(SubBaseActive)) ActivateSubMenuBase();
			SetArrow(new UnityEngine.Vector3((float)100, (float)0, (float)0));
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

	public virtual void GetInAppMenu(UnityEngine.Vector3 ArrowPoint)
	{
		DM.Close();
		if (!(((int)ActiveMenu == 5)))
		{
			ActiveMenu = 5;
			DeactivateLevelUpMenu();
			DeactivateCharMenu();
			DeactivateBoostArray();
			DeactivateScoreMenu();
			if (ArrayRoot != null)
			{
				UnityEngine.Vector3 vector = ArrayRoot.position;
				UnityEngine.Vector3 vector2 = vector;
				float num = default(float);
				vector2.y = ArrayRootStartPoint;
				num = vector2.y;
				UnityEngine.Vector3 vector3;
				ArrayRoot.position = vector3 = vector2;
			}
			if (!((double)AnchorSlide == 0)) AnchorSlide = ArrayRootStartPoint;
			if(!(SubBaseActive)) ActivateSubMenuBase();
			MenuHeader.text = "Souls Shop";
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

	public virtual void GetLevelUpMenu()
	{
		DM.Close();
		if (!(((int)ActiveMenu == 4)))
		{
			ActiveMenu = 4;
			DeactivateCharMenu();
			DeactivateBoostArray();
			if(!(SubBaseActive)) ActivateSubMenuBase();
			SetArrow(new UnityEngine.Vector3((float)100, (float)0, (float)0));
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

	public virtual void UpdateInAppConnectionCheck()
	{
		if (((int)ActiveMenu == 5))
		{
			if (IC == null) IC = (Core_InAppControlSc)UnityEngine.GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
			if (!(IC.connectionEstablished)) DeactivateAll();
		}
	}

	public virtual void IniInAppArray()
	{
		float y = UnityEngine.GameObject.Find("ArrayLowPoint").transform.position.y;
		if (IC == null) IC = (Core_InAppControlSc)UnityEngine.GameObject.Find("InAppControl").GetComponent(typeof(Core_InAppControlSc));
		if (((int)TempArray.Count == 0))
		{
			ActiveInApparray = IC.LoadedInAppList;
			int num = 0;
			int num2 = (int)ActiveInApparray.Count;
			int num4 = num;
			for (; ((int)num4 < (int)num2); num4 += 1)
			{
				int i = num4;
				UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(BoostDataSlotP);
				transform.parent = ArrayRoot;
				transform.localPosition = UnityEngine.Vector3.zero;
				float num3 = (float)((float)i * 0.16f);
				UnityEngine.Vector3 localPosition = transform.localPosition;
				UnityEngine.Vector3 vector2 = localPosition;
				float num5 = default(float);
				vector2.z = num5 = num3;
				num3 = num5;
				UnityEngine.Vector3 vector3;
				transform.localPosition = vector3 = vector2;
				((UnityEngine.TextMesh)((UnityEngine.Component)transform.FindChild("BoostName")).GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveInApparray[i].Description;
				((UnityEngine.TextMesh)((UnityEngine.Component)transform.FindChild("BoostDiscription")).GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveInApparray[i].SubDescription;
				UnityEngine.Texture texture = (UnityEngine.Texture)UnityEngine.Resources.Load(RuntimeServices.op_Addition("Menu/InnAppIcons/", ActiveInApparray[i].DisplayTexture));
				if (texture != null)
				{
					((UnityEngine.Component)transform.FindChild("BoostPlate")).renderer.material.SetTexture("_MainTex", texture);
					transform.FindChild("BoostPlate").localScale = new UnityEngine.Vector3((float)1.4, (float)1.4, (float)1.4);
				}
				else ((UnityEngine.Component)transform.FindChild("BoostPlate")).renderer.material.SetTexture("_MainTex", null);
				float num6 = (float) - 0.075;
				UnityEngine.Vector3 localPosition2 = transform.FindChild("BoostPlate").localPosition;
				UnityEngine.Vector3 vector4 = localPosition2;
				float num7 = default(float);
				vector4.y = num7 = num6;
				num6 = num7;
				UnityEngine.Vector3 vector5;
				transform.FindChild("BoostPlate").localPosition = vector5 = vector4;
				((UnityEngine.TextMesh)((UnityEngine.Component)transform.FindChild("BoostCost")).GetComponent(typeof(UnityEngine.TextMesh))).text = string.Empty;
				((UnityEngine.Component)transform.FindChild("Boost_PriceBack_2")).renderer.enabled = false;
				((UnityEngine.Component)transform.FindChild("SoulIcon_2")).renderer.enabled = false;
				ArrayMaxClampP = (float)((float)ArrayRootStartPoint + (float)((float)y - (float)transform.position.y));
				if (!((double)ArrayMaxClampP >= (double)ArrayRootStartPoint)) ArrayMaxClampP = ArrayRootStartPoint;
				Menu_BtnSc menu_BtnSc = (Menu_BtnSc)((UnityEngine.Component)transform.FindChild("SlideM_Btn")).GetComponent(typeof(Menu_BtnSc));
				float x = MenuCam.ViewportToWorldPoint(new UnityEngine.Vector3(0.82f, (float)0, (float)0)).x;
				UnityEngine.Vector3 position = ((UnityEngine.Component)menu_BtnSc).transform.position;
				UnityEngine.Vector3 vector6 = position;
				float num8 = default(float);
				vector6.x = num8 = x;
				x = num8;
				UnityEngine.Vector3 vector7;
				((UnityEngine.Component)menu_BtnSc).transform.position = vector7 = vector6;
				float num9 = (float) - 0.12;
				UnityEngine.Vector3 localPosition3 = ((UnityEngine.Component)menu_BtnSc).transform.localPosition;
				UnityEngine.Vector3 vector8 = localPosition3;
				float num10 = default(float);
				vector8.y = num10 = num9;
				num9 = num10;
				UnityEngine.Vector3 vector9;
				((UnityEngine.Component)menu_BtnSc).transform.localPosition = vector9 = vector8;
				SetBtn(((UnityEngine.Component)menu_BtnSc).transform, 4);
				((UnityEngine.TextMesh)((UnityEngine.Component)((UnityEngine.Component)menu_BtnSc).transform.FindChild("BoostName")).GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveInApparray[i].DisplayPrice;
				InAppBtnsArray.Add(menu_BtnSc);
				TempArray.Add(transform);
			}
		}
	}

	public virtual void IniBoostArray()
	{
		float y = UnityEngine.GameObject.Find("ArrayLowPoint").transform.position.y;
		if (CC == null) CC = (Core_CharacterControllerSc)UnityEngine.GameObject.Find("CharacterController").GetComponent(typeof(Core_CharacterControllerSc));
		if (((int)TempArray.Count == 0))
		{
			ActiveBoostarray = BD.GetAvailableBoost();
			int num = 1;
			int num2 = (int)ActiveBoostarray.Count;
			int num4 = num;
			for (; ((int)num4 < (int)num2); num4 += 1)
			{
				int i = num4;
				UnityEngine.Transform transform = (UnityEngine.Transform)UnityEngine.Object.Instantiate(BoostDataSlotP);
				transform.parent = ArrayRoot;
				transform.localPosition = UnityEngine.Vector3.zero;
				float num5 = (float)(((float)i - 1) * 0.16f);
				UnityEngine.Vector3 localPosition = transform.localPosition;
				UnityEngine.Vector3 vector2 = localPosition;
				float num6 = default(float);
				vector2.z = num6 = num5;
				num5 = num6;
				UnityEngine.Vector3 vector3;
				transform.localPosition = vector3 = vector2;
				((UnityEngine.TextMesh)((UnityEngine.Component)transform.FindChild("BoostName")).GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Name;
				((UnityEngine.TextMesh)((UnityEngine.Component)transform.FindChild("BoostDiscription")).GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Discrition;
				UnityEngine.Texture texture = (UnityEngine.Texture)UnityEngine.Resources.Load(RuntimeServices.op_Addition("Menu/BoostIcons/", ActiveBoostarray[i].BoostTexture));
				if (texture != null) ((UnityEngine.Component)transform.FindChild("BoostPlate")).renderer.material.SetTexture("_MainTex", texture);
				else ((UnityEngine.Component)transform.FindChild("BoostPlate")).renderer.material.SetTexture("_MainTex", null);
				if (!ActiveBoostarray[i].GemPrice) ((UnityEngine.TextMesh)((UnityEngine.Component)transform.FindChild("BoostCost")).GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Price.ToString();
				else
				{
					((UnityEngine.Component)transform.FindChild("BoostCost")).renderer.enabled = false;
					((UnityEngine.Component)transform.FindChild("SoulIcon_2")).renderer.enabled = false;
					((UnityEngine.Component)transform.FindChild("GemIcon")).renderer.enabled = true;
					((UnityEngine.Component)transform.FindChild("BoostCostGem")).renderer.enabled = true;
					((UnityEngine.TextMesh)((UnityEngine.Component)transform.FindChild("BoostCostGem")).GetComponent(typeof(UnityEngine.TextMesh))).text = ActiveBoostarray[i].Price.ToString();
				}
				ArrayMaxClampP = (float)((float)ArrayRootStartPoint + (float)((float)y - (float)transform.position.y));
				if (!((double)ArrayMaxClampP >= (double)ArrayRootStartPoint)) ArrayMaxClampP = ArrayRootStartPoint;
				Menu_BtnSc menu_BtnSc = (Menu_BtnSc)((UnityEngine.Component)transform.FindChild("SlideM_Btn2")).GetComponent(typeof(Menu_BtnSc));
				Menu_BtnSc menu_BtnSc2 = (Menu_BtnSc)((UnityEngine.Component)transform.FindChild("SlideM_Btn")).GetComponent(typeof(Menu_BtnSc));
				float x = MenuCam.ViewportToWorldPoint(new UnityEngine.Vector3(0.82f, (float)0, (float)0)).x;
				UnityEngine.Vector3 position = ((UnityEngine.Component)menu_BtnSc2).transform.position;
				UnityEngine.Vector3 vector4 = position;
				float num7 = default(float);
				vector4.x = num7 = x;
				x = num7;
				UnityEngine.Vector3 vector5;
				((UnityEngine.Component)menu_BtnSc2).transform.position = vector5 = vector4;
				BtnsArray.Add(menu_BtnSc2);
				BtnsArray2.Add(menu_BtnSc);
				TempArray.Add(transform);
			}
		}
		int j = 1;
		int num10 = (int)ActiveBoostarray.Count;
		int num11 = j;
		for (; ((int)num11 < (int)num10); num11 += 1)
		{
			int i_2 = num11;
			bool flag = default(bool);
			for (int k = 0; k < 4; k++)
			{
				if (CC.ActiveBoostPowers[k] == ActiveBoostarray[i_2].BoostPower)
				{
					flag = true;
				}
			}
			UnityEngine.Transform transform2 = TempArray[(i_2 - 1)].FindChild("SlideM_Btn");
			int trgSlot = LastTrgSlot;
			if (((int)CC.ActiveBoostPowers[trgSlot] == (int)ActiveBoostarray[i_2].BoostPower))
			{
				SetBtn(transform2, 1);
			}
			else if (flag)
			{
				SetBtn(transform2, 2);
			}
			else
			{
				SetBtn(transform2, 0);
			}
		}
	}

	public virtual void DeactivateBoostArray()
	{
		if (((int)TempArray.Count > 0))
		{
			for (int j = 0; j < TempArray.Count; j++)
			{
				UnityEngine.Object.Destroy(((UnityEngine.Component)TempArray[j]).gameObject);
			}
			TempArray.Clear();
			BtnsArray.Clear();
			BtnsArray2.Clear();
			InAppBtnsArray.Clear();
		}
		LastTrgSlot = 0;
	}

	public virtual void Update()
	{
		if (((int)TempArray.Count > 0))
		{
			UpdateBoostSlider();
			UpdateBoostArrayActivity();
		}
		UpdateSlideIndi();
		UpdateInAppConnectionCheck();
	}

	public virtual void UpdateBoostArrayActivity()
	{
		int num = 0;
		int count = BtnsArray.Count;
		int num2 = num;
		for (; ((int)num2 < (int)count); num2 += 1)
		{
			int i = num2;
			if (((BtnsArray[i]).enabled && !((double)UnityEngine.Mathf.Abs((float)((float)((UnityEngine.Component)BtnsArray[i]).transform.position.y + (float)ArrayBounds.x)) <= (double)UnityEngine.Mathf.Abs(ArrayBounds.y))))
			{
				(BtnsArray[i]).enabled = false;
				(BtnsArray2[i]).enabled = false;
			}
			if ((!(BtnsArray[i]).enabled && !((double)UnityEngine.Mathf.Abs((float)((float)((UnityEngine.Component)BtnsArray[i]).transform.position.y + (float)ArrayBounds.x)) >= (double)UnityEngine.Mathf.Abs(ArrayBounds.y))))
			{
				(BtnsArray[i]).enabled = true;
				(BtnsArray2[i]).enabled = true;
			}
		}
		int num3 = 0;
		int count2 = InAppBtnsArray.Count;
		int num4 = num3;
		for (; ((int)num4 < (int)count2); num4 += 1)
		{
			int j = num4;
			if (((InAppBtnsArray[j]).enabled && !((double)UnityEngine.Mathf.Abs((float)((float)((UnityEngine.Component)InAppBtnsArray[j]).transform.position.y + (float)ArrayBounds.x)) <= (double)UnityEngine.Mathf.Abs(ArrayBounds.y))))
			{
				(InAppBtnsArray[j]).enabled = false;
			}
			if ((!(InAppBtnsArray[j]).enabled && !((double)UnityEngine.Mathf.Abs((float)((float)((UnityEngine.Component)InAppBtnsArray[j]).transform.position.y + (float)ArrayBounds.x)) >= (double)UnityEngine.Mathf.Abs(ArrayBounds.y))))
			{
				(InAppBtnsArray[j]).enabled = true;
			}
		}
	}

	public virtual void UpdateSlideIndi()
	{
		if (SliderIndi != null)
		{
			if (((ArrayRoot != null) && ((int)TempArray.Count > 4)))
			{
				if (!(SliderBack.active)) SliderBack.SetActive(true);
				float num = default(float);
				num = (float)((float)((float)ArrayRootStartPoint - (float)ArrayRoot.position.y) / (float)((float)ArrayRootStartPoint - (float)ArrayMaxClampP));
				float num2 = UnityEngine.Mathf.Lerp((float) - 0.5, (float)0.01, num);
				UnityEngine.Vector3 localPosition = SliderIndi.localPosition;
				UnityEngine.Vector3 vector = localPosition;
				float num3 = default(float);
				vector.z = num3 = num2;
				num2 = num3;
				UnityEngine.Vector3 vector2;
				SliderIndi.localPosition = vector2 = vector;
			}
			else if (SliderBack.active) SliderBack.SetActive(false);
		}
	}

	public virtual void UpdateBoostSlider()
	{
		if (UnityEngine.Input.GetButtonDown("Fire1"))
		{
			UnityEngine.Ray ray = MenuCam.ScreenPointToRay(UnityEngine.Input.mousePosition);
			UnityEngine.RaycastHit raycastHit = default(UnityEngine.RaycastHit);
			if (((UnityEngine.Component)SlideM).collider.Raycast(ray, out raycastHit, (float)100))
			{
				ActiveSliding = true;
				ArrayRootActivePoint = ArrayRoot.position.y;
				StartPointSliding = (UnityEngine.Vector2)UnityEngine.Input.mousePosition;
			}
		}
		if (ActiveSliding && UnityEngine.Input.GetButtonUp("Fire1")) ActiveSliding = false;
		if (ActiveSliding) AnchorSlide = (StartPointSliding.y - UnityEngine.Input.mousePosition.y) * 0.00185f;
		float num2 = UnityEngine.Mathf.Lerp(ArrayRoot.position.y, (float)ArrayRootActivePoint - (float)AnchorSlide, UnityEngine.Time.deltaTime * 12);
		float num3 = (float)num2;
		UnityEngine.Vector3 position = ArrayRoot.position;
		UnityEngine.Vector3 vector = position;
		float num5 = default(float);
		vector.y = num5 = num3;
		num3 = num5;
		UnityEngine.Vector3 vector2;
		ArrayRoot.position = vector2 = vector;
		float num6 = (float)UnityEngine.Mathf.Clamp((float)ArrayRoot.position.y, ArrayRootStartPoint, ArrayMaxClampP);
		UnityEngine.Vector3 position2 = ArrayRoot.position;
		UnityEngine.Vector3 vector3 = position2;
		float num7 = default(float);
		vector3.y = num7 = num6;
		num6 = num7;
		UnityEngine.Vector3 vector4;
		ArrayRoot.position = vector4 = vector3;
		float num8 = (float)UnityEngine.Mathf.Clamp(ArrayRoot.position.y, (float)0, 0.001f);
		UnityEngine.Vector3 localPosition = ArrayRoot.localPosition;
		UnityEngine.Vector3 vector5 = localPosition;
		float num9 = default(float);
		vector5.y = num9 = num8;
		num8 = num9;
		UnityEngine.Vector3 vector6;
		ArrayRoot.localPosition = vector6 = vector5;
		int num10 = 0;
		int count = BtnsArray.Count;
		int num11 = num10;
		for (; ((int)num11 < (int)BtnsArray.Count); num11 += 1)
		{
			int i = num11;

			if ((((BtnsArray[i]).Active || (BtnsArray2[i]).Active)))
			{
				(BtnsArray[i]).Active = false;
				(BtnsArray2[i]).Active = false;
				bool flag = default(bool);
				for (int j = 0; j < 4; j++)
				{
					if ((int)CC.ActiveBoostPowers[j] == (int)ActiveBoostarray[i + 1].BoostPower)
					{
						flag = true;
					}
				}
				int lastTrgSlot = LastTrgSlot;
				if (((int)CC.ActiveBoostPowers[lastTrgSlot] == (int)ActiveBoostarray[i + 1].BoostPower))
				{
					CC.ActiveBoostPowers[LastTrgSlot] = BoostPower.None;
					SetBtn(((UnityEngine.Component)BtnsArray[i]).transform, 0);
				}
				else
				{
					if (!flag)
					{
						CC.ActiveBoostPowers[LastTrgSlot] = ActiveBoostarray[i + 1].BoostPower;
						DeactivateAll();
					}
				}
				MM.UpdateBoostBuild();
			}
		}
		int num12 = 0;
		int count2 = InAppBtnsArray.Count;
		int num13 = num12;
		for (; ((int)num13 < (int)count2); num13 += 1)
		{
			int k = num13;
			if ((InAppBtnsArray[k]).Active)
			{
				(InAppBtnsArray[k]).Active = false;
				UnityEngine.Debug.Log(k);
				IC.BuyInApp(k);
			}
		}
	}

	public virtual void SetBtn(UnityEngine.Transform btnTrn, int btnType)
	{
		if (((int)btnType == 0))
		{
			((UnityEngine.TextMesh)((UnityEngine.Component)btnTrn.FindChild("BoostName")).GetComponent(typeof(UnityEngine.TextMesh))).text = "Use";
			((UnityEngine.Component)btnTrn).renderer.material.SetTexture("_MainTex", BtnMats[0]);
			((UnityEngine.Component)btnTrn.FindChild("BoostName")).transform.localScale = new UnityEngine.Vector3((float)0.07, (float)0.2, (float)0.11);
		}
		if (((int)btnType == 1))
		{
			((UnityEngine.TextMesh)((UnityEngine.Component)btnTrn.FindChild("BoostName")).GetComponent(typeof(UnityEngine.TextMesh))).text = "Remove";
			((UnityEngine.Component)btnTrn).renderer.material.SetTexture("_MainTex", BtnMats[1]);
			((UnityEngine.Component)btnTrn.FindChild("BoostName")).transform.localScale = new UnityEngine.Vector3((float)0.055, (float)0.174, (float)0.009);
		}
		if (((int)btnType == 2))
		{
			((UnityEngine.TextMesh)((UnityEngine.Component)btnTrn.FindChild("BoostName")).GetComponent(typeof(UnityEngine.TextMesh))).text = "Active";
			((UnityEngine.Component)btnTrn).renderer.material.SetTexture("_MainTex", BtnMats[2]);
			((UnityEngine.Component)btnTrn.FindChild("BoostName")).transform.localScale = new UnityEngine.Vector3((float)0.064, (float)0.2, (float)0.011);
		}
		if (((int)btnType == 4))
		{
			((UnityEngine.Component)btnTrn).renderer.material.SetTexture("_MainTex", BtnMats[0]);
			((UnityEngine.Component)btnTrn.FindChild("BoostName")).transform.localScale = new UnityEngine.Vector3((float)0.06, (float)0.188, (float)0.103);
		}
	}

	public virtual void ActivateSubMenuBase()
	{
		SubBaseActive = true;
		((UnityEngine.Component)SlideM).gameObject.SetActive(true);
		Arrow = UnityEngine.GameObject.Find("SlideM_BorderArrow").transform;
		if (ArrayRoot == null)
		{
			ArrayRoot = UnityEngine.GameObject.Find("ArrayRoot").transform;
			ArrayRootStartPoint = ArrayRoot.position.y;
			ArrayRootActivePoint = ArrayRootStartPoint;
		}
		float num = (float)ArrayRootStartPoint;
		UnityEngine.Vector3 position = ArrayRoot.position;
		UnityEngine.Vector3 vector = position;
		float num2 = default(float);
		vector.y = num2 = num;
		num = num2;
		UnityEngine.Vector3 vector2;
		ArrayRoot.position = vector2 = vector;
		AnchorSlide = ArrayRootStartPoint;
		((Menu_MainSc)((UnityEngine.Component)this).transform.GetComponent(typeof(Menu_MainSc))).TempBlock = true;
	}

	public virtual void DeactivateSubMenuBase()
	{
		SubBaseActive = false;
		AnchorSlide = 0;
		((UnityEngine.Component)SlideM).gameObject.SetActive(false);
		DeactivateBoostArray();
		((Menu_MainSc)((UnityEngine.Component)this).transform.GetComponent(typeof(Menu_MainSc))).TempBlock = false;
	}

	public virtual void SetArrow(UnityEngine.Vector3 TrgPos)
	{
		if (!(MenuCam.WorldToViewportPoint(TrgPos).y >= (float)0.5))
		{
			int num = 180;
			UnityEngine.Vector3 localEulerAngles = Arrow.localEulerAngles;
			UnityEngine.Vector3 vector = localEulerAngles;
			float num2 = default(float);
			vector.y = num2 = num;
			UnityEngine.Vector3 vector2;
			Arrow.localEulerAngles = vector2 = vector;
			float y = Arrow.parent.position.y;
			UnityEngine.Vector3 position = Arrow.position;
			UnityEngine.Vector3 vector3 = position;
			float num3 = default(float);
			vector3.y = num3 = y;
			y = num3;
			UnityEngine.Vector3 vector4;
			Arrow.position = vector4 = vector3;
		}
		else
		{
			int num4 = 0;
			UnityEngine.Vector3 localEulerAngles2 = Arrow.localEulerAngles;
			UnityEngine.Vector3 vector5 = localEulerAngles2;
			float num5 = default(float);
			vector5.y = num5 = num4;
			UnityEngine.Vector3 vector6;
			Arrow.localEulerAngles = vector6 = vector5;
			float y2 = Arrow.parent.FindChild("ScalePoint").position.y;
			UnityEngine.Vector3 position2 = Arrow.position;
			UnityEngine.Vector3 vector7 = position2;
			float num6 = default(float);
			vector7.y = num6 = y2;
			y2 = num6;
			UnityEngine.Vector3 vector8;
			Arrow.position = vector8 = vector7;
		}
		float x = TrgPos.x;
		UnityEngine.Vector3 position3 = Arrow.position;
		UnityEngine.Vector3 vector9 = position3;
		float num7 = default(float);
		vector9.x = num7 = x;
		x = num7;
		UnityEngine.Vector3 vector10;
		Arrow.position = vector10 = vector9;
		if ((TrgPos.y <= 1000))
		{
			float num8 = (float)(Arrow.position.y - 0.041);
			UnityEngine.Vector3 position4 = Arrow.position;
			UnityEngine.Vector3 vector11 = position4;
			float num9 = default(float);
			vector11.y = num9 = num8;
			num8 = num9;
			UnityEngine.Vector3 vector12;
			Arrow.position = vector12 = vector11;
		}
	}

	public virtual void Main()
	{
	}
}
