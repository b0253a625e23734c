using UnityEngine;
using System.Collections;

// The loading splash: shown at start, fades out once the game is ready.
public class MenuSplashScreen : MonoBehaviour
{
	public void Activate()
	{
		StartCoroutine(FadeOut());
	}

	IEnumerator FadeOut()
	{
		for (float a = 1; a > 0; a -= Time.deltaTime * 2)
		{
			renderer.material.SetFloat("_Blend", a);
			yield return null;
		}
		gameObject.SetActive(false);
	}
}
