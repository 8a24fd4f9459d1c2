/*
 * Tweens localScale between startScale and finalScale over duration seconds along an
 * AnimationCurve, optionally ping-ponging. Without repeat, completion fires CompletionCallback and
 * removes the component. Update writes Curve(DeltaTime()) and then calls Reverse, which swaps the
 * two scales and restarts the timer each time a segment ends.
 */
using UnityEngine;
using UnityEngine.Events;


public class ScaleTween : MonoBehaviour {

    public  float delay = 0f;


    //When the animation starts and where it ends scale
    public  Vector2 startScale;
    public  Vector2 finalScale;
    /// <summary>
    /// When set, the scale the object has at Start becomes finalScale, so the tween runs from
    /// startScale to the authored size.
    /// </summary>
    public bool gotoInitialScale = false;
	
	[HideInInspector]
    public float startTime;
    public float duration = 2.0f;

    public AnimationCurve curve = AnimationCurve.Linear(0f, 0f, 1f, 1f);
	public UnityEvent CompletionCallback = new UnityEvent();
	public bool repeat = false;
	public bool paused = false;
	private float pauseTime = 0f;
	
	// Use this for initialization
	void Start () {

		this.startTime = Time.time;
        if (gotoInitialScale) {
            this.finalScale = this.transform.localScale;
        }
		// The Vector2 converts to a Vector3 with z set to 0, as does every value Curve writes.
		this.transform.localScale = startScale;
	}
	
	// Update is called once per frame
	void Update () {
        if (!paused)
        {
            if (delay <= 0)
            {
                this.transform.localScale = Curve(DeltaTime());
                Reverse();
            }
            else {
                delay -= Time.deltaTime;
                if (delay <= 0)
                {
                    // The timer restarts when the delay ends so the tween begins at fraction 0.
                    startTime = Time.time;
                    delay = 0;
                }
            }
        }
	} 
	
	float DeltaTime() {
		float delta = Time.time - this.startTime;
		
		if(delta < duration) {
			return delta / duration;
		} else {
			if(!this.repeat) {
				if(CompletionCallback != null){
					this.CompletionCallback.Invoke();
				}
				
				Destroy(this);
			}
		}
		
		return 1.0f;
	}
	
	void Reverse() {
		if(this.repeat && DeltaTime() == 1.0f) {
			Vector2 temp = this.finalScale;
			this.finalScale = this.startScale;
			this.startScale = temp;
			this.startTime = Time.time;
		}
	}
	
	Vector2 Curve(float delta) {
		return (this.finalScale - this.startScale) * this.curve.Evaluate(delta) + startScale;
	}
	
	public void Pause(){
		if (!this.paused) {
			this.pauseTime = Time.time;
			this.paused = true;
		}
	}
	
	public void Resume(){
		
		if (this.paused) {
			// Moves startTime forward by the time spent paused.
			this.startTime = Time.time - (this.pauseTime - this.startTime);
			this.pauseTime = 0f;
			this.paused = false;
		}
	}
	
}
