/*
 * Relays pointer enter, down, up, click and exit events from the EventSystem to assignable
 * callbacks. Each callback receives buttonId, so one handler can serve many buttons, and a
 * callback left null is skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScript : MonoBehaviour, IPointerEnterHandler, IPointerDownHandler, IPointerUpHandler , IPointerClickHandler, IPointerExitHandler {
	

	/// <summary>
	/// Passed unchanged to every callback; it is how a shared handler tells which button fired.
	/// </summary>
	public int buttonId;
	public enterFunc enter;
	public downFunc down;
	public upFunc up;
	public clickFunc click;
	public exitFunc exit;

	public delegate void exitFunc(int t);

	public delegate void enterFunc(int t);

	public delegate void downFunc(int t);

	public delegate void upFunc(int t);

	public delegate void clickFunc(int t);


	public void OnPointerEnter( PointerEventData e ){
		if (enter != null) {
			enter(buttonId);
		}
	}

	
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
	
	public void OnPointerExit( PointerEventData e ){

		if (exit != null) {
			exit(buttonId);
		}
		
	}

}
