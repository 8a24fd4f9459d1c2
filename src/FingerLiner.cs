/*
 * Hides its parent object when a new touch begins or, with no touch active, when the mouse is
 * clicked.
 */
using UnityEngine;

public class FingerLiner : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                disableTutorial();
            }
        }
        // Mouse clicks count only when no touch is active, so a touch also reported as a mouse
        // click isn't handled twice.
        if (Input.touchCount == 0 && Input.GetMouseButtonDown(0)) {
            disableTutorial();
        }
    }

    void disableTutorial() {
        // Requires a parent; deactivating it also deactivates this object and stops its Update.
        GameObject _parent = transform.parent.gameObject;
        _parent.SetActive(false);
    }

    void enableTutorial() {
        GameObject _parent = transform.parent.gameObject;
        _parent.SetActive(true);
    }

}
