using UnityEngine;

// The death-screen photo block; it moves aside when the rewarded-video button is shown.
public class ScreenShotMenu : MonoBehaviour
{
	public GameObject Photo;
	public Vector3[] PhotoPos; // local position: 0 without the video button, 1 with it

	public void MakeScreenShootMenu(bool withRV)
	{
		Photo.SetActive(true);
		Photo.transform.localPosition = PhotoPos[withRV ? 1 : 0];
	}
}
