/*
 * Central entry point for gameplay effects: it owns pools of coin pickups and number displays
 * under one parent object, and repositions preplaced animation objects. firstInit2 must run before
 * any On method, because it builds the pools, the parent and the two 40-sprite digit sets.
 * OnGetCoin spawns coins and then a number through OnDamegeText. Pool slots are created lazily on
 * first use and reused once their on flag is false.
 */
using UnityEngine;

public class Effect : MonoBehaviour {

	//プレハブ
	public GameObject PNum1;
	public GameObject PGetMoney;
	//取得コイン
	GameObject[] getMoneyObjA;
	GetCoin[] getMoneyObjC;
	public GameObject PGetItem;
	//ダメンジ
	GameObject[] damageTextObjA;
	DamegeText[] damageTextObjC;
	//preDamageText
	Color damageTextColorSyu1 = new Color(1f,0.30f,0.35f);
	Vector3 textVtS0 = new Vector3();
	Vector3 textVtS1 = new Vector3();
	//炸薬
	public Syoukan syoukanC, syoukan2C, syoukanMiniC;
	/// <summary>
	/// Floor index (y / 128) each instance was last placed on; both start at 0.
	/// </summary>
	int syoukan1Floor, syoukan2Floor;
	//和布蕪
	public Wapu wapuC, wapu2C;
	int wapu1Floor, wapu2Floor;

	public GameCamera gameCamera;
	GameObject effectObjLayer;
	//数字差込み画像
	Sprite[] num1, num2;

	public void firstInit2(){
		//Effect種類別ごとのレイヤ
		effectObjLayer = new GameObject();
		effectObjLayer.name = "effectObj";
		
		//取得コイン表示
		getMoneyObjA = new GameObject[30];
		getMoneyObjC = new GetCoin[30];
		//ダメージ表示
		damageTextObjA = new GameObject[12];
		damageTextObjC = new DamegeText[12];
		
		// Indices 0–9 are digit sprites, 10–13 come from one of two four-sprite sets chosen by
		// L.getContry(), and 14–39 hold twenty-six more; SetCount indexes this array directly with
		// each digit value.
		num1 = new Sprite[40];
		for(int i=0; i<10; i++){
			num1[i] = GetSprite("SpritesPacker/", "Num1_" + i);
		}
		if(L.getContry() == 0){
			for(int i=0; i<4; i++){
				num1[i+10] = GetSprite("SpritesPacker/", "Num1_j" + (i+1));
			}
		}else{
			num1[10] = GetSprite("SpritesPacker/", "Num1_K");
			num1[11] = GetSprite("SpritesPacker/", "Num1_M");
			num1[12] = GetSprite("SpritesPacker/", "Num1_B");
			num1[13] = GetSprite("SpritesPacker/", "Num1_T");
		}
		for(int i=0; i<26; i++){
			num1[i+14] = GetSprite("SpritesPacker/", "Num1_e" + (i+1));
		}
		
		num2 = new Sprite[40];
		for(int i=0; i<10; i++){
			num2[i] = GetSprite("SpritesPacker/", "Num2_" + i);
		}
		if(L.getContry() == 0){
			for(int i=0; i<4; i++){
				num2[i+10] = GetSprite("SpritesPacker/", "Num2_j" + (i+1));
			}
		}else{
			num2[10] = GetSprite("SpritesPacker/", "Num2_K");
			num2[11] = GetSprite("SpritesPacker/", "Num2_M");
			num2[12] = GetSprite("SpritesPacker/", "Num2_B");
			num2[13] = GetSprite("SpritesPacker/", "Num2_T");
		}
		for(int i=0; i<26; i++){
			num2[i+14] = GetSprite("SpritesPacker/", "Num2_e" + (i+1));
		}
	}
	
	// Use this for initialization
	void Start () {
	}

	public void OnWapu(Vector3 pos){
		//和布蕪
		int floor = (int)(pos.y/128f);
		pos.y -= 4f;
		if(wapu1Floor == floor){
			wapuC.set(pos);
		}else if(wapu2Floor != floor){
			wapu2Floor = floor;
			wapu2C.set(pos);
		}else{
			wapu1Floor = floor;
			wapu2C.set(pos);
		}
	}
	
