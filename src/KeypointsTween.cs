/*
 * Moves the object along a path of world positions taken from itself and its child transforms,
 * skipping children tagged GameShape, and draws that path as editor gizmos. Update steers toward
 * keypoints[currentPoint] with the chosen mode and advances the index once within minDistance. It
 * loops, or ping-pongs when repeat is set. Positions are snapshot once in Start, so children
 * moving with the parent do not change the path.
 */
using UnityEngine;
using System.Collections.Generic;

public class KeypointsTween : MonoBehaviour
{

    [Header ("PLAY SETTINGS")]
    public bool paused = false;
    public float delay = 0f;
    public bool repeat = false;

	[Header ("EDITOR SETTINGS")]
	public Color gizmoColor = Color.red;
    public bool editMode = true;

	private int currentPoint = 0;
	/// <summary>
	/// Never empty, because the object's own transform is added first.
	/// </summary>
	private Vector3[] keypoints;
	private bool isReversed = false;

    public float speed = 1f;
    public float minDistance = .1f;

    /// <summary>
    /// Any value other than inout, out or in falls through to MoveTowards at speed units per
    /// second.
    /// </summary>
    [Tooltip ("linear, inout, in or out")]
    public string mode = "linear";

    void Start()
    {
        if(Application.isPlaying){
          keypoints = transformsToPosition (GetComponentsInChildrenNoGameShape());
        }
    }

	// Update is called once per frame
	void Update ()
	{
        if (!paused) {
            if (delay <= 0) {
                // Distance is measured before this frame's move, so the index advances on the
                // frame after the target comes within minDistance.
                float distance = Vector3.Distance (keypoints [currentPoint], transform.position);

                if (mode == "inout") {
                    // Covers the fraction deltaTime*speed of the remaining gap each frame, so
                    // motion slows near the point and relies on minDistance to move on.
                    transform.position = Vector3.Lerp (transform.position, keypoints [currentPoint], Time.deltaTime * speed);
                } else if (mode == "out") {
                    transform.position = Vector3.Lerp (transform.position, keypoints [currentPoint], EasingFunctions.easeOut (Time.deltaTime, 1f) * speed);
                } else if (mode == "in") {
                    transform.position = Vector3.Lerp (transform.position, keypoints [currentPoint], EasingFunctions.easeIn (Time.deltaTime, 1f) * speed);
                } else {
                    transform.position = Vector3.MoveTowards (transform.position, keypoints [currentPoint], Time.deltaTime * speed);
                }

                if (distance < minDistance) {
                    if (repeat) {
                        if (isReversed) {
                            currentPoint--;
                        } else {
                            currentPoint++;
                        }
                    } else {
                        currentPoint++;
                    }
                }

                // With three points and repeat, the targets go 0, 1, 2, 2, 1, 0, 1, because index
                // 3 steps back to 2 and -1 turns forward to 1. Without repeat, index 3 loops to 0.
                if (currentPoint == -1) {
                    isReversed = false;
                    currentPoint = 1;
                } else if (currentPoint >= keypoints.Length) {
                    if (repeat) {
                        isReversed = true;
                        if (isReversed) {
                            currentPoint--;
                        } else {
                            currentPoint = 0;
                        }
                    } else {
                        currentPoint = 0;
                    }
                }
            } else {
                // Delay only gates movement; no start time is kept, so nothing restarts when it
                // runs out.
                delay -= Time.deltaTime;
                if (delay <= 0) {
                    delay = 0f;
                }
            }
        }

	}

    void OnDrawGizmos()
    {
        if (editMode) {
            drawEditor ();
        }
    }

    /// <summary>
    /// Outside editMode the path is drawn only while the object is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        if (!editMode) {
            drawEditor ();
        }
    }

	void drawEditor()
	{
		// In the editor the keypoints are rebuilt on every draw so moved children show at once; in
		// play mode the Start snapshot is drawn.
		if (!Application.isPlaying) {
			keypoints = transformsToPosition (GetComponentsInChildrenNoGameShape());
		}

		Vector3 previousPosition = new Vector3 ();

		if (keypoints.Length > 0) {

			for (int i = 0; i < keypoints.Length; i++) {

				Gizmos.color = this.gizmoColor;
				Gizmos.DrawWireSphere (keypoints [i], 0.1f);

				if (i > 0) {
					Gizmos.color = new Color (1f, 1f, 1f, 0.5f);
					Gizmos.DrawLine (previousPosition, keypoints [i]);
				}

				previousPosition = keypoints [i];
			}
		}
	}

    Transform[] GetComponentsInChildrenNoGameShape()
    {
      List<Transform> transformList = new List<Transform>();
      transformList.Add(transform);

      // The result includes the object's own transform, so unless it is tagged GameShape its
      // position appears twice at the head of the path.
      Transform[] allTransforms = GetComponentsInChildren<Transform>();

      foreach (Transform childTransform in allTransforms) {
        GameObject childGO = childTransform.gameObject;
        if(!childGO.tag.Equals("GameShape")){
          transformList.Add(childTransform);
        }

      }

      return transformList.ToArray();
    }

	Vector3[] transformsToPosition (Transform[] transforms)
	{

		Vector3[] vectors = new Vector3[transforms.Length];

		for (int i = 0; i < transforms.Length; i++) {
			vectors [i] = transforms [i].position;
		}

		return vectors;
	}

	/// <summary>
	/// A flag suffices, since movement is computed per frame without timestamps.
	/// </summary>
	public void Pause ()
	{
		if (!this.paused) {
			this.paused = true;
		}
	}

	public void Resume ()
	{
		if (this.paused) {
			this.paused = false;
		}
	}
}
