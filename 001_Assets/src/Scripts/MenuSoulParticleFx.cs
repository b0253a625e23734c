using UnityEngine;

// A soul that flies from one point to another, then removes itself.
public class MenuSoulParticleFx : MonoBehaviour
{
	Vector3 From;
	Vector3 To;
	float FlyTime = -1;

	public void StartParticle(Vector3 from, Vector3 to)
	{
		From = from;
		To = to;
		FlyTime = 0;
		transform.position = from;
	}

	void Update()
	{
		if (FlyTime < 0) return;
		FlyTime = Mathf.Clamp01(FlyTime + Time.deltaTime * 2);
		transform.position = From + (To - From) * FlyTime;
		if (FlyTime >= 1) Destroy(gameObject);
	}
}
