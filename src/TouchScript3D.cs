/*
 * Lets the player drag one straight line across the screen, from the first touch or left mouse
 * press to the current point, and on release reports which shape colours the line crossed. Update
 * routes touch phases, or mouse buttons when no touch is present, to the start, move and end
 * handlers, which share the start and end positions. It also redraws the line, the finger trail
 * and a timer line every frame. A drag held past MAX_TIME is cancelled; a completed drag is
 * sampled by computeRaycast, passed to the Goal on this GameObject, and pauses further input.
 */
using UnityEngine;
using System.Collections.Generic;

public class TouchScript3D : MonoBehaviour {
    /// <summary>
    /// startPos and endPos are world positions used for drawing; startPos3D and endPos3D keep the
    /// raw screen positions used for raycasting.
    /// </summary>
    public Vector3 startPos;
    public Vector3 endPos;
    private Vector3 startPos3D;
    private Vector3 endPos3D;
    private System.DateTime startTime;
    private bool timeExeeded = false;
    public bool pause = false;
    private bool drawing = false;
    private GameObject leftClickedObject = null;
    private GameObject rightClickedObject = null;
    private bool showDebug = false;
    private SpriteRenderer spriteRenderer;

    /// <summary>
    /// Drag time limit in milliseconds, compared against DateTime differences.
    /// </summary>
    private float MAX_TIME = 2000;
    /// <summary>
    /// Number of initial frames that Update ignores before it handles any input.
    /// </summary>
    private int cycles = 5;

    void Start() {
    }

    // Update is called once per frame
    void Update() {
        if (cycles >0) {
            cycles--;
            return;
        }
        // pause is set after a completed drag and is never cleared in this class.
        if (pause) {
            return;
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began) {
            handleTouchStart(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
        }
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved) {
            handleTouchMove(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
        }
        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended) {
            handleTouchEnd(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, 0));
        }

        // substitute touch input with mouse click for testing on editor
        if (Input.touchCount == 0) {
            if (Input.GetMouseButtonDown(0)) {
                handleTouchStart(Input.mousePosition);
            }
            if (Input.GetMouseButton(0)) {
                handleTouchMove(Input.mousePosition);
            }
            if (Input.GetMouseButtonUp(0)) {
                handleTouchEnd(Input.mousePosition);
            }
        }

        // pin finger trail to the end position
        if (GameObject.FindGameObjectsWithTag("FingerTrail") != null && GameObject.FindGameObjectsWithTag("FingerTrail").Length > 0) {
            GameObject fingerTrail = GameObject.FindGameObjectsWithTag("FingerTrail")[0];
            fingerTrail.transform.position = new Vector3(endPos.x, endPos.y, -3);
        }

