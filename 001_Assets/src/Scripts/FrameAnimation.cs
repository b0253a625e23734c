/*
 * Serializable data for one animated frame: transform, start time, curves and material.
 */
using UnityEngine;

[System.Serializable]
public class FrameAnimation {
	public Transform FrameTr;
	public float StartTime;
	public AnimationCurve Xpos;
	public AnimationCurve Blend;
	public Material FrameMat;
}
