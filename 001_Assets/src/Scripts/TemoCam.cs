/*
 * Sways the object's yaw back and forth, easing it toward a target that ping-pongs between -3 and
 * 3 degrees.
 */
using UnityEngine;

public class TemoCam : MonoBehaviour {

	public void Update () {
		float yAngle = -3 + Mathf.PingPong(Time.time, 6);
		Vector3 angles = transform.eulerAngles;
		angles.y = Mathf.LerpAngle(transform.eulerAngles.y, yAngle, Time.deltaTime);
		transform.eulerAngles = angles;
	}
}
