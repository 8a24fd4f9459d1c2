/*
 * Scores a finished drawing against the level's target color sequence and drives the restart,
 * next-level and pause buttons around that check. CheckResult filters the played colors, compares
 * them with colors, then schedules one match point per kept color and, after a delay, the restart
 * or next-level button plus the success or failure image. Buttons are looked up by tag on every
 * call; they are hidden by scaling to zero, or moved off screen while a menu is open. The menuOpen
 * flag, set by the menu events subscribed in Start, decides what Escape does and whether the
 * result image plays. Closing the menu repositions the buttons and, half a second later, clears
 * the match points and explosions and resumes touch input and shape animation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Goal : MonoBehaviour
{
	public GameObject pointPrefab;
	public GameObject explosionPrefab;

	/// <summary>
	/// Target color sequence for the level; after filtering, the played colors must match it in
	/// length and order, and CreateMatchPoint uses its indexes to mark each target dot.
	/// </summary>
	public List<Color> colors = new List<Color>();
	/// <summary>
	/// Played colors equal to this in RGB are skipped by CheckResult, so passes over the background
	/// count for nothing.
	/// </summary>
	public Color backgroundColor = Color.gray;
	/// <summary>
	/// True between OnMenuShown and OnMenuHide; it switches Escape between opening the section
	/// selector and dismissing the menu, and suppresses the result image.
	/// </summary>
	private bool menuOpen = false;
	/// <summary>
	/// Button ids passed to showButton; each maps to one of the tags below.
	/// </summary>
	public static int RESTAR_BTN = 0;
	public static int NEXT_LEVEL_BTN = 1;
	public static int PAUSE_BTN = 2;
	/// <summary>
	/// World positions computed by setupButtonPosition for the result buttons and for the pause
	/// button.
	/// </summary>
	Vector3 buttonsPosition;
	Vector3 pauseButtonPosition;

	public Sprite goalSprite;

	/// <summary>
	/// Full local scale of a shown button; hidden buttons sit at scale zero.
	/// </summary>
	float buttonScale = 0.25f;

	/// <summary>
	/// Only the first object found with each tag is ever touched.
	/// </summary>
	string RESTART_TAG = "RestartBtn";
	string NEXT_LEVEL_TAG = "NextLevelBtn";
	string PAUSE_TAG = "PauseBtn";

	void Start ()
	{
		// Removed again in OnDisable, so a disabled Goal stops reacting to menu events.
		EventsManager.instance.OnMenuShown += OnMenuShown;
		EventsManager.instance.OnMenuHide += OnMenuHide;
		setupButtonPosition ();

		// Gameplay starts with every button hidden and only pause growing in.
		hideButtons ();
		showButton (PAUSE_BTN);
	}

	void OnDisable ()
	{
		EventsManager.instance.OnMenuShown -= OnMenuShown;
		EventsManager.instance.OnMenuHide -= OnMenuHide;
	}

	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (!menuOpen)
			{
				SceneDirector.instance.showSectionSelector ();
			}
			else
			{
				SceneDirector.instance.dismissMenu ();
			}
		}
	}
	
	/// <summary>
	/// Expects one point per color, in the same order, so gamePlayPoints must be at least as long
	/// as gamePlayColors. Buttons are hidden and shapes paused before judging.
	/// </summary>
	public void CheckResult (List<Color> gamePlayColors, List<Vector3> gamePlayPoints)
	{
		hideButtons ();
		UtilsScript.pauseShapesAnimation ();

		List<Color> added = new List<Color> ();
		List<Vector3> points = new List<Vector3> (); 

		int i = 0;
		// Background colors are skipped, and a color equal to the last kept one is dropped, so
		// each run keeps only its first point. Example: red, red, background, red, blue gives red
		// and blue with the points at indexes 0 and 4, because the background gap does not split
		// the red run.
		foreach (Color c in gamePlayColors)
		{
			if (!UtilsScript.areSameColorsRGB(c, backgroundColor))
			{
				if (i == 0 || added.Count == 0 || !UtilsScript.areSameColorsRGB (added[added.Count-1], c))
				{
					added.Add(c);
					points.Add (gamePlayPoints[i]);
				}
			}
			// i advances for every color, kept or not, so it stays aligned with gamePlayPoints.
			i++;
		}
		Debug.Log ("CheckResult received " + added.Count + " colors");
		// Passes only when the counts are equal and non-zero and every position matches in RGB;
		// the first mismatch is logged and ends the loop.
		bool result = true;
		if (added == null || colors == null)
		{
			result = false;
		}
		else if (added.Count != colors.Count)
		{
			result = false;
		}
		else if (added.Count <= 0)
		{
			result = false;
		}
		else
		{
			for (int j = 0; j < added.Count; j++)
			{
				if (!UtilsScript.areSameColorsRGB (added[j], colors[j]))
				{
					Debug.Log ("Colors not equal: " + added[j] + " - " + colors[j]);
					result = false;
					break;
				}
			}
		}

		// Every kept color gets a match point, even on failure, started j/6 seconds from now: 0,
		// about 0.17, 0.33 s and so on. With six or more kept colors, the later points appear
		// after the 0.75 s result button.
		for (int j = 0; j < added.Count; j++)
		{
			StartCoroutine(CreateMatchPoint (j, j / 6.0f, points[j], added[j]));
		}
		StartCoroutine (ShowResultButton (0.75f, result));

		// Only a pass is reported to GameCentersManager, with the current section and level.
		if (result)
		{
			Debug.Log ("SECTION AND LEVEL passed " + LevelsManager.instance.currentSection + " - " + LevelsManager.instance.currentLevel);
			GameCentersManager.instance.LevelPassed (LevelsManager.instance.currentSection, LevelsManager.instance.currentLevel);
		}
	}

	/// <summary>
	/// After the delay, hides everything and shows restart on failure or next level on success. The
	/// SuccessFailImage animation starts only when no menu is open, and it needs at least one
	/// object with that tag.
	/// </summary>
	private IEnumerator ShowResultButton (float seconds, bool success)
	{
		yield return new WaitForSeconds (seconds);

		if (!success)
		{
			hideButtons();
			showButton (Goal.RESTAR_BTN);
			Debug.Log ("FAIL");
		}
		else
		{
			hideButtons ();
			showButton (Goal.NEXT_LEVEL_BTN);
			Debug.Log ("SUCCESS");
		}

		if (!menuOpen)
		{
			if (success)
			{
				GameObject image = GameObject.FindGameObjectsWithTag ("SuccessFailImage") [0];
				image.GetComponent<FailureSuccessAnimationScript> ().startEnterAnimation (true);
			}
			else
			{
				GameObject image = GameObject.FindGameObjectsWithTag ("SuccessFailImage") [0];
				image.GetComponent<FailureSuccessAnimationScript> ().startEnterAnimation (false);
			
			}
		}
	}
		
	/// <summary>
	/// Spawns the point prefab at the played point, tints the sprite of its child at index 1, and
	/// emits ten particles from an explosion at the same x and y but z = -1. If pos is within
	/// colors, InitLevel marks the target dot at pos as success or failure, with the matching
	/// sound. Beyond that, the exceeded-colors indicator is shown. The prefab needs a MatchPoint
	/// component.
	/// </summary>
	private IEnumerator CreateMatchPoint (int pos, float seconds, Vector3 point, Color color)
	{
		yield return new WaitForSeconds (seconds);
		
		// add point to spot
		GameObject pointInstance = Instantiate (pointPrefab, point, Quaternion.identity) as GameObject;
		pointInstance.transform.GetChild (1).gameObject.GetComponent<SpriteRenderer> ().color = color;
		// Explode point
		Vector3 explosionPoint = new Vector3 (point.x, point.y, -1);
		GameObject explosion = Instantiate (explosionPrefab, explosionPoint, Quaternion.identity) as GameObject;
		explosion.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().material.color = color;
		explosion.GetComponent<ParticleSystem> ().Emit (10);
		// Set Success or failure image on top of target circle
		if (pos < colors.Count)
		{
			if (UtilsScript.areSameColorsRGB (colors [pos], color))
			{
				GetComponent<InitLevel> ().setSuccessDot (pos);
				pointInstance.GetComponent<MatchPoint>().playOKSound ();
			}
			else
			{
				GetComponent<InitLevel> ().setFailureDot (pos);
				pointInstance.GetComponent<MatchPoint>().playKOSound ();
			}
		}
		else
		{
			GetComponent<InitLevel> ().showExcededNumberOfColorsMatch (true);
			pointInstance.GetComponent<MatchPoint>().playKOSound ();
		}
	}

	/// <summary>
	/// Tints the sprite of each button that exists with the given color.
	/// </summary>
	public void setupLightOrDarkTheme (Color color)
	{
		if (GameObject.FindGameObjectsWithTag (RESTART_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (RESTART_TAG) [0];
			btn.GetComponent<SpriteRenderer>().color = color;
		}
		if (GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG) [0];
			btn.GetComponent<SpriteRenderer>().color = color;
		}
		if (GameObject.FindGameObjectsWithTag (PAUSE_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (PAUSE_TAG) [0];
			btn.GetComponent<SpriteRenderer>().color = color;
		}
	}

	/// <summary>
	/// Screen point (0,0) converted to world space is the bottom-left corner; x is forced to 0 to
	/// center the buttons and y is raised 0.8 units. The restart button keeps its own z and the
	/// next-level button takes the computed z. The pause button uses a point at depth 5 from the
	/// camera.
	/// </summary>
	private void setupButtonPosition ()
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 0));
		pos.x = 0;
		pos.y += 0.8f;

		// Move restart button
		if (GameObject.FindGameObjectsWithTag (RESTART_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag(RESTART_TAG)[0];
			pos.z = btn.transform.position.z;
			btn.transform.position = pos;
		}
		
		if (GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag(NEXT_LEVEL_TAG)[0];
			btn.transform.position = pos;
		}

		buttonsPosition = pos;

		Vector3 posPause = Camera.main.ScreenToWorldPoint (new Vector3 (0, 0, 5));
		posPause.x = 0;
		posPause.y += 0.8f;
		if (GameObject.FindGameObjectsWithTag (PAUSE_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag(PAUSE_TAG)[0];
			btn.transform.position = posPause;
		}

		pauseButtonPosition = posPause;
	}

	/// <summary>
	/// Scales to zero instead of deactivating, so the buttons stay findable by tag for later calls.
	/// </summary>
	public void hideButtons ()
	{
		if (GameObject.FindGameObjectsWithTag (RESTART_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (RESTART_TAG) [0];
			btn.transform.localScale = new Vector3 (0, 0, 0);
		}
		if (GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG) [0];
			btn.transform.localScale = new Vector3 (0, 0, 0);
		}
		if (GameObject.FindGameObjectsWithTag (PAUSE_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (PAUSE_TAG) [0];
			btn.transform.localScale = new Vector3 (0, 0, 0);
		}
	}

	/// <summary>
	/// Moves the buttons to x = -100, out of view, while a menu is shown; setupButtonPosition puts
	/// them back.
	/// </summary>
	public void moveAwayButtons ()
	{
		if (GameObject.FindGameObjectsWithTag (RESTART_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (RESTART_TAG) [0];
			btn.transform.position = new Vector3 (-100, 0, 0);
		}
		if (GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG) [0];
			btn.transform.position = new Vector3 (-100, 0, 0);
		}
		if (GameObject.FindGameObjectsWithTag (PAUSE_TAG).Length > 0)
		{
			GameObject btn = GameObject.FindGameObjectsWithTag (PAUSE_TAG) [0];
			btn.transform.position = new Vector3 (-100, 0, 0);
		}
	}

	/// <summary>
	/// Grows the chosen button through AnimationHelper, setting its scale to buttonScale times the
	/// t passed to the callback. The next-level button is unlocked only in the completion callback.
	/// Unknown ids and missing tags do nothing.
	/// </summary>
	public void showButton (int buttonType)
	{
		if (buttonType == Goal.RESTAR_BTN)
		{
			if (GameObject.FindGameObjectsWithTag (RESTART_TAG).Length > 0)
			{
				GameObject btn = GameObject.FindGameObjectsWithTag (RESTART_TAG)[0];

				AnimationHelper.Animate(Time.time, 0.25f, 
					t => 
					{
						Color c = btn.GetComponent<SpriteRenderer>().color;
						btn.transform.localScale = new Vector3(buttonScale* t, buttonScale* t, buttonScale* t);
					}, 
					() => 
					{
					});

			}
		}
		else if (buttonType == Goal.NEXT_LEVEL_BTN)
		{
			if (GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG).Length > 0)
			{
				GameObject btn = GameObject.FindGameObjectsWithTag (NEXT_LEVEL_TAG)[0];
				btn.transform.localScale = new Vector3 (buttonScale, buttonScale, buttonScale);
				AnimationHelper.Animate(Time.time, 0.25f, 
					t => 
					{
						btn.transform.localScale = new Vector3(buttonScale* t, buttonScale* t, buttonScale* t);
					}, 
					() => 
					{
						NextLevelScript nextBtn = btn.GetComponent<NextLevelScript>();
						nextBtn.locked = false;
					});
			}
		}
		else if (buttonType == Goal.PAUSE_BTN)
		{
			if (GameObject.FindGameObjectsWithTag (PAUSE_TAG).Length > 0)
			{
				GameObject btn = GameObject.FindGameObjectsWithTag (PAUSE_TAG) [0];
				btn.transform.localScale = new Vector3 (buttonScale, buttonScale, buttonScale);
				AnimationHelper.Animate(Time.time, 0.25f, 
					t => 
					{
						btn.transform.localScale = new Vector3(buttonScale* t, buttonScale* t, buttonScale* t);
					}, 
					() => 
					{
					});
			}
		}

	}

	/// <summary>
	/// Buttons are hidden and repositioned at once; gameplay resumes 0.5 s later through
	/// ResumeGamePlay.
	/// </summary>
	public void OnMenuHide ()
	{
		menuOpen = false;
		hideButtons ();
		setupButtonPosition ();
		StartCoroutine(ResumeGamePlay (0.5f));
		Debug.Log ("###### MenuDismissed");
	}
	
	public void OnMenuShown ()
	{
		menuOpen = true;
		Debug.Log ("##### MenuShown");
		moveAwayButtons ();
	}

	/// <summary>
	/// Leaves only pause visible, resets the target dots, destroys objects tagged MatchPoint and
	/// Explosion, and unpauses TouchScript with endPos set back to startPos. A TouchScript must
	/// exist on this object or a parent.
	/// </summary>
	private IEnumerator ResumeGamePlay (float seconds)
	{
		yield return new WaitForSeconds (seconds);
		
		hideButtons ();
		showButton (PAUSE_BTN);
		GetComponent<InitLevel> ().resetDots ();
		GameObject[] gos = GameObject.FindGameObjectsWithTag ("MatchPoint");
		if (gos != null && gos.Length > 0) {
			foreach (GameObject go in gos) {
				Destroy (go);
			}
		}
		GameObject[] gosExps = GameObject.FindGameObjectsWithTag ("Explosion");
		if (gosExps != null && gosExps.Length > 0) {
			foreach (GameObject go in gosExps) {
				Destroy (go);
			}
		}
		TouchScript touch = GetComponentInParent<TouchScript> ();
		touch.pause = false;
		touch.endPos = touch.startPos;
		UtilsScript.resumeShapesAnimation ();
	}
}
