/*
 * Base for list content managers: setContentList and itemUpdate are empty virtual hooks for
 * subclasses, which share the protected contentList.
 */
using UnityEngine;

public class ExtendsListContentMane : MonoBehaviour {
	public MainGame mainC;
	public UIScroll uiScrollC;
	protected GameObject[] contentList;
	
	void Awake () {		
	}
	
	void Start () {
	}
	

	public virtual void setContentList(GameObject[] contentList){
		
	}

	public virtual void itemUpdate(GameObject content, int listID, int contentID ){
		
	}
	

	void Update () {
	}
}
