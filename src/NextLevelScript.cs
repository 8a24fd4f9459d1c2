/*
 * Loads the next level when a press and its release both fall on this object's collider while it
 * is unlocked; Start locks it and each use locks it again, so it acts only once locked is cleared
 * from outside.
 */
using UnityEngine;

public class NextLevelScript : MonoBehaviour {

	public bool locked;
	private bool touchStartHere = false;

	// Use this for initialization
	void Start () {
		locked = true;
	}

	// Update is called once per frame
	void Update () {
		bool touchBegan = Input.touchCount == 0 ? Input.GetMouseButtonDown (0) : Input.GetTouch (0).phase == TouchPhase.Began;
		bool touchEnded = Input.touchCount == 0 ? Input.GetMouseButtonUp (0) : Input.GetTouch (0).phase == TouchPhase.Ended;
		if (touchBegan) {
			// The flag remembers whether the press began here, so a release over the button counts
			// only after a press that also started on it.
			touchStartHere = touchOverHere (Input.mousePosition);
		}
		if (touchEnded && touchStartHere && touchOverHere (Input.mousePosition) && !locked) {
			touchStartHere = false;
			locked = true;
			Debug.Log ("next level....");
			AudioManager.instance.playButton (2);
			LevelsManager.instance.loadNextLevel ();
		}
	}

	private bool touchOverHere (Vector2 position) {
		Ray ray = Camera.main.ScreenPointToRay (position);
		return System.Array.Exists (Physics2D.RaycastAll (ray.origin, ray.direction), hit => hit.collider != null && hit.collider.gameObject == gameObject);
	}
}
