/*
 * Scrolls the material's main texture vertically at Speed offset units per second, wrapping the
 * offset so it stays near the 0 to 1 range.
 */
using UnityEngine;

public class WaterFallAnimSc : MonoBehaviour {
	private Vector2 AnimUV = Vector2.zero;
	private Material Mat;
	public float Speed;
	
	public void Start () {
		Mat = transform.renderer.material;
	}
	
	public void Update () {
		AnimUV.y += Time.deltaTime * Speed;
		Mat.SetTextureOffset ("_MainTex", AnimUV);
		if(AnimUV.y > 1) AnimUV.y -= 1;
	}
}
