/*
 * Sets the success or failure sprite, shrinks the object to zero, then has AnimationHelper.Animate
 * call back with t over 0.25 seconds, scaling to t times the Start-time scale.
 */
using UnityEngine;

public class FailureSuccessAnimationScript : MonoBehaviour {

	public Sprite successSprite;
	public Sprite failureSprite;

	private Vector3 size;

	// Use this for initialization
	void Start () {
		size = transform.localScale;
	}

	public void startEnterAnimation (bool success) {
		GetComponent<SpriteRenderer> ().sprite = success ? successSprite : failureSprite;
		transform.localScale = Vector3.zero;
		AnimationHelper.Animate (Time.time, 0.25f, (float t) => {
			transform.localScale = size * t;
		});
	}
}
