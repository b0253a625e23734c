// Replacement for the MOGA gamepad plugin's Moga_Input: no MOGA controller is ever attached, so every read passes
// through to UnityEngine.Input and registering a MOGA key or axis code does nothing.
using UnityEngine;

public class Moga_Input : MonoBehaviour {
	public static void RegisterInputKey(KeyCode key, int mogaKey){
	}
	public static void RegisterInputAxis(string axis, int mogaAxis){
	}
	public static float GetAxis(string axis){
		return Input.GetAxis(axis);
	}
	public static float GetAxisRaw(string axis){
		return Input.GetAxisRaw(axis);
	}
	public static bool GetKeyDown(KeyCode key){
		return Input.GetKeyDown(key);
	}
	public static Vector3 acceleration {
		get { return Input.acceleration; }
	}
	public static int touchCount {
		get { return Input.touchCount; }
	}
	public static Touch GetTouch(int index){
		return Input.GetTouch(index);
	}
}
