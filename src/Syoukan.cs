using UnityEngine;

public class Syoukan : MonoBehaviour {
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
		// The animation runs at 35 frames per second; 10 frames take about 0.29 s.
		int frame = (int)(time*35);
		if(frame >= 10){
			if(frame <= 20){
				transform.position = outPos;
				// Hides once; the large jump keeps frame above 20 so this does not repeat until set is
				// called again.
				time += 10000f;
			}
		}else if(nowSpNum != frame){
			sr.sprite = syoukanSp[frame];
			nowSpNum = frame;
		}
	}
}
