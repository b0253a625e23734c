using UnityEngine;
using System.Collections;

// The level-up screen: the level indicator fills its dots, then the level is applied (Menu_LevelIndiSc.AnimNextLevel).
public class Menu_LevelUpSc : MonoBehaviour
{
	public Menu_LevelIndiSc LevelIndi;

	public IEnumerator AnimateLevelUp()
	{
		LevelIndi.gameObject.SetActive(true);
		LevelIndi.Ini();
		yield return LevelIndi.StartCoroutine(LevelIndi.AnimNextLevel());
	}

	public void DeactivateMenu()
	{
		LevelIndi.gameObject.SetActive(false);
	}
}
