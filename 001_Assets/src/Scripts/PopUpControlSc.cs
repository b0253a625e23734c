using UnityEngine;
using System.Collections;

// Modal popups: CallPopUp(id) shows PopUps[id] and blocks the menu buttons until it closes.
// A popup root may have a child "CloseBtn" (Menu_BtnPopSc) that closes it.
public class PopUpControlSc : MonoBehaviour
{
	public GameObject[] PopUps;
	public bool PopUpActive;
	int ActiveId;
	Menu_BtnPopSc CloseBtn;

	public void CallPopUp(int id)
	{
		ActiveId = id;
		PopUps[id].SetActive(true);
		PopUpActive = true;
		GameInfo.BtnBlock = true;
		Transform btn = PopUps[id].transform.FindChild("CloseBtn");
		CloseBtn = btn ? btn.GetComponent<Menu_BtnPopSc>() : null;
	}

	public IEnumerator ClosePopUp()
	{
		yield return null;
		PopUps[ActiveId].SetActive(false);
		PopUpActive = false;
		GameInfo.BtnBlock = false;
	}

	void Update()
	{
		if (PopUpActive && CloseBtn && CloseBtn.Active)
		{
			CloseBtn.Active = false;
			StartCoroutine(ClosePopUp());
		}
	}
}
