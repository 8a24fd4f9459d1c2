/*
 * Turns a press and a release that both land on this object's collider into a game pause, carried
 * out a few frames later. Each frame reads the first touch, or the left mouse button when there is
 * no touch, and a countdown then calls PauseGame, which opens the menu and stops shape animation.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	private bool startPause = false;
	private int cycles;
	private bool touchStartHere = false;
	private bool touchEndHere = false;
	private int DELAY_CYCLES = 5;

	// Use this for initialization
	void Start () {
		cycles = DELAY_CYCLES;
	}
	
	// Update is called once per frame
	void Update () {

		bool touchBegan = false;
		if (Input.touchCount == 0) {
			if (Input.GetMouseButtonDown (0)) {
				touchBegan = true;
			}
		} else if (Input.touchCount>0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				touchBegan = true;
			}

		}
		if (touchBegan) {
			// A new press clears the earlier release, so a fresh release over the button is
			// needed.
			touchEndHere = false;
			if (touchOverHere (Input.mousePosition)) {
				touchStartHere = true;
			} else {
				touchStartHere = false;
			}
		}

		bool touchEnded = false;
		if (Input.touchCount == 0) {
			if (Input.GetMouseButtonUp (0)) {
				touchEnded = true;
			}
		} else if (Input.touchCount>0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				touchEnded = true;
			}
		}
		if (touchEnded) {
			if (touchOverHere (Input.mousePosition)) {
				touchEndHere = true;
			} else {
				touchEndHere = false;
			}
		}

		bool buttonReady = touchStartHere && touchEndHere;
		if (buttonReady) {
			touchEndHere = false;
			touchStartHere = false;
			Debug.Log ("pausing level....");
			startPause = true;
		}


		// Counts down from DELAY_CYCLES starting on the tap frame: 5 becomes 4 there, PauseGame
		// runs on the fifth frame, and the counter is then refilled.
		if (startPause) {
			cycles--;
			if (cycles <= 0) {
				PauseGame (); 
				startPause = false;
				cycles = DELAY_CYCLES;
			}
		}
	}

	/// <summary>
	/// True when any 2D hit along the ray through the screen position belongs to this object, even
	/// if other colliders lie in front.
	/// </summary>
	private bool touchOverHere(Vector2 position) {
		Ray ray = Camera.main.ScreenPointToRay(position);
		RaycastHit2D [] hits = Physics2D.RaycastAll(ray.origin, ray.direction);
		foreach (RaycastHit2D hit in hits) {
			if (hit.collider != null && hit.collider.gameObject == this.gameObject) {
				return true;
			}
		}
		return false;
	}

	private void PauseGame() {
		AudioManager.instance.playButton (3);
		SceneDirector.instance.showMenu ();
		UtilsScript.pauseShapesAnimation ();
	}
}
