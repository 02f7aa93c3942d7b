/*
 * Tests whether a screen position falls inside one registered RectTransform. The most recently
 * enabled instance supplies the static rect.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIMouseOverHantei :MonoBehaviour{
	
	public RectTransform rt;
	
	public static RectTransform strt;
	public static UIMouseOverHantei instant;
	
	void Start () {
	}
	
	void Update () {
	}

	void OnEnable(){
		instant=this;
		strt=rt;
	}

	void OnDisable(){
		instant=null;
	}
	
    /// <summary>
    /// Returns false when no instance is enabled. strt.position is treated as the lower-left corner
    /// and sizeDelta scaled by lossyScale as the extent, so the result matches the drawn rect only
    /// when its pivot is at the bottom left.
    /// </summary>
    public static bool IsMouseOver(Vector3 mPos) { 
        if (instant == null) { 
            return false;
        }
		mPos-=strt.position;
		Vector3 size=strt.sizeDelta;
		size.x*=strt.lossyScale.x;
		size.y*=strt.lossyScale.y;
		size.z*=strt.lossyScale.z;
		
		if(mPos.x>=0&&mPos.y>=0&&mPos.x<=size.x&&mPos.y<=size.y){
			return true;	
		}
		return false;
    }
}
