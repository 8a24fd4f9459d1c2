/*
 * Provides static scene helpers for shapes: a tolerant RGB comparison, a matched pair of routines
 * that freeze and unfreeze every active object tagged "GameShape", and a routine that sends one
 * object drifting away. The pause and resume routines visit the same components in the same order,
 * each undoing the other's step, so a pause is expected to be followed by a resume.
 * animateOutFromScene hands its motion to AnimationHelper.Animate.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.SocialPlatforms;

public class UtilsScript : MonoBehaviour
{


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}


    public static bool areSameColorsRGB(Color col1, Color col2){
        // Each channel may differ by at most 0.02 on Unity's 0 to 1 scale, and alpha is ignored;
        // for example (0.50, 0.30, 0.10) and (0.51, 0.31, 0.10) match, while a green of 0.35 would
        // not.
        if (Math.Abs (col1.r - col2.r) <= 0.02f && Math.Abs (col1.g - col2.g) <= 0.02f && Math.Abs (col1.b - col2.b) <= 0.02f) {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only shapes active when this runs are paused; one spawned or enabled afterwards keeps
    /// moving.
    /// </summary>
    public static void pauseShapesAnimation(){

        // FindObjectsOfType scans every object in the loaded scenes on each call, so the cost
        // grows with scene size.
        GameObject[] objects = GameObject.FindObjectsOfType<GameObject>();

        foreach (GameObject go in objects) {


                // The tag test is an exact, case-sensitive match, so objects with any other tag
                // are left untouched.
                if(go.activeInHierarchy && 
                     go.tag.Equals ("GameShape")){

                    Animator animator = go.GetComponent<Animator> ();
                    // Speed 0 freezes the Animator on its current frame instead of disabling it,
                    // keeping its state for the resume.
                    if (animator != null)
                        go.GetComponent<Animator> ().speed = 0f;


                    // Every component is null-checked because a shape may carry any subset of
                    // these scripts.
                    KeypointsTween keyPointsTween = go.GetComponent<KeypointsTween> ();
                    if (keyPointsTween != null)
                        keyPointsTween.Pause ();

                    KeypointsRotation keyPointsRotation = go.GetComponent<KeypointsRotation> ();
                    if (keyPointsRotation != null)
                        keyPointsRotation.Pause ();

                    PositionTween positionTween = go.GetComponent<PositionTween> ();
                    if (positionTween != null)
                        positionTween.Pause ();

                    RotationTween rotationTween = go.GetComponent<RotationTween> ();
                    if (rotationTween != null)
                        rotationTween.Pause ();

                    ScaleTween scaleTween = go.GetComponent<ScaleTween> ();
                    if (scaleTween != null)
                        scaleTween.Pause ();

                    ColorSwitcher colorSwitcher = go.GetComponent<ColorSwitcher> ();
                    if (colorSwitcher != null)
                        colorSwitcher.Pause ();

                    FingerFollower fingerFollower = go.GetComponent<FingerFollower> ();
                    if (fingerFollower != null)
                        fingerFollower.Pause ();

                    FingerRepulse fingerRepulse = go.GetComponent<FingerRepulse> ();
                    if (fingerRepulse != null)
                        fingerRepulse.Pause ();

                    // A kinematic body ignores gravity and collision forces, so physics cannot
                    // move a paused shape.
                    Rigidbody2D rigidBody2D = go.GetComponent<Rigidbody2D> ();
                    if (rigidBody2D != null)
                        rigidBody2D.isKinematic = true;
                }

        }
    
    }


    public static void resumeShapesAnimation(){
        
        GameObject[] objects = GameObject.FindObjectsOfType<GameObject>();
        
        foreach (GameObject go in objects) {
            
            if(go.activeInHierarchy && 
                go.tag.Equals ("GameShape")){


                Animator animator = go.GetComponent<Animator> ();
                // Speed is set to 1 rather than to a saved value, so an Animator that ran at
                // another speed before the pause comes back at normal speed.
                if (animator != null)
                    go.GetComponent<Animator> ().speed = 1f;

                KeypointsTween keyPointsTween = go.GetComponent<KeypointsTween> ();
                if (keyPointsTween != null)
                    keyPointsTween.Resume ();

                KeypointsRotation keyPointsRotation = go.GetComponent<KeypointsRotation> ();
                if (keyPointsRotation != null)
                    keyPointsRotation.Resume ();

                PositionTween positionTween = go.GetComponent<PositionTween> ();
                if (positionTween != null)
                    positionTween.Resume ();

                RotationTween rotationTween = go.GetComponent<RotationTween> ();
                if (rotationTween != null)
                    rotationTween.Resume ();

                ScaleTween scaleTween = go.GetComponent<ScaleTween> ();
                if (scaleTween != null)
                    scaleTween.Resume ();

                ColorSwitcher colorSwitcher = go.GetComponent<ColorSwitcher> ();
                if (colorSwitcher != null)
                    colorSwitcher.Resume ();

                FingerFollower fingerFollower = go.GetComponent<FingerFollower> ();
                if (fingerFollower != null)
                    fingerFollower.Resume ();

                FingerRepulse fingerRepulse = go.GetComponent<FingerRepulse> ();
                if (fingerRepulse != null)
                    fingerRepulse.Resume ();

                // This makes every tagged body dynamic, including one that was kinematic before
                // the pause.
                Rigidbody2D rigidBody2D = go.GetComponent<Rigidbody2D> ();
                if (rigidBody2D != null)
                    rigidBody2D.isKinematic = false;
            }
            
        }
        
    }


    public static void animateOutFromScene(GameObject go){    
        
        Vector3 startingPosition = go.transform.position;
        // finalPosition is an offset, not a target: x and y are each a random value between -10
        // and 10 scaled by 10, giving -100 to 100 units, while z keeps the current depth.
        Vector3 finalPosition = new Vector3 (UnityEngine.Random.Range (-10f, 10f) * 10f, UnityEngine.Random.Range (-10f, 10f) * 10f, go.transform.position.z);

        Animator animator = go.GetComponent<Animator> ();

        if (animator != null) {
            go.GetComponent<Animator> ().speed = 1f;
            // Removing the Animator keeps an animation clip from writing the transform while the
            // lambda moves it.
            UnityEngine.Object.Destroy(go.GetComponent<Animator>());
        }

        AnimationHelper.Animate (Time.time, 2f, (float t) => {

            // Position is start plus offset times t, so if t runs from 0 to 1 the object ends at
            // start plus offset; for example start (2, 0) with offset (50, -30) at t = 0.5 gives
            // (27, -15).
            Vector3 intermediatePosition = new Vector3(startingPosition.x + finalPosition.x * t, startingPosition.y + finalPosition.y * t, finalPosition.z);

            go.transform.position = intermediatePosition;

        }, () => {

        });
    }


}