	public void OnSyoukan(Vector3 pos){
		//炸薬
		int floor = (int)(pos.y/128f);
		pos.y += 16;
		if(syoukan1Floor == floor){
			syoukanC.set(pos);
		}else if(syoukan2Floor != floor){
			syoukan2Floor = floor;
			syoukan2C.set(pos);
		}else{
			syoukan1Floor = floor;
			syoukan2C.set(pos);
		}
	}

	public void OnMiniSyoukan(Vector3 pos){
		// There is a single instance, so each call restarts it at the new place.
		pos.y += 16;
		syoukanMiniC.set(pos);
	}

	public void OnGetCoin(Vector3 pos, double coin){
		//金取得時に消える演出
		int n = 0;
		int getCoinBisuu;
		// Coins to show: 1 below 3, 2 below 10, otherwise 2 or 3, because Random.Range with int
		// bounds excludes the upper bound.
		if(coin >= 10){
			getCoinBisuu = Random.Range(2, 4);
		}else if(coin >= 3){
			getCoinBisuu = 2;
		}else{
			getCoinBisuu = 1;
		}
		//消えるコイン数
		for(int i=0; i<20; i++){
			if(getMoneyObjC[i] == null){
				//格納
				getMoneyObjA[i] = Instantiate(PGetMoney, pos, Quaternion.identity) as GameObject;
				getMoneyObjA[i].transform.parent = effectObjLayer.transform;
				getMoneyObjC[i] = getMoneyObjA[i].GetComponent<GetCoin>();
				n++;
				if(n >= getCoinBisuu) break;
			}else if(getMoneyObjC[i].on == false){
				//初期化
				getMoneyObjC[i].onFunc(pos);
				n++;
				if(n >= getCoinBisuu) break;
			}
		}
		pos.y += 15f;
		OnDamegeText(coin, pos, 2);
	}

	public void OnKyuukyokuGetCoin(){
		//金取得時に消える演出
		int n = 0;
		int getCoinBisuu = 20;
		Vector3 pos = gameCamera.transform.position;
		Vector3 gamenPos = pos;
		//左WIDTH使う
		float hw = gameCamera.lt.x;
		gamenPos.y += (-gameCamera.lt.y)*0.35f;
		//消えるコイン数
		for(int i=0; i<30; i++){
			if(getMoneyObjC[i] == null){
				//格納
				pos.x = Random.Range(hw, -hw*2.5f);
				// Newly created coins also drop a random whole 1 to 100 units below that line.
				pos.y = gamenPos.y + Random.Range(-100, 0);
				getMoneyObjA[i] = Instantiate(PGetMoney, pos, Quaternion.identity) as GameObject;
				getMoneyObjA[i].transform.parent = effectObjLayer.transform;
				getMoneyObjC[i] = getMoneyObjA[i].GetComponent<GetCoin>();
				getMoneyObjC[i].onFuncTimeTobasi(pos);
				n++;
				if(n >= getCoinBisuu) break;
			}else if(getMoneyObjC[i].on == false){
				//初期化
				pos.x = Random.Range(hw, -hw*2.5f);
				pos.y = gamenPos.y;
				getMoneyObjC[i].onFuncTimeTobasi(pos);
				n++;
				if(n >= getCoinBisuu) break;
			}
		}
	}

	public void OnGetItem(Vector3 pos){
		//アイテム取得時の演出
		GameObject GetItemObj = Instantiate(PGetItem, pos, Quaternion.identity) as GameObject;
		GetItemObj.transform.parent = effectObjLayer.transform;
		GetItemObj.GetComponent<GetCoin>().onFuncItem(pos);
	}

