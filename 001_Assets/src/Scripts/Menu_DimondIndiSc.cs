using UnityEngine;

// The gem boost: CurrentIndi gems are added to the run's price and become its boost level.
// Btns: 0 opens or closes the panel, 1 adds a gem, 2 takes one away.
public class Menu_DimondIndiSc : MonoBehaviour
{
	public int CurrentIndi;
	public int MaxIndi = 3;
	public GameObject Menu;
	public Menu_BtnSc[] Btns;
	public TextMesh IndiText;
	Core_SesStatControlSc SSC;

	void Awake()
	{
		SSC = GameObject.Find("SceneControl").GetComponent<Core_SesStatControlSc>();
	}

	public void UpdateIndi()
	{
		CurrentIndi = Mathf.Clamp(CurrentIndi, 0, System.Math.Min(MaxIndi, SSC.Cur_Gems.GetValue()));
		IndiText.text = CurrentIndi.ToString();
	}

	public void OpenGemsBoostMenu()
	{
		Menu.SetActive(true);
		UpdateIndi();
	}

	public void Close()
	{
		Menu.SetActive(false);
	}

	void Update()
	{
		if (GameInfo.SessionInProgress) return;
		if (Btns[0].Active)
		{
			if (Menu.activeSelf) Close(); else OpenGemsBoostMenu();
		}
		if (!Menu.activeSelf) return;
		int want = CurrentIndi + (Btns[1].Active ? 1 : 0) - (Btns[2].Active ? 1 : 0);
		if (want == CurrentIndi || want < 0 || want > MaxIndi) return;
		Menu_MainSc MM = GameInfo.MainMenu;
		if (want > SSC.Cur_Gems.GetValue())
		{
			// not enough gems: offer the gem packs
			if (MM.IPC.InAppReady && MM.IPC.connectionEstablished)
				MM.MiniInApp.Call_BuyGems(want - SSC.Cur_Gems.GetValue(), want);
			return;
		}
		CurrentIndi = want;
		UpdateIndi();
		MM.UpdateBoostBuild();
	}
}
