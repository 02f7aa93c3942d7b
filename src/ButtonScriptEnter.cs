/*
 * Same relay as ButtonScript, limited to pointer enter and exit: each event calls its callback
 * with buttonId, and an unassigned callback is skipped.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonScriptEnter : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {
	
	
	public int buttonId;
	public enterFunc enter;
	public exitFunc exit;
	
	public delegate void exitFunc(int t);

	public delegate void enterFunc(int t);
	
	public void OnPointerEnter( PointerEventData e ){
		if (enter != null) {
			enter(buttonId);
		}
	}
	

	
	public void OnPointerExit( PointerEventData e ){
		
		if (exit != null) {
			exit(buttonId);
		}
		
	}
	
}
