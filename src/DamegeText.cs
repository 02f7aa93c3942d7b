/*
 * Shows a number as a row of pooled digit sprites that pops in, rises and hides itself. SetCount
 * lays out the digits, sets their sprites and colour, and resets the timers. Update then animates
 * on a throttled tick until a cubic time limit is reached, then clears on so the owner can reuse
 * the object.
 */
using UnityEngine;

public class DamegeText : MonoBehaviour {

	GameObject[] digitObjs;
	//プレハブ
	public GameObject PNum1_19;

	public bool on = false;
	//update軽量化
	private float updTime;
	private float time;
	private int uptTimes;
	private float baseX, baseScale;
	public float baisoku = 1f;
	private int len;

	// Use this for initialization
	void Awake () {
		//配列確保
		digitObjs = new GameObject[10];
		//配列にプレハブ代入
		for(int i=0; i<10; i++){
			// The ten digit children are created once here and reused by every SetCount, so digits
			// must hold at most ten entries.
			GameObject obj = Instantiate(PNum1_19, Vector3.zero, Quaternion.identity) as GameObject;
			obj.transform.parent = transform;
			digitObjs[i] = obj;
		}
	}

	void Update () {
		updTime += Time.deltaTime;
		if(updTime > 0.05){
			time += updTime * baisoku;
			// The limit is reached once 9.5·time³ reaches 1, at time ≈ 0.47; with baisoku 0.55
			// that takes about 0.86 s of real time.
			if(1 - (9.5f * time * time * time) <= 0f){
				foreach(GameObject obj in digitObjs){
					// SetCount activates digits from index 0 upward, so the first inactive one
					// marks the end.
					if(obj.activeInHierarchy == false){
						break;
					}
					obj.SetActive(false);
				}
				on = false;
				enabled = false;
				return;
			}

			Vector3 pos = transform.position;
			// The first three ticks shrink the scale from SetCount's 1.4 to 1.25, 1.1 and then 1,
			// and jitter x within ±2 of baseX on the first two.
			if(uptTimes <= 2){
				if(uptTimes == 1){
					pos.x = baseX + Random.Range(-2f, 2f);
					Vector3 scale = transform.localScale;
					scale.x = scale.y = 1.1f;
					transform.localScale = scale;
				}else if(uptTimes == 2){
					transform.localScale = Vector3.one;
				}else{
					pos.x = baseX + Random.Range(-2f, 2f);
					Vector3 scale = transform.localScale;
					scale.x = scale.y = 1.25f;
					transform.localScale = scale;
				}
				uptTimes += 1;
			}
			pos.y += (70f*0.15f) * updTime;
			transform.position = pos;

			for(int i = 0; i < len-1; i++){
				if(digitObjs[i] != null){
					Vector3 npos = digitObjs[i].transform.position - transform.position;
					if(npos.y < 0f){
						// Digits placed below the root float up, lower indices faster, and stop
						// once level with it.
						npos.y += ((len-i) * updTime) * 5f;
					}else if(npos.y > 0f){
						npos.y = 0f;
					}
					digitObjs[i].transform.position = npos + transform.position;
				}
			}
			updTime = 0f;
		}
	}

	public void SetCount(double value, Sprite[] num, Color c, int fontNum=0, float baisoku=1f){
		//パラメーター初期化
		transform.localScale = Vector3.one;
		Vector3 pos = transform.position;
		this.baisoku = baisoku;
		updTime = 0f;

		//表示する数字配列取得
		int[] digits = L.TaniA(value);
		len = digits.Length;
		pos.x -= 5 * len;
		transform.position = pos;
		baseX = pos.x;
		// With more than two digits the row starts len·teema lower and climbs teema per digit; for
		// len 4 it starts at −9.2, so the last digit ends at the original height.
		float teema = 3.5f-len*0.3f;
		if(len > 2){
			pos.y -= len * teema;
		}
		pos.x += len * 12f;

		for(int i=0;i<len;i++){
			int n = digits[i];
			if(fontNum==0){
				if(n == 1){
					pos.x -= 7.5f;
				}else if(n < 10){
					pos.x -= 9.5f;
				}else if(n < 14){
					pos.x -= 11f;
				}else{
					pos.x -= 8.5f;
				}
			}else{
				if(n == 1){
					pos.x -= 10.5f;
				}else if(n < 10){
					pos.x -= 12.5f;
				}else if(n < 14){
					pos.x -= 13f;
				}else{
					pos.x -= 11f;
				}
			}
			if(len > 2){
				pos.y += teema;
			}
			digitObjs[i].SetActive(true);
			digitObjs[i].transform.position = pos;
			SpriteRenderer sr = digitObjs[i].GetComponent<SpriteRenderer>();
			sr.sprite = num[n];
			sr.color = c;
		}
		for(int i=len;i<digitObjs.Length;i++){
			digitObjs[i].SetActive(false);
		}
		Vector3 scale = transform.localScale;
		baseScale = scale.x;
		scale.x = scale.y = baseScale*1.4f;
		transform.localScale = scale;

		updTime = 0f;
		time = 0f;
		uptTimes = 0;
		enabled = true;
		on = true;
	}
}
