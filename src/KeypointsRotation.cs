/*
 * Rotates the object about its local z axis along an AnimationCurve. Without steps it swings back
 * and forth between its starting angle and finalRotation. With two or more entries in steps it
 * visits those angles in ping-pong order. Update calls CheckMultistep, writes the interpolated
 * angle, then calls Reverse. All three read DeltaTime, which turns the time since startTime into a
 * 0–1 fraction.
 */
using UnityEngine;
using UnityEngine.Events;

public class KeypointsRotation : MonoBehaviour
{
	public float delay = 0f;
	public bool paused = false;
	public float[] steps;

	[HideInInspector]
	public float startTime;
	public float duration = 2.0f;
	public AnimationCurve curve = AnimationCurve.Linear (0f, 0f, 1f, 1f);
	UnityEvent CompletionCallback = new UnityEvent ();

	private float finalRotation;
	private int currentStep = 1;

	/// <summary>
	/// Private and never changed here, so single-step mode keeps swapping ends instead of
	/// finishing.
	/// </summary>
	private bool repeat = true;
	private float startRotation;

	private float pauseTime = 0f;
	private bool isStepReversed = false;

	// Use this for initialization
	void Start ()
	{

		this.startTime = Time.time;
		this.startRotation = this.transform.localEulerAngles.z;

		if (this.isMultisteps()) {
			// Index 0 is overwritten with the starting angle, so a ping-pong that returns to step
			// 0 ends where the object began.
			this.steps [0] = this.startRotation;
			this.finalRotation = this.steps [1];
		}
	}
	// Update is called once per frame
	void Update ()
	{

		if (!paused) {
			if (delay <= 0) {
				CheckMultistep ();
				this.transform.localEulerAngles = new Vector3 (0.0f, 0.0f, Curve (DeltaTime ()));
				Reverse ();
			} else {
				delay -= Time.deltaTime;
				if (delay <= 0) {
					startTime = Time.time;
					delay = 0f;
				}
			}
		}

	}

	float DeltaTime ()
	{

		// Get the time passed since we started

		float delta = Time.time - this.startTime;

		// Check if we are still counting down for the animation

		if (delta < duration) {

			// Return the elapsed time as a fraction of the duration

			return delta / duration;
		} else if (!this.isMultisteps ()) {

			if (!this.repeat) {
				// if we don't need to repeat, call the callback function and exit

				if (CompletionCallback != null) {
                    CompletionCallback.Invoke ();
				}

				Destroy (this);
			}

			return 1.0f;

		} else {
			return 1.0f;
		}


	}

	/// <summary>
	/// Runs before the angle is written, so on the frame a segment ends the next one starts from
	/// the current angle with zero elapsed time. The z read back from localEulerAngles lies in
	/// 0–360, so a step of -90 restarts from 270.
	/// </summary>
	void CheckMultistep ()
	{
		if (this.isMultisteps () && DeltaTime () == 1.0f) {
			nextStep ();
			this.startRotation = this.transform.localEulerAngles.z;
			this.finalRotation = this.steps [currentStep];
			this.startTime = Time.time;
		}
	}

	void Reverse ()
	{
		if (!this.isMultisteps () && DeltaTime () == 1.0 && this.repeat) {
			var temp = this.finalRotation;
			this.finalRotation = this.startRotation;
			this.startRotation = temp;
			this.startTime = Time.time;
		}
	}

	float Curve (float delta)
	{
		return (this.finalRotation - this.startRotation) * this.curve.Evaluate (delta) + this.startRotation;
	}

	bool isMultisteps ()
	{
		return this.steps.Length > 1;
	}


	/// <summary>
	/// With three steps, the targets after steps[1] are 2, 1, 0, 1, 2, 1, 0, because reaching 3
	/// reverses to 1 and reaching -1 turns forward to 1.
	/// </summary>
	void nextStep ()
	{
		if (this.isStepReversed) {
			this.currentStep--;
		} else {
			this.currentStep++;
		}

		if (this.currentStep == -1) {
			this.isStepReversed = false;
			this.currentStep = 1;
		} else if (this.currentStep >= this.steps.Length) {
			this.isStepReversed = true;

			if (this.isStepReversed) {
				this.currentStep = this.currentStep - 2;
			} else {
				this.currentStep = 0;
			}
		}
	}


	public void Pause ()
	{
		if (!this.paused) {
			this.pauseTime = Time.time;
			this.paused = true;
		}
	}

	/// <summary>
	/// Shifts startTime by the paused span so the fraction resumes where it stopped: started at 10,
	/// paused at 11 and resumed at 15 gives startTime 14.
	/// </summary>
	public void Resume ()
	{
		if (this.paused) {
			this.startTime = Time.time - (this.pauseTime - this.startTime);
			this.pauseTime = 0f;
			this.paused = false;
		}
	}
}