	public void OnDamegeText(double damege, Vector3 v, int syu){
		// Kinds 0 and 1 each keep a running midpoint: half the old average plus half the new
		// position.
		if(syu == 0){
			textVtS0 = textVtS0*0.5f+v*0.5f;
		}else if(syu == 1){
			textVtS1 = textVtS1*0.5f+v*0.5f;
		}
		// Slots 0–2 are filled first, without any spacing check.
		for(int i=0; i<3; i++){
			if(damageTextObjC[i] == null){
				//格納
				damageTextObjA[i] = Instantiate(PNum1, v, Quaternion.identity) as GameObject;
				damageTextObjA[i].transform.parent = effectObjLayer.transform;
				damageTextObjC[i] = damageTextObjA[i].GetComponent<DamegeText>();
				if(syu == 0){
					damageTextObjC[i].SetCount(damege, num1, Color.white);
				}else if(syu == 1){
					damageTextObjC[i].SetCount(damege, num1, damageTextColorSyu1);
				}else{
					// Kind 2, which OnGetCoin uses, takes num2, the wider fontNum 1 spacing and
					// baisoku 0.55, so it lasts longer.
					damageTextObjC[i].SetCount(damege, num2, Color.white, 1, 0.55f);
				}
				return;
			}else if(damageTextObjC[i].on == false){
				//初期化
				damageTextObjA[i].transform.position = v;
				if(syu == 0){
					damageTextObjC[i].SetCount(damege, num1, Color.white);
				}else if(syu == 1){
					damageTextObjC[i].SetCount(damege, num1, damageTextColorSyu1);
				}else{
					damageTextObjC[i].SetCount(damege, num2, Color.white, 1, 0.55f);
				}
				return;
			}
		}
		//60画素以内にもう有ったらリターン
		if(syu == 0){
			// The average already includes v, so this skips when the old average lay within 120
			// units: |old·0.5 + v·0.5 − v| = 0.5·|old − v|.
			if(Vector3.Distance(textVtS0, v) < 60) return;
		}else if(syu == 1){
			if(Vector3.Distance(textVtS1, v) < 60) return;
		}
		for(int i=3; i<12; i++){
			if(damageTextObjC[i] == null){
				//格納
				damageTextObjA[i] = Instantiate(PNum1, v, Quaternion.identity) as GameObject;
				damageTextObjA[i].transform.parent = effectObjLayer.transform;
				damageTextObjC[i] = damageTextObjA[i].GetComponent<DamegeText>();
				if(syu == 0){
					damageTextObjC[i].SetCount(damege, num1, Color.white);
				}else if(syu == 1){
					damageTextObjC[i].SetCount(damege, num1, damageTextColorSyu1);
				}else{
					damageTextObjC[i].SetCount(damege, num2, Color.white, 1, 0.55f);
				}
				return;
			}else if(damageTextObjC[i].on == false){
				//初期化
				damageTextObjA[i].transform.position = v;
				if(syu == 0){
					damageTextObjC[i].SetCount(damege, num1, Color.white);
				}else if(syu == 1){
					damageTextObjC[i].SetCount(damege, num1, damageTextColorSyu1);
				}else{
					damageTextObjC[i].SetCount(damege, num2, Color.white, 1, 0.55f);
				}
				return;
			}
		}
		// When every slot is busy, the first existing slot found from a random start is restarted
		// in place with the new number.
		int start = Random.Range(0, 12);
		for(int i=0; i<12; i++){
			int slot = (i+start)%12;
			if(damageTextObjC[slot] != null){
				damageTextObjA[slot].transform.position = v;
				if(syu == 0){
					damageTextObjC[slot].SetCount(damege, num1, Color.white);
				}else if(syu == 1){
					damageTextObjC[slot].SetCount(damege, num1, damageTextColorSyu1);
				}else{
					damageTextObjC[slot].SetCount(damege, num2, Color.white, 1, 0.55f);
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Loads a prefab from Resources at fileName + spriteName and returns its SpriteRenderer
	/// sprite.
	/// </summary>
	Sprite GetSprite(string fileName, string spriteName){
		GameObject spriteObj = Resources.Load(fileName + spriteName) as GameObject;
		return spriteObj.GetComponent<SpriteRenderer>().sprite;
	}
}
