/*
 * Tweens the local z rotation from the object's current angle toward finalRotation over duration
 * seconds using an AnimationCurve, optionally ping-ponging. Update writes the angle from
 * DeltaTime's 0–1 fraction, then lets Reverse swap ends. Without repeat, completion fires
 * CompletionCallback and removes the component.
 */
using UnityEngine;
using UnityEngine.Events;

public class RotationTween : MonoBehaviour
{

	public float delay = 0f;
	
	[HideInInspector]
	public float startTime;
	public float duration = 2.0f;
	public AnimationCurve curve = AnimationCurve.Linear (0f, 0f, 1f, 1f);
	public float startRotation;
	public float finalRotation;
	public UnityEvent CompletionCallback = new UnityEvent ();

	public bool repeat = false;
	public bool paused = false;

	private float pauseTime = 0f;


	
	// Use this for initialization
	void Start ()
    { 	
		this.startTime = Time.time;
        // Replaces any inspector value of startRotation with the current angle.
        this.startRotation = transform.localEulerAngles.z;

        Debug.Log(startRotation);
	}
	
	void Update ()
    {

        if (!paused) {

            if (delay <= 0) {
                transform.localRotation = Quaternion.Euler(new Vector3 (0.0f, 0.0f, Curve (DeltaTime ())));
                Reverse ();
            } else {
                delay -= Time.deltaTime;
                if (delay <= 0) {
                    startTime = Time.time;
                    delay = 0;
                }
            }
        }

	} 

	float DeltaTime ()
    {	
		float delta = Time.time - this.startTime;

		if (delta < duration) {
			return delta / duration;
		}  else  {

            // Destroy takes effect after the frame, so 1 is still returned and the final angle is
            // written. Reverse short-circuits on repeat, so the callback fires once.
            if (!this.repeat) {

                if (CompletionCallback != null) {
                    CompletionCallback.Invoke ();
				}

				Destroy (this);
			}
		}

		return 1.0f;		
	}

	
	void Reverse() {
		// For 0 to 90 over 2 s on a linear curve the angle is 45 at 1 s; at 2 s the ends swap and
		// it heads back to 0.
		if (this.repeat && DeltaTime () == 1.0f) {
			float temp = this.finalRotation;
			this.finalRotation = this.startRotation;
			this.startRotation = temp;
			this.startTime = Time.time;
		}
	}

	float Curve(float delta) {
		return (this.finalRotation - this.startRotation) * this.curve.Evaluate (delta) + this.startRotation;
	}
	
	public void Pause(){
		if (!this.paused) {
			this.pauseTime = Time.time;
			this.paused = true;
		}
	}
	
	public void Resume(){
		if (this.paused) {
			this.startTime = Time.time - (this.pauseTime - this.startTime);
			this.pauseTime = 0f;
			this.paused = false;
		}
	}
	
}
