/*
 * Maps a progress value t in 0–1 to an eased value, with the exponent e setting how strong the
 * curve is.
 */
using UnityEngine;

public static class EasingFunctions {

	public static float easeIn(float t, float e=2.0f) {
		return 1f - Mathf.Pow(1f - t, e);
	}

	// modeled after the parabola y = x^2
	public static float easeOut(float t, float e=2.0f) {
		return Mathf.Pow(t, e);
	}

	public static float easeInOut(float t, float e=2.0f) {
		// At t 0.5 both terms are equal, so the result is 0.5 for any e.
		return Mathf.Pow(t, e) / (Mathf.Pow(t, e) + Mathf.Pow(1 - t, e));
	}
}
