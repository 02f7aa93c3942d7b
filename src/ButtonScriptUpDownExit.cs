/*
 * Forwards pointer down and up to callbacks with buttonId and skips unassigned ones; hover and
 * click events are not handled here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptUpDownExit : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
	
	
	public int buttonId;

	public downFunc down;
	public upFunc up;

	public delegate void downFunc(int t);

	public delegate void upFunc(int t);

	
	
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
	

	
}
