using UnityEngine;
using System.Collections;

// Full-screen splash between a run and the menu: fades its material in and out.
public class BlendControlSc : MonoBehaviour
{
	float Blend;
	float Target;

	public IEnumerator AnimateSplashIn()
	{
		return Fade(1);
	}

	public IEnumerator AnimateSplashOut()
	{
		return Fade(0);
	}

	// The later call wins: an earlier fade stops once the target has changed.
	IEnumerator Fade(float trg)
	{
		Target = trg;
		renderer.enabled = true;
		while (Target == trg && Blend != trg)
		{
			Blend = Mathf.Clamp01(Blend + (trg > Blend ? 1 : -1) * Time.deltaTime * 2.5f);
			renderer.material.SetFloat("_Blend", Blend);
			yield return null;
		}
		if (Blend == 0) renderer.enabled = false;
	}
}
