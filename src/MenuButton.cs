/*
 * Tints a UI button while it is pressed: pointer down applies the pressed colour, and pointer up
 * or exit restores the normal one. Each handler colours the first Text found on the object or its
 * children, and any Image and SpriteRenderer on the object itself.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuButton : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler, IPointerDownHandler, IPointerUpHandler
{
    public Color normal = Color.white;
    public Color pressed = Color.gray;

    /// <summary>
    /// Entering does nothing, so the button has no hover colour.
    /// </summary>
    public void OnPointerEnter(PointerEventData eventData)
    {
    }
    /// <summary>
    /// Restoring the colour on exit keeps a press dragged off the button from staying tinted.
    /// </summary>
    public void OnPointerExit(PointerEventData eventData)
    {
        // GetComponentsInChildren also searches the object itself, so a Text on the button can be
        // the first match.
        if (gameObject.GetComponentsInChildren<Text>().Length > 0) {
			Text _t = gameObject.GetComponentsInChildren<Text>()[0];
			_t.color = normal;
		}
		
		if (gameObject.GetComponent<Image>() != null) {
			Image _t = gameObject.GetComponent<Image>();
			_t.color = normal;
		}
		
		if (gameObject.GetComponent<SpriteRenderer>() != null) {
			SpriteRenderer _t = gameObject.GetComponent<SpriteRenderer>();
			_t.color = normal;
		}
        
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        
        if (gameObject.GetComponentsInChildren<Text>().Length > 0) {
			Text _t = gameObject.GetComponentsInChildren<Text>()[0];
			_t.color =  pressed;
		}
		
		if (gameObject.GetComponent<Image>() != null) {
			Image _t = gameObject.GetComponent<Image>();
			_t.color =  pressed;
		}
		
		if (gameObject.GetComponent<SpriteRenderer>() != null) {
			SpriteRenderer _t = gameObject.GetComponent<SpriteRenderer>();
			_t.color =  pressed;
		}
    }

    /// <summary>
    /// Pointer up and exit may both run for one press; each sets the normal colour, so the result
    /// is the same.
    /// </summary>
    public void OnPointerUp(PointerEventData eventData)
    {
        
        if (gameObject.GetComponentsInChildren<Text>().Length > 0) {
			Text _t = gameObject.GetComponentsInChildren<Text>()[0];
			_t.color = normal;
		}
		
		if (gameObject.GetComponent<Image>() != null) {
			Image _t = gameObject.GetComponent<Image>();
			_t.color = normal;
		}
		
		if (gameObject.GetComponent<SpriteRenderer>() != null) {
			SpriteRenderer _t = gameObject.GetComponent<SpriteRenderer>();
			_t.color = normal;
		}
        
    }

}
