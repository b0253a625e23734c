using UnityEngine;
using System.Collections;

// The start button ("StartBtn"): arrow texture, price of the run (child "Price" TextMesh, child "SoulIcon" renderer).
// ArrowTex: 0 start, 1 continue (after a run), 2 not enough souls or gems, 3 locked character. IconTex: 0 soul, 1 gem.
public class Menu_StartArrowSc : MonoBehaviour
{
	public Texture[] ArrowTex;
	public Texture[] IconTex;
	public bool ActiveAnim;
	int TrgTex;
	float AnimTime;
	float Glow;
	int Souls;
	Vector3 BaseScale;
	TextMesh Price;
	Renderer SoulIcon;

	void Awake()
	{
		Price = transform.FindChild("Price").GetComponent<TextMesh>();
		SoulIcon = transform.FindChild("SoulIcon").renderer;
		BaseScale = transform.localScale;
		ChangeTo(0);
	}

	public void OnMouseDown()
	{
		if (!GameInfo.BtnBlock && !GameInfo.SessionInProgress) GameInfo.MainMenu.StartBtnKlick();
	}

	public int GetTrgTex()
	{
		return TrgTex;
	}

	public void ChangeTo(int tex)
	{
		TrgTex = tex;
		ActiveAnim = false;
		transform.localScale = BaseScale;
		renderer.material.SetTexture("_MainTex", ArrowTex[tex]);
	}

	// The arrow shrinks, swaps its texture halfway and grows back.
	public void AnimateTo(int tex)
	{
		if (tex == TrgTex) return;
		TrgTex = tex;
		AnimTime = 0;
		ActiveAnim = true;
	}

	public void FormatPrice(int mode, int souls, int gems)
	{
		Souls = souls;
		SoulIcon.enabled = mode != 0;
		if (mode != 0) SoulIcon.material.SetTexture("_MainTex", IconTex[mode == 2 ? 1 : 0]);
		if (mode == 0) Price.text = string.Empty;
		if (mode == 1) Price.text = souls.ToString();
		if (mode == 2) Price.text = gems.ToString();
		if (mode == 3) Price.text = souls + " + " + gems + " gems";
	}

	public void AnimateLock(string label, lockPriceType type)
	{
		AnimateTo(3);
		Price.text = label;
		SoulIcon.enabled = type != lockPriceType.InApp;
		if (SoulIcon.enabled) SoulIcon.material.SetTexture("_MainTex", IconTex[(int)type]);
	}

	public void AnimateLock(int price, lockPriceType type)
	{
		AnimateLock(price.ToString(), type);
	}

	public void GlowSplash()
	{
		Glow = 1;
	}

	// The price counts down to nothing as the souls are spent.
	public IEnumerator AnimatrSoulConsume()
	{
		for (float t = 1; t > 0; t -= Time.deltaTime * 2)
		{
			Price.text = Mathf.FloorToInt(Souls * t).ToString();
			yield return null;
		}
		Price.text = string.Empty;
		SoulIcon.enabled = false;
	}

	void Update()
	{
		if (ActiveAnim)
		{
			AnimTime = Mathf.Clamp01(AnimTime + Time.deltaTime * 4);
			if (AnimTime >= 0.5f) renderer.material.SetTexture("_MainTex", ArrowTex[TrgTex]);
			transform.localScale = BaseScale * (1 - 0.2f * Mathf.Sin(AnimTime * 3.1416f));
			if (AnimTime >= 1) ActiveAnim = false;
		}
		if (Glow > 0)
		{
			Glow = Mathf.Clamp01(Glow - Time.deltaTime * 2);
			renderer.material.SetFloat("_Glow", Glow);
		}
	}
}
