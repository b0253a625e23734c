/*
 * Pulses the alpha of the attached SpriteRenderer on a sine wave; the pulse fades in after the
 * renderer is enabled and resets to zero whenever it is disabled.
 */
using UnityEngine;

public class SpriteSineAnimation : MonoBehaviour {

	private SpriteRenderer mRenderer;
	public float mAnimShift;
	private float mActivityAnimation;
	
	public void Start () {
		mRenderer = gameObject.GetComponent(typeof(SpriteRenderer)) as SpriteRenderer;
		if (mRenderer==null) Debug.LogError("Sprite Animator: Unable to get SpriteRenderer component");
	}
	
	public void Update () {		
		// The sine term keeps the pulse factor between 0.4 and 0.8. For example, at full activity
		// with a sine of 1, the alpha is 1 × (0.6 + 0.2) = 0.8.
		float value = mActivityAnimation* (0.6f + Mathf.Sin((Time.time+mAnimShift)*1.1f)*0.2f);
		Color clr = mRenderer.color;
		clr.a = value;
		mRenderer.color = clr;

		if(!mRenderer.enabled) mActivityAnimation = 0;
		else {
			// The fade-in approaches 1 without reaching it, so this keeps easing every frame.
			if(mActivityAnimation < 1) mActivityAnimation = Mathf.Lerp(mActivityAnimation, 1, Time.deltaTime*1.2f);
		}
	}
}
