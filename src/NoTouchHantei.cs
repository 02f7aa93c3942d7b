/*
 * A Button whose raycast filter rejects every point, so pointer events never hit it.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoTouchHantei : Button,ICanvasRaycastFilter {
	public bool IsRaycastLocationValid(Vector2 sp,Camera eventCamera) {
		return false;
	}
}
