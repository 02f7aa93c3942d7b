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
		int n = (int)(time*35);
		if(n >= 10){
			if(n <= 20){
				transform.position = outPos;
				// Hides once; the large jump keeps n above 20 so this does not repeat until set is
				// called again.
				time += 10000f;
			}
		}else if(nowSpNum != n){
			sr.sprite = syoukanSp[n];
			nowSpNum = n;
		}
	}
}
