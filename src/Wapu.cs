/*
 * Plays syoukanSp frames 0–8 at 35 per second after set places it, then moves to outPos, and a
 * large jump in time keeps the hide from repeating until the next set call.
 */
using UnityEngine;

public class Wapu : MonoBehaviour {
	public Sprite[] syoukanSp;
	public SpriteRenderer sr;
	private float time;
	private int nowSpNum = -1;
	private Vector3 outPos = new Vector3(-1000, -1000, 0);
	
	public void set(Vector3 pos){
		time = 0f;
		transform.position = pos;
	}

	void Update () {
		time += Time.deltaTime;
		int frame = (int)(time*35);
		if(frame >= 9){
			if(frame <= 19){
				transform.position = outPos;
				// Hides once; the jump keeps frame past 19 until the next set.
				time += 10000f;
			}
		}else if(nowSpNum != frame){
			sr.sprite = syoukanSp[frame];
			nowSpNum = frame;
		}
	}
}
