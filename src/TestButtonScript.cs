/*
 * Logs each pointer event from the EventSystem and forwards it to the matching delegate with this
 * object's buttonId, so one handler can serve many buttons. Every delegate is optional, and an
 * unset one is simply skipped after the event is logged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TestButtonScript: MonoBehaviour,
IPointerDownHandler,IPointerUpHandler,IPointerClickHandler
,IPointerEnterHandler,IPointerExitHandler{
	/// <summary>
	/// Passed unchanged to every callback so the handler can tell which button fired.
	/// </summary>
	public int buttonId;
	
	public delegate void exitFunc(int t);
	public exitFunc exit;
	public delegate void enterFunc(int t);
	public enterFunc enter;
	public delegate void downFunc(int t);	
	public downFunc down;
	public delegate void upFunc(int t);
	public upFunc up;
	public delegate void clickFunc(int t);
	public clickFunc click;
	
	public void OnPointerEnter(PointerEventData e) {
		Debug.Log("PointerEnter:"+e);
		if(enter!=null)
			enter(buttonId);
	}
	
	public void OnPointerDown(PointerEventData e) {
		Debug.Log("PointerDown:"+e);
		if(down!=null)
			down(buttonId);
	}
	
	public void OnPointerUp(PointerEventData e) {
		Debug.Log("PointerUp:"+e);
		if(up!=null)
			up(buttonId);
	}
	
	public void OnPointerClick(PointerEventData e) {
		Debug.Log("PointerClick:"+e);
		if(click!=null)
			click(buttonId);
	}
	
	public void OnPointerExit(PointerEventData e) {
		Debug.Log("PointerExit:"+e);
		if(exit!=null)
			exit(buttonId);
	}
}
