/*
 * Holds four sprite renderer references set in the Inspector, with no behaviour of its own.
 */
using UnityEngine;

public class FloorNum : MonoBehaviour {
	public SpriteRenderer a1;
	public SpriteRenderer a2;
	public SpriteRenderer a3;
	public SpriteRenderer a4;
}
