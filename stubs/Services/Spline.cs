// Replacement for the public path helper the game bundled (Spline.MoveOnPath, EasingType), written from its callers
// in Core_CoinControlSc: the path is a smooth curve through pts, resolved into `smoothness` pieces spaced by a sine
// ease in and out (all three callers ask for that); a call moves the point maxSpeed * Time.deltaTime along it,
// pathPos is the covered share of its length (0..1), and rot faces the motion.
using UnityEngine;

public enum EasingType { Sine }

public static class Spline {
	public static Vector3 MoveOnPath(Vector3[] pts, Vector3 cur, ref float pathPos, ref Quaternion rot, float maxSpeed, float smoothness, EasingType ease, bool easeIn, bool easeOut){
		int n = (int)smoothness;
		Vector3[] p = new Vector3[n + 1];
		float[] len = new float[n + 1];
		for (int i = 0; i <= n; i++){
			p[i] = Curve(pts, (1 - Mathf.Cos((float)i / n * Mathf.PI)) / 2);
			if (i > 0) len[i] = len[i - 1] + (p[i] - p[i - 1]).magnitude;
		}
		float d = Mathf.Min(len[n], Mathf.Clamp01(pathPos) * len[n] + maxSpeed * Time.deltaTime);
		pathPos = len[n] > 0 ? d / len[n] : 1;
		int k = 1;
		while (k < n && len[k] < d) k++;
		float piece = len[k] - len[k - 1];
		Vector3 next = piece > 0 ? p[k - 1] + (p[k] - p[k - 1]) * ((d - len[k - 1]) / piece) : p[k];
		if (next != cur) rot = Quaternion.LookRotation(next - cur);
		return next;
	}

	// Catmull-Rom curve through pts (ends repeated), u in 0..1 over the whole path.
	static Vector3 Curve(Vector3[] pts, float u){
		int m = pts.Length - 1;
		int i = Mathf.Min((int)(u * m), m - 1);
		float t = u * m - i;
		Vector3 p0 = pts[Mathf.Max(i - 1, 0)], p1 = pts[i], p2 = pts[i + 1], p3 = pts[Mathf.Min(i + 2, m)];
		return (p1 * 2 + (p2 - p0) * t + (p0 * 2 - p1 * 5 + p2 * 4 - p3) * (t * t) + (p1 * 3 - p0 - p2 * 3 + p3) * (t * t * t)) * 0.5f;
	}
}
