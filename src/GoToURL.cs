/*
 * Sprite button that turns grey and plays a click sound when pressed, then opens url if the press
 * is released over it. Update restores its colour on any touch end or mouse release, even one made
 * elsewhere.
 */
using UnityEngine;

public class GoToURL : MonoBehaviour {
	public string url;
    public AudioClip clickSound;

    void OnMouseUpAsButton() {
        deactivateButton();
		Application.OpenURL (url);
	}

	void OnMouseDown() {
        SpriteRenderer _sr = GetComponent<SpriteRenderer>();
        // The grey tint is multiplied into the sprite's colours to show the press;
        // deactivateButton restores white.
        _sr.color = new Color(0.5f, 0.5f, 0.5f, 1);

		playOKSound ();
	}

  	// Use this for initialization
    void Start() {
	
	}
	
    // Update is called once per frame
    void Update() {
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Ended) {
                deactivateButton();
            }
        }
        if (Input.touchCount == 0 && Input.GetMouseButtonUp(0)) {
            deactivateButton();
        }
    }

    void deactivateButton() {
        SpriteRenderer _sr = GetComponent<SpriteRenderer>();
        _sr.color = Color.white;
    }

    public void playOKSound() {
		AudioManager.instance.playUI (clickSound);
	}
}
