/*
 * Cycles the SpriteRenderer colour through colors, one entry per interval of game time, starting
 * at the first and wrapping; Pause stops both the timer and the index.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColorSwitcher : MonoBehaviour {

	public List<Color> colors = new List<Color>();
	public float interval = 1f;
	public bool paused = false;

	private float elapsed = 0f;
	private int currentColor = 0;

	// Update is called once per frame
	void Update () {
		if (!paused && colors.Count > 0) {
			elapsed += Time.deltaTime;
			if (elapsed >= interval) {
				// Subtracting keeps the leftover time, so the switches stay on the interval grid.
				elapsed -= interval;
				GetComponent<SpriteRenderer> ().color = colors [currentColor];
				currentColor = (currentColor + 1) % colors.Count;
			}
		}
	}

	public void Pause () {
		paused = true;
	}

	public void Resume () {
		paused = false;
	}
}
