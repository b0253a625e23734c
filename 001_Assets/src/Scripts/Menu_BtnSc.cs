using UnityEngine;

// Tap button: a tap (OnMouseDown) raises Active for the frame it lands in, unless GameInfo.BtnBlock
// or the component is disabled. Readers see it in that frame whatever their Update order.
public class Menu_BtnSc : MonoBehaviour
{
	int PulseFrame = -1;

	public bool Active
	{
		get { return PulseFrame == Time.frameCount; }
		set { PulseFrame = value ? Time.frameCount : -1; }
	}

	public void OnMouseDown()
	{
		if (enabled && !GameInfo.BtnBlock) Active = true;
	}
}
