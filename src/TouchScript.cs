/*
 * Turns a single finger swipe (or a mouse drag when no touch exists) into a color sequence. Input
 * handlers store the swipe's start and end. Update draws a line between them plus a timer line
 * that fills over MAX_TIME and cancels the swipe when full. On release, computeRaycast samples 500
 * points along the swipe, records each change of GameShape color it crosses, and hands colors and
 * positions to Goal.CheckResult before setting pause.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchScript : MonoBehaviour
{
		/*VARIABLES ARE REFERRED TO THE CAMERA ACTUALLY*/

		public bool is3DLevel;

		/// <summary>
		/// World-space swipe ends, which also position the finger trail and the "Line" and
		/// "LineTime" renderers.
		/// </summary>
		public Vector3 startPos;
		public Vector3 endPos;

		/// <summary>
		/// Screen-space ends of the same swipe, used only by the 3D raycast path.
		/// </summary>
		private Vector3 startPos3D;
		private Vector3 endPos3D;

		/// <summary>
		/// Milliseconds a swipe may last before the timer line is full.
		/// </summary>
		private float MAX_TIME = 2000f;
		private System.DateTime startTime;

		// Set in Update when the touch lasts longer than MAX_TIME, reset in handleTouchEnd
		// when the player releases the finger from the screen
		private bool timeExeeded;

		/// <summary>
		/// Set after a swipe is evaluated or when the menu is shown; this class never clears it.
		/// </summary>
		public bool pause = false;

		private bool drawing = false;

		private GameObject leftClickedObject;

		private GameObject rightClickedObject;

		public struct GetFrontmostRaycastHitResult 
		{
				public RaycastHit2D rayCastHit2D;
				public bool nothingClicked;
		};

		private GetFrontmostRaycastHitResult frontmostRaycastHit;

		private bool showDebug;

		private SpriteRenderer spriteRenderer;

		/// <summary>
		/// Update ignores the first five frames.
		/// </summary>
		private int cycles = 5;
		
		void Start ()
		{
				// Menu in game --> menu is shown --> pause raycast
				EventsManager.instance.OnMenuShown += new EventsManager.menuShown (this.OnMenuShown);
				EventsManager.instance.OnMenuHide += new EventsManager.menuHide (this.OnMenuHide);
		}

		private void OnDisable() {
			// Removal works with new delegate instances because delegates built on the same target
			// and method compare equal.
			EventsManager.instance.OnMenuShown -= new EventsManager.menuShown (this.OnMenuShown);
			EventsManager.instance.OnMenuHide -= new EventsManager.menuHide (this.OnMenuHide);
		}
		
		void Update ()
		{
				if (cycles > 0) {
						cycles --;
						return;
				}
				// Stops
				if (pause) {
						return;
				}
						// Only the first touch is read, and it has a single phase per frame, so at
						// most one of these three handlers runs.
						if (Input.touchCount > 0) {
								if (Input.GetTouch(0).phase == TouchPhase.Began)
								{
										handleTouchStart(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
								}
						}
						if (Input.touchCount > 0) {
								if (Input.GetTouch(0).phase == TouchPhase.Moved)
								{
										handleTouchMove(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
								}
						}
						if (Input.touchCount > 0) {
								if (Input.GetTouch(0).phase == TouchPhase.Ended)
								{
										handleTouchEnd(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
								}
						}

				if (Input.touchCount == 0) {
				if (Input.GetMouseButtonDown (0)) {
					handleTouchStart(Input.mousePosition);
				}
				// GetMouseButton is also true on the press frame, so a move is handled right after
				// the start.
				if (Input.GetMouseButton (0)) {
						handleTouchMove(Input.mousePosition);
				}
				if (Input.GetMouseButtonUp (0)) {
						handleTouchEnd(Input.mousePosition);
				}
				}
		
				// Update position of FingerTrail to finger position
		if (GameObject.FindGameObjectsWithTag ("FingerTrail") != null && GameObject.FindGameObjectsWithTag ("FingerTrail").Length > 0) {
				GameObject fingerTrailObj = GameObject.FindGameObjectsWithTag ("FingerTrail") [0];
				fingerTrailObj.transform.position = new Vector3 (endPos.x, endPos.y, -3);
		}
				
				// Update the line and the line time --> need this code because when is instantied touch not found
				if (GameObject.FindGameObjectsWithTag ("Line").Length > 0) {
				LineRenderer lineRend = GameObject.FindGameObjectsWithTag ("Line") [0].GetComponent<LineRenderer> ();
				lineRend.SetWidth (0.05f, 0.05f);
				lineRend.SetPosition (0, new Vector3 (startPos.x, startPos.y, -6));
				lineRend.SetPosition (1, new Vector3 (endPos.x, endPos.y, -6));
			// Case Touch Began and released in the same position
			if (isTooSmallTouch (startPos, endPos)) {
				startTime = System.DateTime.Now;
			}
			// Fraction of MAX_TIME elapsed: 1000 ms gives 0.5, and anything from 2000 ms on is
			// clamped to 1.
			float elapsedTime = (float)((System.DateTime.Now - startTime).TotalMilliseconds / MAX_TIME);
			if(elapsedTime >= 1) {
				elapsedTime = 1;
			}
				LineRenderer lineRendTime = GameObject.FindGameObjectsWithTag ("LineTime") [0].GetComponent<LineRenderer> ();
				lineRendTime.SetWidth (0.06f, 0.06f);
				lineRendTime.SetPosition (0, new Vector3 (startPos.x, startPos.y, -7));
						float width = Mathf.Abs(startPos.x - endPos.x);
						float height = Mathf.Abs(startPos.y - endPos.y);
						int varX = (startPos.x - endPos.x) < 0 ? 1 : -1;
						int varY = (startPos.y - endPos.y) < 0 ? 1 : -1;
						// The timer line grows from the start toward the end. For example, start
						// (0,0), end (2,-1) and fraction 0.5 give (1,-0.5).
						float x = (startPos.x + elapsedTime * width  * varX);
						float y = (startPos.y + elapsedTime * height * varY );
				lineRendTime.SetPosition (1, new Vector3 (x, y, -7));
				
				// Check if time running out
				if(!timeExeeded && drawing && elapsedTime >= 1) {
					setTimeExeeded();
				} 
		}
				
			
		}
	
		/// <summary>
		/// Collapsing both ends to the origin shrinks the drawn lines to a point, and
		/// handleTouchMove then ignores movement until release.
		/// </summary>
		private void setTimeExeeded() {
			startPos = new Vector3 (0, 0, 0);
			endPos = startPos;
			timeExeeded = true;
		}

		private void handleTouchStart(Vector3 position) {
			startTime = System.DateTime.Now;
			drawing = true;
			startPos = Camera.main.ScreenToWorldPoint (position);
			startPos3D = position;
			endPos = startPos;
		}

		private void handleTouchMove(Vector3 position) {
			if (timeExeeded) {
				
			} else {
				endPos = Camera.main.ScreenToWorldPoint (position);
				endPos3D = position;
			}
		}

		/// <summary>
		/// There are three outcomes: a timed-out swipe just clears the flag, a tiny swipe is
		/// discarded without a raycast, and any other swipe is evaluated and pauses input.
		/// </summary>
		private void handleTouchEnd(Vector3 position) {
			if (timeExeeded) {
				timeExeeded = false;
			} else if (isTooSmallTouch (startPos, endPos)) {
				// Do not perform a raycast
				endPos = startPos;
				timeExeeded = false;
			} else {
				endPos = Camera.main.ScreenToWorldPoint (position);
				endPos3D = position;
				computeRaycast ();
				pause = true;
			}
			drawing = false;
		}

		/**
			 * If they are too near they don't get computed as a normal case
			 *
			 */
		private bool isTooSmallTouch(Vector3 startPos, Vector3 endPos) {
				// Both axes must be under 0.2 world units, so a long drag along one axis is never
				// tiny.
				if (Mathf.Abs (startPos.x - endPos.x) < 0.2 && Mathf.Abs (startPos.y - endPos.y) < 0.2) {
						return true;
				} else {
						return false;
				}
		}

		private void computeRaycast ()
		{
			if (!is3DLevel) 
			{

				// return an array of colors that we passed in a trail
				List<Color> colors = new List<Color> ();
			
				
				List<Vector3> positions = new List<Vector3>();
				// Samples run for i < 500, so the last one falls at 499/500 of the way and the
				// exact end point is not tested.
				int points = 500;
				
				float stepX = Mathf.Abs ((startPos.x - endPos.x) / points);
				float stepY = Mathf.Abs ((startPos.y - endPos.y) / points); 
				
				int varX = (startPos.x - endPos.x) < 0 ? 1 : -1;
				int varY = (startPos.y - endPos.y) < 0 ? 1 : -1;
				
				for (int i = 0; i < points; i++) {
			
					Vector3 pos = new Vector3 (startPos.x + (i * stepX) * varX, startPos.y + (i * stepY)  * varY, -7f);

					frontmostRaycastHit = GetFrontmostRaycastHit (pos);
					if (!frontmostRaycastHit.nothingClicked) {
						GameObject clickedGO = frontmostRaycastHit.rayCastHit2D.collider.gameObject;
						// Non-GameShape hits are skipped. Repeats of the previous color are
						// dropped, so crossings red, red, blue, red record red, blue, red.
						if (clickedGO.tag != "GameShape") {
							continue;
						}
					
						Color shapeColorTouched = clickedGO.GetComponent<SpriteRenderer>().color; // Get shape color touched (black excluded because tag is FingerTrail)
						if (colors.Count == 0 || !UtilsScript.areSameColorsRGB(colors[colors.Count - 1], shapeColorTouched)) {
							// If prev color are different from shapecolorTouched
							// React to Shapes shapes (FingerTrail and Goal one's are not considered)
							colors.Add (shapeColorTouched);
							positions.Add(pos);
						} 
					}
				}

				// Check colors list with Goal one
				Goal goal = GetComponent<Goal> ();
				goal.CheckResult (colors, positions);
		} else {
			// return an array of colors that we passed in a trail
			List<Color> colors = new List<Color> ();
			List<Vector3> positions = new List<Vector3>();
			int points = 500;
			
			// This path steps in screen pixels; positions are converted to world space with z = -7
			// only when recorded.
			float stepX = Mathf.Abs ((startPos3D.x - endPos3D.x) / points);
			float stepY = Mathf.Abs ((startPos3D.y - endPos3D.y) / points); 
			
			int varX = (startPos3D.x - endPos3D.x) < 0 ? 1 : -1;
			int varY = (startPos3D.y - endPos3D.y) < 0 ? 1 : -1;
			
			for (int i = 0; i < points; i++) {
				
				Vector3 pos = new Vector3 (startPos3D.x + (i * stepX) * varX, startPos3D.y + (i * stepY)  * varY, 0f);
					
					GameObject clickedGO = Get3DRaycastHit (pos);
					if (clickedGO != null) {
						if (clickedGO.tag != "GameShape") {
							continue;
						}
						
						// The color is read from the first material of the hit mesh.
						Color shapeColorTouched = clickedGO.GetComponent<MeshRenderer>().materials[0].color; // Get shape color touched (black excluded because tag is FingerTrail)
						if (colors.Count == 0 || !UtilsScript.areSameColorsRGB(colors[colors.Count - 1], shapeColorTouched)) {
							// If prev color are different from shapecolorTouched
							// React to Shapes shapes (FingerTrail and Goal one's are not considered)
							colors.Add (shapeColorTouched);
							Vector3 p = Camera.main.ScreenToWorldPoint(pos);
							p.z = -7;
							positions.Add(p);
						} 
					}
			}
			
			// Check colors list with Goal one
			Goal goal = GetComponent<Goal> ();
			goal.CheckResult (colors, positions);
			}
		}

		private GetFrontmostRaycastHitResult GetFrontmostRaycastHit (Vector3 position){

				GetFrontmostRaycastHitResult result;
				result = new GetFrontmostRaycastHitResult();
				// A linecast with equal start and end finds every collider at that point.
				RaycastHit2D[] raycastHits = Physics2D.LinecastAll(position, position); // second param is redundant



				if(raycastHits.Length != 0)
				{
						int frontmostSortingLayer = 0;
						int[] hitSortingLayersID = new int[raycastHits.Length];
						int[] hitOrderInLayers = new int[raycastHits.Length];
			
						int frontmostOrderInLayer = 0;
						int frontmostSpriteLayerColliderIndex = 0;
						for(int i=0; i<raycastHits.Length; i++){
								// Each hit is expected to carry a SpriteRenderer.
								spriteRenderer = raycastHits[i].collider.gameObject.GetComponent<SpriteRenderer>();
								hitSortingLayersID[i] = spriteRenderer.sortingLayerID;
								hitOrderInLayers[i] = spriteRenderer.sortingOrder;
						}	
						for(int i=0; i<hitSortingLayersID.Length; i++){
								// Picks the numerically largest sortingLayerID, then the largest
								// sortingOrder within that layer; since >= is used, ties go to the
								// later hit.
								if(hitSortingLayersID[i] >= (frontmostSortingLayer))
								{
										frontmostSortingLayer = hitSortingLayersID[i];
								}
						}
						for(int i=0; i<hitOrderInLayers.Length; i++){
								if(hitOrderInLayers[i] >= (frontmostOrderInLayer) && (hitSortingLayersID[i] == frontmostSortingLayer)){
										frontmostOrderInLayer = hitOrderInLayers[i];
										frontmostSpriteLayerColliderIndex = i;
								}else{
								}
						}
						if(showDebug){
								Debug.Log("How many sprites have been clicked on: "+raycastHits.Length);
						}
						if(showDebug){
								Debug.Log("Frontmost sorting layer ID: "+frontmostSortingLayer);
						}
						if(showDebug){
								Debug.Log("Frontmost order in layer: "+frontmostOrderInLayer);
						}
						
						result.rayCastHit2D = raycastHits[frontmostSpriteLayerColliderIndex];
						result.nothingClicked = false;
						return result;
				} else {
						if(showDebug){
								Debug.Log("Nothing clicked.");
						}
						result.nothingClicked = true;
						return result;
					}
				
				
		}

		private GameObject Get3DRaycastHit(Vector3 position) {
			RaycastHit hit;
			Ray ray;

			// A ray is cast from the camera through the screen point, and the first 3D collider
			// hit is returned.
			ray = Camera.main.ScreenPointToRay(position);
			bool isHit = Physics.Raycast(ray, out hit);
			if (isHit) {
				return hit.collider.gameObject;
			} else {
				return null;
			}

		}
		
		public void OnMenuHide ()
		{
				
		}
		
		public void OnMenuShown ()
		{
				// Showing the menu pauses swipe input; OnMenuHide does not undo this.
				pause = true;
		}
}
