/*
 * Animates one coin relative to the camera's lower edge: an arc for 0.7 s, then a pull toward lt,
 * after which it hides and clears on for reuse. The camera, its half-height and lt are static and
 * captured by the first instance.
 */
using UnityEngine;

public class GetCoin : MonoBehaviour {

	public bool on = false;
	private Vector3 tempPos;
	private Vector3 flyFrom;
	private static Vector3 lt, ltd;
	private float dybai, dx;
	private float time;
	private static float cameraH;

	static GameObject gameCamerObj = null;
	void Awake(){
		if(gameCamerObj == null){
			gameCamerObj = GameObject.Find("GameCamera");
			cameraH = gameCamerObj.GetComponent<Camera>().orthographicSize;
		}
		// lt is read only while it is still zero, so one capture serves all coins.
		if(lt == Vector3.zero){
			GameCamera gc = gameCamerObj.GetComponent<GameCamera>();
			lt = gc.lt;
			ltd = gc.lt;
		}
		tempPos = transform.position;
		time = 0;
		dx = Random.Range(-50f,50f);
		dybai = Random.Range(0.6f,1.0f);
		on = true;
		return;
	}
	public void onFunc(Vector3 pos){
		transform.position = tempPos = pos;
		time = 0;
		flyFrom = Vector3.zero;
		dx = Random.Range(-50f,50f);
		dybai = Random.Range(0.6f,1.0f);
		gameObject.SetActive(true);
		on = true;
	}
	public void onFuncTimeTobasi(Vector3 pos){
		transform.position = tempPos = pos;
		time = Random.Range(0.3f,0.7f);
		flyFrom = Vector3.zero;
		dx = Random.Range(-50f,50f);
		dybai = Random.Range(0.6f,1.0f);
		gameObject.SetActive(true);
		on = true;
	}
	public void onFuncItem(Vector3 pos){
		pos.y -= 10;
		transform.position = tempPos = pos;
		time = 0;
		flyFrom = Vector3.zero;
		dx = 10;
		dybai = 1.2f;
		gameObject.SetActive(true);
		on = true;
	}
	
	// Update is called once per frame
	void Update () {
		time += Time.deltaTime;
		Vector3 campos = gameCamerObj.transform.position;
		campos.y -= cameraH;

		float w = time-0.7f;
		if(w < 0){
			w = 0f;
		}else if(flyFrom == Vector3.zero){
			flyFrom = transform.position - campos;
		}
		if(w == 0){
			Vector3 pos = tempPos-campos;
			pos.x += dx*time;
			// The coin rises, then falls: with dybai 1 at time 0.5 the offset is 43.75 − 100, so
			// the coin sits 56.25 above its start.
			pos.y -= ((time*time*time)*350*dybai - time*200*dybai);
			pos.z = 10;
			transform.position = pos+campos;
		}else{
			// p reaches 1 near w 0.64; r = 2w(1−2w) adds a dip only while w < 0.5.
			float p = 0.6f*w + 1.5f*w*w;
			float q = 1-p;
			Vector3 pos;
			pos = (flyFrom)*q + ltd*p;
			
			float r = w*2;
			float s = 1-r;
			r *= s;
			if(r < 0) r = 0;
			pos.y -= 200f*r*dybai;
			pos.z = 10;
			if(pos.x < lt.x || pos.y > lt.y){
				on = false;
				gameObject.SetActive(false);
				return;
			}
			transform.position = pos+campos;
		}
	}
}
