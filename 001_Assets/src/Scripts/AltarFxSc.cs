using UnityEngine;
using System.Collections;

// The altar flash played with each character change.
public class AltarFxSc : MonoBehaviour
{
	public IEnumerator AnimateCharChange()
	{
		renderer.enabled = true;
		for (float t = 1; t > 0; t -= Time.deltaTime * 2)
		{
			renderer.material.SetFloat("_Blend", t);
			yield return null;
		}
		renderer.material.SetFloat("_Blend", 0);
		renderer.enabled = false;
	}
}