        // handle rendering of the line on the screen
        if (GameObject.FindGameObjectsWithTag("Line").Length > 0) {
            LineRenderer line = GameObject.FindGameObjectsWithTag("Line")[0].GetComponent<LineRenderer>();
            line.SetWidth(0.05f, 0.05f);
            line.SetPosition(0, new Vector3(startPos.x, startPos.y, -6f));
            line.SetPosition(1, new Vector3(endPos.x, endPos.y, -6f));

            // time line grows along the drawn line
            float current = (float)((System.DateTime.Now - startTime).TotalMilliseconds / MAX_TIME);
            if (current >= 1f) {
                current = 1f;
            }
            // Assumes a LineTime object exists whenever a Line object does.
            LineRenderer timeLine = GameObject.FindGameObjectsWithTag("LineTime")[0].GetComponent<LineRenderer>();
            timeLine.SetWidth(0.06f, 0.06f);
            timeLine.SetPosition(0, new Vector3(startPos.x, startPos.y, -7f));
            float length_x = Mathf.Abs(startPos.x - endPos.x);
            float length_y = Mathf.Abs(startPos.y - endPos.y);
            int sign_x = (startPos.x - endPos.x) < 0 ? 1 : -1;
            int sign_y = (startPos.y - endPos.y) < 0 ? 1 : -1;
            // Advances from startPos toward endPos by that fraction on each axis. With startPos
            // (0,0), endPos (-4,2) and 0.25, the point is (-1,0.5).
            float time_x = startPos.x + current * length_x * sign_x;
            float time_y = startPos.y + current * length_y * sign_y;
            timeLine.SetPosition(1, new Vector3(time_x, time_y, -7f));
            if (!timeExeeded && drawing && current >= 1f) {
                setTimeExeeded();
            }
        }
    }

    private void setTimeExeeded() {
        // Moving both ends to the origin hides the line. The flag makes later moves ignored and
        // makes the next release cancel instead of scoring.
        startPos = new Vector3(0, 0, 0);
        endPos = startPos;
        timeExeeded = true;
    }

    private void handleTouchStart(Vector3 position) {
        startTime = System.DateTime.Now;
        startPos = Camera.main.ScreenToWorldPoint(position);
        startPos3D = position;
        // Both ends start at the same point, so the line begins with zero length.
        endPos = startPos;
        drawing = true;
    }

    private void handleTouchMove(Vector3 position) {
        if (timeExeeded) {
            return;
        }
        endPos = Camera.main.ScreenToWorldPoint(position);
        endPos3D = position;
    }

    private void handleTouchEnd(Vector3 position) {
        if (timeExeeded) {
            timeExeeded = false;
        } else {
            endPos = Camera.main.ScreenToWorldPoint(position);
            endPos3D = position;
            computeRaycast();
            // Input stays stopped until something outside this class clears pause.
            pause = true;
        }
        drawing = false;
    }

    private void computeRaycast() {
        List<Color> colors = new List<Color>();
        List<Vector3> positions = new List<Vector3>();
        int points = 500;
        // Samples 500 evenly spaced screen points from the start toward the end; i stops at 499,
        // so the exact end point is never tested.
        float delta_x = Mathf.Abs((startPos3D.x - endPos3D.x) / points);
        float delta_y = Mathf.Abs((startPos3D.y - endPos3D.y) / points);
        int sign_x = (startPos3D.x - endPos3D.x) < 0 ? 1 : -1;
        int sign_y = (startPos3D.y - endPos3D.y) < 0 ? 1 : -1;
        for (int i = 0; i < points; i++) {
            Vector3 clickPosition = new Vector3((startPos3D.x + i * delta_x * sign_x), (startPos3D.y + i * delta_y * sign_y), 0);
            GameObject clickedGO = GetFrontmostRaycastHit(clickPosition);
            if (clickedGO != null && clickedGO.tag == "GameShape") {
                Color shapeColorTouched = clickedGO.GetComponent<MeshRenderer>().materials[0].color;
                // Only a change of colour is recorded, so hits red, red, blue, red yield red,
                // blue, red. Each is stored with the world position of its first sample, at z =
                // -7.
                if (colors.Count == 0 || !UtilsScript.areSameColorsRGB(colors[colors.Count - 1], shapeColorTouched)) {
                    colors.Add(shapeColorTouched);
                    Vector3 worldClickPosition = Camera.main.ScreenToWorldPoint(clickPosition);
                    worldClickPosition.z = -7;
                    positions.Add(worldClickPosition);
                }
            }
        }

        Goal target = GetComponent<Goal>();
        target.CheckResult(colors, positions);
    }
    private GameObject GetFrontmostRaycastHit(Vector3 position) {
        var ray = Camera.main.ScreenPointToRay(position);
        RaycastHit raycastHit = new RaycastHit();
        // Physics.Raycast reports the closest collider along the ray, so the frontmost shape is
        // returned.
        bool hitBool = Physics.Raycast(ray, out raycastHit);
        if (hitBool) {
            Debug.Log("COLLISO 3D: " + raycastHit.collider.gameObject);
            return raycastHit.collider.gameObject;
        }
        return null;
    }

}
