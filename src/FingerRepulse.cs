using UnityEngine;

public class FingerRepulse : MonoBehaviour {

	public float radius = 1f;
	public float speed = 1f;
	public bool paused = false;

	// Update is called once per frame
	void Update () {
		if (!paused && (Input.touchCount > 0 || Input.GetMouseButton (0))) {
			Vector3 pointer = Camera.main.ScreenToWorldPoint (Input.touchCount > 0 ? (Vector3)Input.GetTouch (0).position : Input.mousePosition);
			pointer.z = transform.position.z;
			if (Vector3.Distance (transform.position, pointer) < radius) {
				// A negative step moves away from the pointer
				transform.position = Vector3.MoveTowards (transform.position, pointer, -speed * Time.deltaTime);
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
