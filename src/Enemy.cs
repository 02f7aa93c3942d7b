/*
 * Drives one enemy on a floor, from a grow-in entrance through hit bounces to a shrink-out death.
 * Awake has to run before setData, because setData reads the floor manager that Awake takes from
 * the static MainGame reference, which is looked up once and shared by every enemy. Update runs
 * the entrance and death animations on a throttled timer, and FixedUpdate turns the VecD push left
 * by DamageOn into a hop and fall of the sprite child. The floor manager is told about deaths
 * through DamageOn and deleteObj, and setEnebleFlase and setEnebleTrue switch a resting enemy's
 * component and collider off and on.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	public bool startAnime;
	public bool dead;

	public Transform spTF;

	public Transform gaugeBack; 
	public Transform gauge;

	private static MainGame mainC;//参照

	private EnemyFloorManager enemyFloorMana;
	private Effect effectC;

	public bool spriteROn = true;

	public SpriteRenderer spriteRenderer;
	private Camera gameCamera;
	private float negativeMargin;
	private float positiveMargin;

	public double hp;//現在のHP
	public double hpm;//最大HP
	public double atk;//攻撃力
	private Vector3 VecD = new Vector3();//ダメージ移動量

	private bool takarabako;
	private bool getItem;

	private int currentFloorNum;//所属しているフロア番号
	private int enemyNum;//フロアでの何体目
	private	GameObject currentFloor;//所属しているフロアの
	private	Vector3 currentFloorV;

	public BoxCollider2D boxCollider2d;
	private float h;

	private bool skillOugonka;
	private float skillOugonkaTime;//更新用
	private int skillOugonkaMode;

	private bool deadAnimeStartFromDeadOn;//deadAnimeStartFromDeadが呼び出された瞬間にON

	//タイマー系
	private float kaihukuTime;//HP回復用変数
	private float statAnimeTime;//とうじょうアニメポヨン
	private float jmpTime;//敵ポヨン
	//更新時間も
	private float updateTime;//更新回数制御用

	private float statAnimeBaisoku = 1.0f;//とうじょう速度倍率

	void Awake(){

		//各ファイル参照
		if (mainC == null) {
			mainC = GameObject.Find("Main").GetComponent<MainGame>();
		}

		//とうじょうかいはいします
		enemyFloorMana = mainC.enemyFloorMana;
		effectC = mainC.effectC;
		gameCamera = mainC.gameCamera;
		startAnime = true;

	}


	//データセット
	public void setData(int currentFloorNum,int enemyNum,
		int graID,double thp,double tatk,bool baisokuOn=false,bool takarabako=false,bool getItem=false)
	{
		this.currentFloorNum = currentFloorNum;
		this.enemyNum = enemyNum;
		currentFloor = enemyFloorMana.getFloor(currentFloorNum);
		currentFloorV = currentFloor.transform.position;

		this.takarabako = takarabako;
		this.getItem = getItem;

		//偶数番フロアのときはキャラクターを反転させます。
		int muki = 1;
		// Only odd floor numbers mirror the sprite and set muki to -1; muki later moves the
		// collider offset to the other side.
		if (currentFloorNum % 2 == 1) 
		{
			Vector3 spScale = spTF.localScale;
			spScale.x *= -1;
			spTF.localScale = spScale;
			muki = -1;
		}

		//ここで見た目変更
		if (!takarabako) {
			spriteRenderer.sprite = mainC.enemyGraMane.getSprite(currentFloorNum,enemyNum);
		} else {
			spriteRenderer.sprite = mainC.enemyGraMane.getTakarabakoSprite();
		}

		//コライダーの自動調整ｽｷーﾙ
		float w = spriteRenderer.bounds.size.x;
		h = spriteRenderer.bounds.size.y;

		Vector2 colSize;
		colSize = boxCollider2d.size;
		// The width is clamped to 42..62 and the height to 75..113: w=80 gives 52, and h=50 gives
		// 55, which is raised to 75.
		colSize.x = w*0.65f;
		if (colSize.x > 62) {
			colSize.x = 62;
		}
		else if (colSize.x < 42) {
			colSize.x = 42;
		}
		colSize.y = h*1.1f;
		if (colSize.y < 75) {
			colSize.y = 75;
		}
		else if (colSize.y > 113) {
			colSize.y = 113;
		}
		boxCollider2d.size = colSize;

		//ゲージの調整
		Vector3 vec;
		vec = gaugeBack.localScale;
		// Wide sprites get diminishing growth: w=100 gives 10, then 8, and stops there; w=200
		// gives 20, then 13, then 10.5, which is capped at 10.
		vec.x = w*0.125f*(0.8f);
		if (vec.x > 6) {
			vec.x = vec.x * 0.5f + 3;
			if (vec.x > 8) {
				vec.x = vec.x * 0.5f + 4f;
				if (vec.x > 10) {
					vec.x = 10;
				}
			}
		}
		gaugeBack.localScale = vec;

		vec = gaugeBack.localPosition;
		// This is -4 times the scale, so a scale-8 bar starts 32 units left, and the bar height
		// uses h capped at 100 plus 10..20 of random spread.
		vec.x = 5f*gaugeBack.localScale.x*(-0.8f);
		float th = h;
		if (th > 100) {
			th = 100;
		}
		vec.y = (th+65)*0.5f+Random.Range(10.0f,20.0f);
		gaugeBack.localPosition = vec;

		//ボックスコライダーPOSでぶつかり位置
		Vector3 colOffset = boxCollider2d.offset;
		// Lifts the collider so its bottom sits 15 below the pivot, and the x offset is -9
		// unflipped or +9 when mirrored.
		colOffset.y = (colSize.y/2.0f)-15f;
		colOffset.x = -muki*9;
		boxCollider2d.offset = colOffset;

		//HP設定
		hp = hpm = thp;
		//攻撃力
		atk = tatk;

		if (baisokuOn) {
			// 8.5 times the normal speed makes the entrance take about 0.07 s instead of about 0.6
			// s.
			statAnimeBaisoku = 8.5f;
		}
	}

	//こうげきけいちょう
	public void skillOugonkaOn(){
		skillOugonka = true;
		skillOugonkaTime = skillOugonkaMode=0;
		Color colorTemp = spriteRenderer.color;
		// Lowering blue to 0.65 gives the yellow tint that kaihukuTimeFunc then blinks while the
		// skill is on.
		colorTemp.b = 0.65f;
		spriteRenderer.color = colorTemp;
	}
	public void skillOugonkaOff(){
		skillOugonka = false;
		Color colorTemp = spriteRenderer.color;
		colorTemp.b = 1.0f;
		spriteRenderer.color = colorTemp;
	}

	// Use this for initialization
	void Start () {
		Vector3 vec = transform.localScale;
		// Height 0 is where the entrance animation in Update starts growing from.
		vec.y = 0;
		transform.localScale = vec;

		float margin = 0.1f;
		// The viewport bounds widen to -0.1..1.1 so enemies just past the edge still count as on
		// screen.
		negativeMargin = 0 - margin;
		positiveMargin = 1 + margin;
	}

	//ダメージ食らいます
	public bool DamageOn(double damage,int muki,bool myDead)
	{
		//背景オブジェクトについているか
		if (spriteROn) {
			//おちるテキスト追加
			Vector3 vec = transform.position;
			float th = h;
			if (th > 100) {
				th = 100;
			}
			// The damage text is placed above the head with the height capped at 100 and randomly
			// jittered, and it is shown only while the sprite is on screen.
			vec.y += (th+60)*0.5f-Random.Range (5.0f, 10.0f);
			vec.x += Random.Range(-10.0f,10.0f);
			effectC.OnDamegeText (damage, vec,0);
		}

		//HP処理
		hp -= damage;

		Vector3 hpgauge = gauge.localScale;
		// The gauge is the remaining fraction of max HP, floored at 0 because a hit can overshoot.
		hpgauge.x = (float)(hp/hpm);
		if (hpgauge.x < 0) {
			hpgauge.x = 0;
		}
		gauge.localScale = hpgauge;

		// Stacked hits are damped: from 0 a hit gives 140, and a second hit gives 280, which
		// becomes 28+126 = 154.
		VecD.y += 140;
		if (VecD.y > 140) {
			VecD.y = VecD.y * 0.1f + 126;
		}
		// Returns true when this hit leaves HP at 0 or below, after disabling the collider, paying
		// coins, telling the manager (unless myDead) and starting the death animation.
		if (hp <= 0) {

			boxCollider2d.enabled = false;//きえた

			jmpTime = 0f;
			VecD.y = 200;//激しく動く
			if (spriteROn) {
				effectC.OnGetCoin (transform.position, enemyFloorMana.getCoin (currentFloorNum,enemyNum,takarabako,true));
				//アイテムとった
				if (getItem) {
					effectC.OnGetItem (transform.position);
				}
			}
			if (!myDead) {
				enemyFloorMana.deadEnemyAndNotDeadMy(currentFloorNum,enemyNum);
			}
			dead = true;
			// Clearing the flag lets deleteObj report the removal to the floor manager once the
			// death animation ends.
			deadAnimeStartFromDeadOn = false;

			return true;
		}
		return false;
	}

	//自分は死亡したが、戦闘してた敵は生き残っているときのみ
	public void deadAnimeStartFromDead(){
		boxCollider2d.enabled = false;//きえた
		jmpTime = 0f;
		VecD.y = 200;//激しく動く
		dead = true;
		// Setting the flag makes deleteObj skip deleteEnemy for this path.
		deadAnimeStartFromDeadOn = true;
	}

	//死んだやつからよびだされます
	private void deleteObj()
	{
		if (!deadAnimeStartFromDeadOn) {
			enemyFloorMana.deleteEnemy(currentFloorNum, enemyNum,spriteROn,takarabako);
		}
		Destroy(this.gameObject);
	}

	//画面から外れているか
	private bool isOutOfScreen()
	{
		// Only the vertical viewport position is tested, so horizontal position never hides an
		// enemy.
		Vector3 pos = gameCamera.WorldToViewportPoint(transform.position);

		if (pos.y <= negativeMargin || positiveMargin <= pos.y) {
			//外れています
			return true;
		}
		return false;
	}

	private bool enableOk()
	{
		//移動してなかったらOnにする
		if (!startAnime && !dead && VecD.y + jmpTime == 0f)
		{
			return true;
		}
		return false;
	}
	//まずは画面外
	public void setEnebleFlase()
	{
		if (enableOk ()) {
			base.enabled = false;
			boxCollider2d.enabled = false;
		}

		//サイズ外か判定
		bool isOut = isOutOfScreen();
		// The renderer and spriteROn are written only when visibility actually changes.
		if((	spriteRenderer.enabled && isOut) || 
			(!spriteRenderer.enabled && !isOut) )	
		{
			spriteROn = spriteRenderer.enabled = !isOut;
		}
	}

	//あとは画面内判定
	public void setEnebleTrue()
	{
		if (enableOk ()) {
			base.enabled = true;
			// The guard repeats the enableOk checks, so the collider is re-enabled only for a live
			// enemy at rest.
			if (!startAnime && !dead) {
				boxCollider2d.enabled = true;
			}
		}
	}

	//HP回復
	public void kaihukuTimeFunc(float deltaTime){

		if (startAnime || dead) {
			return;
		}
		kaihukuTime += deltaTime;
		//自動回復
		if (hp != hpm) {
			if (kaihukuTime > 3) {
				// Healing scales with the accumulated time but happens only after 3 s: 3.3 s gives
				// 11% of max HP, clamped to max.
				hp += hpm * 0.1 * (kaihukuTime /3f);//最大10%回復.中断した瞬間0にします。
				if (hp > hpm) {
					hp = hpm;
				}

				Vector3 vec = gauge.localScale;
				vec.x = (float)(hp / hpm);
				gauge.localScale = vec;

				kaihukuTime = 0;
			}
		} else {
			kaihukuTime = 0;
		}

		//こうげきけいちょう
		if (spriteROn) {
			if (skillOugonka) {
				skillOugonkaTime += deltaTime;
				// Every 0.2 s blue toggles between 0.9 and 0.65, and only while the sprite is
				// visible.
				if (skillOugonkaTime > 0.2f) {
					skillOugonkaTime = 0;
					if (skillOugonkaMode == 0) {
						Color colorTemp = spriteRenderer.color;
						colorTemp.b = 0.9f;
						spriteRenderer.color = colorTemp;
						skillOugonkaMode = 1;
					} else {
						Color colorTemp = spriteRenderer.color;
						colorTemp.b = 0.65f;
						spriteRenderer.color = colorTemp;
						skillOugonkaMode = 0;
					}
				}
			}
		}

	}

	//入場アニメ・死亡アニメ
	void Update () {

		updateTime += Time.deltaTime;

		float timeboderb = 0.120f;
		//パフォーマンスで調整します
		if (spriteROn) {
			// A visible enemy updates every 0.03 s and an off-screen one every 0.12 s, and
			// updateTime is used as the step for the whole batch.
			timeboderb = 0.030f;
		}

		if (updateTime > timeboderb) {
			//登場アニメ
			if (startAnime) {

				statAnimeTime += updateTime*statAnimeBaisoku;

				//y座標
				Vector3 spPos = transform.position;
				spPos.y += 15 * updateTime*statAnimeBaisoku;//上昇
				if (spPos.y > currentFloorV.y) {//足下より下にならないようにする
					spPos.y = currentFloorV.y;
				}

				Vector3 vec = transform.localScale;
				// At speed 1 the height reaches 1 after about 0.63 s, and the 0.67 s time check
				// ends the entrance even if growth falls short.
				vec.y += 1.6f*updateTime*statAnimeBaisoku;//15/fps*s
				if (vec.y >= 1) {
					boxCollider2d.enabled = true;
					startAnime = false;
					spPos.y = currentFloorV.y;
					vec.y = 1;
				}else if (statAnimeTime > 0.67f) {//とても小さいサイズだとキャラヨコ移動する
					boxCollider2d.enabled = true;
					startAnime = false;
					spPos.y = currentFloorV.y;
					vec.y = 1;
				}
				transform.localScale = vec;
				transform.position = spPos;

			} else if (dead) {//死亡アニメ

				Vector3 vec = transform.localScale;
				// Shrinking at 2.5 per second takes a full-size enemy below 0.01 in about 0.4 s,
				// and then it is destroyed.
				vec.y -= 2.5f * updateTime;
				// The width follows the height but keeps its sign, so a mirrored enemy stays
				// mirrored as it shrinks.
				vec.x = vec.y * (vec.x < 0 ? -1:1);

				SpriteRenderer src = spriteRenderer;
				Color sprColer = src.color;
				float toumeidoVec;
				// Color follows the height, so every enemy, mirrored or not, darkens as it shrinks.
				sprColer.r = toumeidoVec = vec.y;
				sprColer.g = toumeidoVec;
				sprColer.b = toumeidoVec;
				src.color = sprColer;

				transform.localScale = vec;
				if (vec.y < 0.01) {
					deleteObj();
				}
			}

			//サイズ外か判定
			bool isOut = isOutOfScreen();
			if((	spriteRenderer.enabled && isOut) || 
				(!spriteRenderer.enabled && !isOut) )	
			{
				spriteROn = spriteRenderer.enabled = !isOut;
			}
			updateTime = 0;

		}
	}

	void FixedUpdate()
	{
		if (startAnime) {//登場アニメ中なら何もしない
			return;
		}

		//移動量
		Vector3 localPos = spTF.localPosition;
		if (0 < localPos.y) {//足を離した瞬間
			// While airborne, jmpTime grows by 0.1 each step, so the first fall step is about 1.13
			// units and each later step is larger.
			jmpTime += 0.1f;
			localPos.y -= 1.15f * jmpTime*9.81f;
			if (0 > localPos.y) {//足をついた瞬間
				localPos.y = 0;
				// Landing clears both VecD and jmpTime, which lets enableOk report rest.
				VecD.y = jmpTime = 0;
			}
			spTF.localPosition = localPos;
		}
		if (dead || VecD.y == 0) {//もう死亡確定か、ダメージ食らっていないなら何もしない
			return;
		}

		// The push raises the sprite by 4.3% of VecD each step, for example 6.02 units for 140.
		localPos.y += VecD.y*0.043f;
		spTF.localPosition = localPos;

		//戻りもきる
		if (VecD.y > 0) {
			// Decay multiplies by 0.965 and subtracts 0.01 toward zero, then snaps to exactly 0 so
			// that the early return and enableOk can fire.
			VecD.y *= 0.965f;//CPU負荷対策なので小さく0になるとよんでもらえない
			VecD.y -= 0.01f;
			if (VecD.y <= 0) {
				VecD.y = 0;
			}
		}else if (VecD.y < 0) {
			VecD.y *= 0.965f;//CPU負荷対策なので大きく0になるとよんでもらえない
			VecD.y += 0.01f;
			if (VecD.y >= 0) {
				VecD.y = 0;
			}
		}
	}

}
