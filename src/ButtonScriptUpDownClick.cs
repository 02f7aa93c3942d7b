/*
 * Forwards only pointer down, up and click to callbacks with buttonId, skipping null ones; the
 * EventSystem raises click after up, and only when the release lands on the object that was
 * pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptUpDownClick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler , IPointerClickHandler {
	
	
	public int buttonId;

	public downFunc down;
	public upFunc up;
	public clickFunc click;

	public delegate void downFunc(int t);

	public delegate void upFunc(int t);

	public delegate void clickFunc(int t);

	
	
	public void OnPointerDown( PointerEventData e ){
		if (down != null) {
			down(buttonId);
		}
	}
	
	
	public void OnPointerUp( PointerEventData e ){
		if (up != null) {
			up(buttonId);
		}
	}
	
	public void OnPointerClick( PointerEventData e ){
		if (click != null) {
			click(buttonId);
		}
		
	}
	

	
}
