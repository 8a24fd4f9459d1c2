using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Tweens the 2D position from startPosition to where the object was placed.
/// </summary>
public class PositionTween : MonoBehaviour {
	public float duration=2.0f;
	public AnimationCurve curve=AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public float delay=0f;
	public UnityEvent CompletionCallback = new UnityEvent();

	[HideInInspector]
	public float startTime;
	public Vector2 startPosition;
	public bool isRelative;
	
	private Vector2 finalPosition;
	
	public bool repeat = false;
	public bool jumpBack = false;
	public bool paused = false;
	private float pauseTime = 0f;
	
	// Use this for initialization
	void Start () {
		
		this.startTime = Time.time;
		// The placed position becomes the end point. With isRelative, startPosition is an offset:
		// placed at (5,0) with (-3,0) starts at (2,0).
		this.finalPosition = this.transform.position;
		
		if (this.isRelative) {
			this.startPosition = this.finalPosition + this.startPosition;
		}
		
		// Writing a Vector2 sets z to 0.
		this.transform.position = startPosition;
	}
	
	// Update is called once per frame
	void Update () {
		if (!paused) {
			if (delay <= 0) {
				this.transform.position = Curve (DeltaTime ());
				Reverse ();
			}else {
				delay -= Time.deltaTime;
				if(delay <= 0){
					startTime = Time.time;
					delay = 0;
				}
			}
		}
	} 

	/// <summary>
	/// Uses the current position as the base, so once Start has moved the object this no longer
	/// equals the start point.
	/// </summary>
	public Vector3 calculateStartPosition(){
		if (this.isRelative) {
			return new Vector3(this.startPosition.x, this.startPosition.y) + this.transform.position;
		} else {
			return startPosition;
		}
	}	
	
	float DeltaTime() {

		// Get the time passed since we started

		float delta = Time.time - this.startTime;
		
		// Check if we are still counting down for the animation
		
		if(delta < duration) {
			
			// Return the elapsed time as a fraction of the duration
			
			return delta / duration;
			
		} else {
			
			if(!this.repeat) {
				// if we don't need to repeat, call the callback function and exit
				
				if(CompletionCallback != null){
                    CompletionCallback.Invoke();
				}
				
				// Destroy removes only this component, and only after the frame, so Update still
				// applies the final position.
				Destroy(this);
			}
		}

		// Reached only after duration. It restarts at progress 0, snapping back to the start.
		// Because 1 is never returned, Reverse never swaps and repeat loops in one direction.
		if (jumpBack) {
			this.startTime = Time.time;
			return 0.0f;
		}
			
		return 1.0f;

	}
	
	void Reverse() {
		// repeat is tested first so DeltaTime is not called again, which would fire the completion
		// callback twice on the last frame.
		if(this.repeat && DeltaTime() == 1.0f) {
			Vector2 temp = this.finalPosition;
			this.finalPosition = this.startPosition;
			this.startPosition = temp;
			this.startTime = Time.time;
		}
	}

	Vector2 Curve(float delta) {
		return  (this.finalPosition - this.startPosition) * this.curve.Evaluate(delta) + startPosition;
	}
	
	public void Pause(){
		if (!this.paused) {
			this.pauseTime = Time.time;
			this.paused = true;
		}
	}
	
	public void Resume(){
		
		if (this.paused) {
			// Shifts startTime by the pause length. Started at 10, paused at 12 and resumed at 20
			// gives 18.
			this.startTime = Time.time - (this.pauseTime - this.startTime);
			this.pauseTime = 0f;
			this.paused = false;
		}
	}
	
}
