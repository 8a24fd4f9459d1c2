using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class InitLevel : MonoBehaviour {

	// Sprites
	public Sprite dotNormal;
	public Sprite dotX;
	public Sprite dotV;
	public Sprite dotExceeded; // Sprite of the "+" GameObject

	public GameObject dot;		// A GameObject which represent a single dot in the UI
	private List<GameObject> dots = new List<GameObject> ();		// A List containing all the instances of dot in the scene

	private float startDotsScale = 0.18f;

	public bool lightTheme = true;

	// Objects with the same color of the background, recolored when the background animates
	GameObject exceededNumbersOfColorUI;

	List<SpriteRenderer> maskObjects = new List<SpriteRenderer>();
	// Use this for initialization
	void Awake () {
		// Find all the objects with same color of background
		// And save them in a list
		Goal goalObj = GetComponent<Goal> ();
		Color backgroundColor = goalObj.backgroundColor;
		
		GameObject[] gameShapesObjs = GameObject.FindGameObjectsWithTag ("GameShape");
		if (gameShapesObjs != null && gameShapesObjs.Length > 0) {
			foreach (GameObject g in gameShapesObjs) {
				if (g.GetComponent<SpriteRenderer>() != null && g.GetComponent<SpriteRenderer>().color == backgroundColor) {
					maskObjects.Add(g.GetComponent<SpriteRenderer>());
				}
			}
		}

	}

	void Start () {

		// Script Director setup
		SceneDirector.instance.setCurrentAsActive ();
		SceneDirector.instance.animateCameraEnterController ();
		SceneDirector.instance.sceneReady ();

		// Retrieve the Goal script
		Goal goalObj = GetComponent<Goal> ();

		// Get the colors array
		List<Color> colors = goalObj.colors;
		setupColorsUI (colors);

		Color backgroundColor = goalObj.backgroundColor;
		setupBackground (backgroundColor);

		float intensity = 1;
		Color fancyColor = new Color (intensity, intensity, intensity);
		setupLightOrDarkTheme (fancyColor);
	}


	// Update is called once per frame
	void Update () {
	
	}

	// The level defines its own background
	private void setupBackground(Color color) {
		AnimationHelper.Animate (Time.time, 1.5f, (float t) => {
			Color result = Color.Lerp(Camera.main.backgroundColor, color, t);
			Camera.main.backgroundColor = result;
			foreach(SpriteRenderer spriteRend in maskObjects) {
				spriteRend.color = result; // mask objects with same color of background
			}
		}, () => {
		});
	}

	// Delegates the theme setup to the Goal script
	private void setupLightOrDarkTheme(Color color) {
		Goal goalObj = GetComponent<Goal> ();
		goalObj.setupLightOrDarkTheme (color);

	}

	// Create the tiny dots that represent the goal colors array (gets called in Start())
	void setupColorsUI(List<Color> colors) {
		Debug.Log ("SETUP COLORS UI: " + colors.Count +  " colors");
		float distance = 0.6f;
		float offset = (colors.Count - 1) * distance/2;
		for (int i = 0; i <= colors.Count; i++) {
			// instantiate colors list on the top of the screen one next to the other
			Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (0, Screen.height, 0));
			pos.z = 0; // must be 0 because the shape z is 0 and also because is the UI(so it doesn't disturb in the foreground)
			pos.x = i * distance - offset; // dots spaced by distance and centered
			pos.y -= 0.5f;

			Vector3 exitPos = new Vector3(pos.x, 2 * pos.y, pos.z); // Doublie height
			GameObject dotInstance = Instantiate (this.dot, exitPos, Quaternion.identity) as GameObject;

			if (i < colors.Count) {
				dotInstance.GetComponent<SpriteRenderer>().color = colors[i];

				dots.Add(dotInstance); // add it to the list
			} else {
				dotInstance.GetComponent<SpriteRenderer>().sprite = dotExceeded;
				exceededNumbersOfColorUI = dotInstance;
				showExcededNumberOfColorsMatch (false);
			}

			dotInstance.transform.localScale = new Vector3 (startDotsScale, startDotsScale, startDotsScale);

			// Call Coroutine to animate the apparition
			Animator dotAnimator = dotInstance.GetComponent<Animator>();
			StartCoroutine(StartDotAnimation(i * 0.3f, dotAnimator));
			float seconds = 0.5f;

			// X animation
			StartCoroutine(AnimateXEnter(seconds + (colors.Count - 1 - i) * 0.1f, dotInstance, pos));
		}
	}

	public void resetDots() {
		foreach (GameObject dot in dots) {
			dot.GetComponent<SpriteRenderer>().sprite = dotNormal;
		}
		exceededNumbersOfColorUI.SetActive (false);
	}

	public void setSuccessDot(int pos) {
			// Check if dot exists
			if(pos < dots.Count) {
				dots[pos].GetComponent<SpriteRenderer>().sprite = dotV;
			}
	}

	public void setFailureDot(int pos) {
			// Check if dot exists
			if(pos < dots.Count) {
				dots[pos].GetComponent<SpriteRenderer>().sprite = dotX;
			}
	}

	public void showExcededNumberOfColorsMatch(bool show) {
		exceededNumbersOfColorUI.SetActive (show);
	}

	// Animate dots exiting to the right of the screen
	public void animateExitDots() {
		int index = 0;
		foreach (GameObject dot in dots) {
			Vector3 toPos = new Vector3(10, dot.transform.position.y, dot.transform.position.z); // Exit going right
			StartCoroutine(AnimateXExit((dots.Count - 1 - index) * 0.1f, dot, toPos)); // Crescent Delay

			index++;
		}
	}

	// ANIMATION HELPERS
	IEnumerator StartDotAnimation(float seconds, Animator animator) {
		yield return new WaitForSeconds(seconds);
		animator.enabled = true;
		animator.Play("DotAnimation");
	}

	IEnumerator AnimateYEnter(float seconds, GameObject dotInstance, Vector3 finalPos) {
		yield return new WaitForSeconds(seconds);

		Vector3 intermediatePosition;
		AnimationHelper.Animate (Time.time, 0.3f, (float t) => {
			intermediatePosition = new Vector3(finalPos.x, 2 * finalPos.y - finalPos.y * t, finalPos.z);
			dotInstance.transform.position = intermediatePosition;
		}, () => {
			
		});
	}
	
	IEnumerator AnimateXEnter(float seconds, GameObject dotInstance, Vector3 finalPos) {
		yield return new WaitForSeconds(seconds);

		Vector3 intermediatePosition;
		AnimationHelper.Animate (Time.time, 0.3f, (float t) => {
			intermediatePosition = new Vector3(-10 + 10 * t + finalPos.x, finalPos.y, finalPos.z);
			dotInstance.transform.position = intermediatePosition;
		}, () => {
			
		});
	}

	IEnumerator AnimateXExit(float seconds, GameObject dotInstance, Vector3 finalPos) {
		yield return new WaitForSeconds(seconds);
		
		Vector3 startingPosition = dotInstance.transform.position;
		Vector3 intermediatePosition;
		AnimationHelper.Animate (Time.time, 0.3f, (float t) => {
			intermediatePosition = new Vector3(startingPosition.x + 10 * t, finalPos.y, finalPos.z);
			dotInstance.transform.position = intermediatePosition;
		}, () => {
			
		});
	}
}
