/*
 * Builds a jelly-like background mesh: after a one-second delay a coroutine lays out a grid of
 * point instances, joins each one to its right and upper neighbours with 2D springs, and freezes
 * the outer ring so the inner points can wobble. When drawLines is on, one LineRenderer is created
 * per spring. Update then moves both ends of each line every frame so the lines follow the
 * simulated points. Update does nothing until the coroutine has filled dots, which it does in a
 * single frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class JellyBackgroundScript : MonoBehaviour {
	public GameObject point;
	public Material linesMaterial;
	public float NX = 6;
	public float NY = 8;
	public float frequency = 3;
	public bool drawLines = true;
	public Color linesColor = Color.magenta;
	/// <summary>
	/// Indexed as dots[row][column], with NY+2 rows of NX+2 points each, so one extra ring of
	/// points lies outside the screen on every side.
	/// </summary>
	List<List<GameObject>> dots = new List<List<GameObject>>();

	/// <summary>
	/// rowH holds one fewer line than the row has points, because the last column has no right
	/// neighbour; verticalLines has no entries for the top row.
	/// </summary>
	List<List<LineRenderer>> hoizontalLines = new List<List<LineRenderer>>();
	List<List<LineRenderer>> verticalLines = new List<List<LineRenderer>>();
	
	// Use this for initialization
	void Start () {
		StartCoroutine (StartPointsBuilding (1));
	}

	// Update is called once per frame
	void Update () {
		if (drawLines && dots.Count > 0) {
			// The bounds match the grid built in StartPointsBuilding, so every index stays in
			// range as long as NX and NY are unchanged.
			for (int j = 0; j < NY + 2; j++) {
					List<GameObject> row = dots[j];
					List<LineRenderer> rowH = hoizontalLines[j];
					List<LineRenderer> rowV = verticalLines[j];
					for(int i = 0; i < NX + 2; i++) {
						GameObject go = row[i];
						if(i + 1 < NX + 2) {
							LineRenderer lineRendH = rowH[i];
							lineRendH.SetPosition(0, go.transform.position);
							lineRendH.SetPosition(1, row[i + 1].transform.position);
							lineRendH.SetWidth(0.05f, 0.05f);
							// The material is applied here each frame rather than when the line is
							// created.
							lineRendH.material = linesMaterial;
						}
						if(j + 1 < NY + 2) {
							LineRenderer lineRendV = rowV[i];
							lineRendV.SetPosition(0, go.transform.position);
							lineRendV.SetPosition(1, dots[j + 1][i].transform.position);
							lineRendV.SetWidth(0.05f, 0.05f);
							lineRendV.material = linesMaterial;
						}
					}
				}
			}
		}

	IEnumerator StartPointsBuilding(float seconds) {
		yield return new WaitForSeconds (seconds);

		// Loop indices -1..NY and -1..NX make the extra ring. For example, with NX = 6 on a
		// 600-pixel screen each cell is 100 px wide, and i = -1 gives x = -100 + 50 = -50 px, half
		// a cell left of the screen.
		for (int j = -1; j < NY + 1; j++) {
			List<GameObject> row = new List<GameObject>();
			dots.Add(row);

			List<LineRenderer> rowH = new List<LineRenderer>();
			hoizontalLines.Add(rowH);

			List<LineRenderer> rowV = new List<LineRenderer>();
			verticalLines.Add(rowV);

			for(int i = -1; i < NX + 1; i++) {

				Vector3 worldPoint = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width/NX * i + Screen.width/NX/2, Screen.height/NY * j + Screen.height/NY/2, 0));
				// z = 1 places the points behind objects drawn at z = 0.
				worldPoint.z = 1;
				
				GameObject pointInstance = Instantiate(point, worldPoint, Quaternion.identity) as GameObject;
				row.Add(pointInstance);
			}
		}

		for (int j = 0; j < NY + 2; j++) {
			List<GameObject> row = dots[j];
			List<LineRenderer> rowH = hoizontalLines[j];
			List<LineRenderer> rowV = verticalLines[j];
			for(int i = 0; i < NX + 2; i++) {
				GameObject go = row[i];
				if(i + 1 < NX + 2) {
				SpringJoint2D sj = go.AddComponent<SpringJoint2D>();
				Rigidbody2D nextRb = row[i + 1].GetComponent<Rigidbody2D>();
				sj.connectedBody = nextRb;
				sj.dampingRatio = 1;
					// The near-zero rest distance combined with damping 1 pulls neighbours
					// together, with no oscillation, until the frozen border holds them apart.
					sj.distance = 0.000001f;
					sj.frequency = frequency;

					if(drawLines) {
						GameObject lgo = new GameObject("lr");
						LineRenderer lr = lgo.AddComponent<LineRenderer>();
						lr.SetPosition(0, go.transform.position);
						lr.SetPosition(1, row[i + 1].transform.position);
						lr.SetWidth(0.05f, 0.05f);
						lr.SetColors(linesColor, linesColor);
						rowH.Add(lr);
					}
				}
				if(j + 1 < NY + 2) {
					SpringJoint2D sj = go.AddComponent<SpringJoint2D>();
					Rigidbody2D nextRb = dots[j + 1][i].GetComponent<Rigidbody2D>();
					sj.connectedBody = nextRb;
					sj.dampingRatio = 1;
					sj.distance = 0.000001f;
					sj.frequency = frequency;
					
					if(drawLines) {
						GameObject lgo = new GameObject("lr");
						LineRenderer lr = lgo.AddComponent<LineRenderer>();
						lr.SetPosition(0, go.transform.position);
						lr.SetPosition(1, dots[j + 1][i].transform.position);
						lr.SetWidth(0.05f, 0.05f);
						lr.SetColors(linesColor, linesColor);
						rowV.Add(lr);
					}
				}
			}
		}

		// Constrain external line of points
		for (int i = 0; i < NX + 2; i++) {
			// The first and last rows and columns are frozen. This anchors the mesh, so the
			// springs stretch the inner points across the screen.
			GameObject go0 = dots[0][i];
			go0.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;

			GameObject goN = dots[(int)NY + 1][i];
			goN.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
		}

		for (int i = 0; i < NY + 2; i++) {
			GameObject go0 = dots[i][0];
			go0.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
			
			GameObject goN = dots[i][(int)NX + 1];
			goN.GetComponent<Rigidbody2D>().constraints = RigidbodyConstraints2D.FreezePosition;
		}
	}
}
