using UnityEngine;

// Popup button: a tap raises Active even while GameInfo.BtnBlock; the caller clears it.
public class Menu_BtnPopSc : MonoBehaviour
{
	public bool Active;

	public void OnMouseDown()
	{
		Active = true;
	}
}
