/*
 * On Awake, swaps the first Text on this object or its active children, and this object's sprite,
 * for localized versions once; later changes stay untranslated.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizeComponentScript : MonoBehaviour {

    void Awake() {
        if (GetComponentsInChildren<Text>().Length > 0) {
            Text text = GetComponentsInChildren<Text>()[0];
            text.text = LocalizationManager.instance.localizeText(text.text);
        }
        if (GetComponent<SpriteRenderer>() != null) {
            SpriteRenderer sr = GetComponent<SpriteRenderer>();
            // The current sprite's asset name is the resource name, and the current sprite is the
            // fallback.
            var name = sr.sprite.name;
            sr.sprite = LocalizationManager.instance.localizeSprite(name, sr.sprite);
        }
            
    }
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
