/*
 * Spawns, pools and tracks the player's units on a stack of 128-unit-tall floors, and saves and
 * restores them. Update advances per-kind spawn timers in batches and calls the private makeMy for
 * timed soldiers. Heroes come from the public makeMy, which enforces a hero cap and the active
 * floor range. Every spawn path reuses the same pool of My components, parented under a live layer
 * until deadMy or gameReset moves them to the dead layer. setParame must run before the timers or
 * any spawn, because Update and makeMy index tLvMyParame and use tLvMyHeroParame.
 */
using UnityEngine;

public class MyManager : MonoBehaviour {
	const float skillTibiYuusyaTimeMax = 100;
	int mySyuTimesMax;
	public float item6KaitanSpeed = 1;
	public double item7BaersakaNouryoku = 1;

	public MainGame mainC;
	public MainGameUI MainUIC;
	public Effect effectC;
	public SE seC;
	public ListSoldierContentMane listSoldierContentManeC;

	public EnemyFloorManager enemyFloorManager;
	public ParameMane parameMane;
	public KakeraParameMane kakeraParaMana;
	public Camera gameCamera;

	[HideInInspector]
	public int bestFloor;
	public int bestFloorSum;
	int heroTimes;
	public int heroMakeSum;
	int heroOkTimes;
	float berserkerKakuritu;
	[HideInInspector]
	public int[] myFloorTiems;
	//それぞれのmyの出る時間
	float[] timeMy;
	float[] myTimeMax;

	public void updateItem()
	{
		// Each bonus is one percent per point: a value of 25 gives a multiplier of 1.25.
		item6KaitanSpeed = 1 + 0.01f * kakeraParaMana.getPara( 6 );
		item7BaersakaNouryoku = 1 + 0.01f * kakeraParaMana.getPara( 7 );
	}
	
	public GameObject PMy;
	GameObject myObjLayer;
	GameObject myObjLayerDead;

	My[] poolMyC;

	dataMyPrame tLvMyHeroParame;
	dataMyPrame[] tLvMyParame;
	

	//ドーピングのスキル
	bool skillDoping;
	float skillDopingAddTimeBairitu;
	float skillDopingSpeedBairitu;
	//即死のスキル
	bool skillWapu;
	float skillWapuKakuritu;
	//一定時間召喚
	bool skillHeroMutekiOn;
	float skillHeroMutekiItibyouSyoukansuTime;
	int skillHeroMutekiZoukaDouzisyoukansu;
	float skillHeroMutekiItibyouSyoukansu;
	//低身長勇者三体召喚
	float skillTibiYuusyaItibyouSyoukansuTime;
	float skillTibiYuusyaItibyouSyoukansu;
	float skillTibiYuusyaTime;
	bool skillTibiYuusyaiOn;

	float addTime;
	void Awake()
	{
		// One timer slot and one max time per soldier kind, sized from the parameter table.
		mySyuTimesMax = parameMane.dataMy.param.Count;
		timeMy = new float[ mySyuTimesMax ];
		myTimeMax = new float[ mySyuTimesMax ];

		bestFloor = ES2Load.LoadInt(1,"bestFloor");
		bestFloorSum = ES2Load.LoadInt(1,"bestFloorSum");
		// bestFloorSum is kept at least as high as bestFloor, so it holds the best floor seen
		// across runs.
		if( bestFloor > bestFloorSum )
		{
			bestFloorSum = bestFloor;
		}
		heroMakeSum = ES2Load.LoadInt(0,"heroMakeSum");

	}
	// Use this for initialization
	void Start () {
		myObjLayer = new GameObject();
		myObjLayer.name = "myObj";
		myObjLayerDead = new GameObject();
		myObjLayerDead.name = "myDeadObj";
		heroTimes = 0;

		// Per-floor unit counts, filled by ManaCollider2; its length must cover every floor index
		// a unit can stand on.
		myFloorTiems = new int[ mainC.enemyFloorMana.floorMaxTimes ];

		// Slots fill lazily as units spawn; each makeMy variant scans only the first 2000.
		poolMyC = new My[ 2001 ];
	}

	public void gameStart()
	{
		int[] loadMyIDArray = ES2Load.LoadIntArray( 0, "myID" );
		if( loadMyIDArray != null )
		{
			double[] loadMyHPArray = ES2Load.LoadDoubleArray( 0, "myHP" );
			double[] loadMyATKArray = ES2Load.LoadDoubleArray( 0, "myATK" );
			float[] loadMyXArray = ES2Load.LoadFloatArray( 0, "myX" );
			float[] loadMyYArray = ES2Load.LoadFloatArray( 0, "myY" );
			// The five saved arrays are parallel, written together by save13, so index i describes
			// one unit.
			int loadMyLen = loadMyIDArray.Length;
			for( int i = 0; i < loadMyLen; i++ )
			{
				float myY = loadMyYArray[ i ];
				// Saved ids of -1 or below go through the hero overload, which counts toward
				// heroTimes; other ids respawn as timed soldiers with their saved hp and atk.
				if( loadMyIDArray[ i ] <= -1 )
				{
					makeMy( loadMyIDArray[ i ],
				              new Vector3( loadMyXArray[ i ],
				                       myY ),
				              loadMyHPArray[ i ],
				              loadMyATKArray[ i ] );
				}
				else
				{
					makeMy( loadMyIDArray[ i ],
				              loadMyHPArray[ i ],
				              loadMyATKArray[ i ],
				              loadMyXArray[ i ],
				              myY );
				}

				// Floors are 128 units tall and bestFloor is one-based: a unit restored at y = 300
				// sits on floor 2 and raises bestFloor to at least 3.
				int myInMyFloor = (int)( myY/128 );
				if( myInMyFloor+1 > bestFloor)
				{
					bestFloor = myInMyFloor + 1;
				}
			}
		}

		// The hero cap is heroOkTimes plus the skill's extra slots while that skill is active; the
		// same sum is rebuilt in several methods.
		int heroTimesMax = heroOkTimes;
		if( skillHeroMutekiOn )
		{
			heroTimesMax += skillHeroMutekiZoukaDouzisyoukansu;
		}
		MainUIC.setHeroTimes( heroTimes, heroTimesMax );
		// Units under the live layer that are not heroes are counted as soldiers.
		MainUIC.setSoldierTimes( myObjLayer.transform.childCount - heroTimes );
	}
	public void save() {
		//現在のＭＡＸのフロアをセーブ（今までで最も高い値)
		ES2.Save<int>( bestFloor, "bestFloor" );
	}
	public void save13() {
		// Arrays are sized to the live layer's children, so dead units under the other layer are
		// not written.
		int myArrayCount = myObjLayer.transform.childCount;

		int[] myIDArray = new int[ myArrayCount ]; 
		double[] myHPArray = new double[ myArrayCount ]; 
		double[] myATKArray = new double[ myArrayCount ]; 
		float[] myXArray = new float[ myArrayCount ]; 
		float[] myYArray = new float[ myArrayCount ]; 

		int myI = 0;
		foreach (Transform child in myObjLayer.transform) {
			My childMyC = child.gameObject.GetComponent<My>();
			myIDArray[ myI ] = childMyC.myID;
			myHPArray[ myI ] = childMyC.hp;
			myATKArray[ myI ] = childMyC.atk;
			myXArray[ myI ] = child.position.x;
			myYArray[ myI ] = child.position.y;
			myI++;
		}
		ES2.Save<int>( myIDArray, "myID" );
		ES2.Save<double>( myHPArray, "myHP" );
		ES2.Save<double>( myATKArray, "myATK" );
		ES2.Save<float>( myXArray, "myX" );
		ES2.Save<float>( myYArray, "myY" );
	}
	public void save2() {
		ES2.Save<int>( heroMakeSum, "heroMakeSum" );
	}
	public void gameReset () {
		// Every active pooled unit is switched off and moved to the dead layer, so it can be
		// reused later.
		for( int i = 0; i < 2000; i++ )
		{
			if( poolMyC[ i ] != null )
			{
				if( poolMyC[ i ].on == true )
				{
					My myC = poolMyC[ i ];
					myC.gameObject.SetActive( false );
					myC.on = false;
					myC.transform.parent = myObjLayerDead.transform;
				}
			}
		}

		// The save arrays are sized to the children still under the live layer after the loop
		// above and written with their default values.
		int myArrayCount = myObjLayer.transform.childCount;
		
		int[] myIDArray = new int[ myArrayCount ]; 
		double[] myHPArray = new double[ myArrayCount ]; 
		double[] myATKArray = new double[ myArrayCount ]; 
		float[] myXArray = new float[ myArrayCount ]; 
		float[] myYArray = new float[ myArrayCount ]; 

		ES2.Save<int>( myIDArray, "myID" );
		ES2.Save<double>( myHPArray, "myHP" );
		ES2.Save<double>( myATKArray, "myATK" );
		ES2.Save<float>( myXArray, "myX" );
		ES2.Save<float>( myYArray, "myY" );

		if( bestFloor > bestFloorSum)
		{
			bestFloorSum = bestFloor;
		}

		ES2.Save<int>( bestFloorSum, "bestFloorSum" );

		//フロアリセット
		bestFloor = 1;
		//モンスターの数リセット
		heroTimes = 0;
		// A fresh array restarts every spawn timer at zero; myTimeMax keeps its values from
		// setParame.
		timeMy = new float[ mySyuTimesMax ];
		listSoldierContentManeC.myTimeUpdate( timeMy, myTimeMax );
		int heroTimesMax = heroOkTimes;
		if( skillHeroMutekiOn )
		{
			heroTimesMax += skillHeroMutekiZoukaDouzisyoukansu;
		}
		MainUIC.setHeroTimes( heroTimes, heroTimesMax );
		MainUIC.setSoldierTimes( myObjLayer.transform.childCount - heroTimes );
	}
	public void deadMy( int myid, My myC ) {
		// Moving the unit out of the live layer is what lowers the soldier count shown next.
		myC.transform.parent = myObjLayerDead.transform;
		if( myid == -1 )
		{
			heroTimes--;
			int heroTimesMax = heroOkTimes;
			if( skillHeroMutekiOn )
			{
				heroTimesMax += skillHeroMutekiZoukaDouzisyoukansu;
			}
			MainUIC.setHeroTimes( heroTimes, heroTimesMax );
		}
		else
		{
			MainUIC.setSoldierTimes( myObjLayer.transform.childCount - heroTimes );
		}

	}
	public void setParame( dataMyPrame lvMyHeroParame )
	{
		tLvMyHeroParame = lvMyHeroParame;
	}
	public void setParame( dataMyPrame[] lvMyParame, int id )
	{
		tLvMyParame = lvMyParame;
		// The kind's addTime becomes its spawn interval.
		myTimeMax[ id ] = tLvMyParame[ id ].addTime;
		//最初のmyはスポーンしやすいように
		if( lvMyParame[ id ].lv == 1 )
		{
			// A level 1 kind starts close to its first spawn: with addTime 10 the timer starts
			// between 6.5 and 8, so the first unit comes 2 to 3.5 seconds later.
			timeMy[ id ] = myTimeMax[ id ]*0.8f - Random.Range( 0, 1.5f );
		}
	}

	public void setHeroOkTimes( int times )
	{
		heroOkTimes = times;
	}
	public void setBerserkerKakuritu( float kakuritu )
	{
		berserkerKakuritu = kakuritu;
	}
	//モンスターの出る時間系
	public void skillDopingOn( float skillDopingAddTimeBairitu, float skillDopingSpeedBairitu )
	{
		this.skillDopingAddTimeBairitu = skillDopingAddTimeBairitu;
		this.skillDopingSpeedBairitu = skillDopingSpeedBairitu;
		skillDoping = true;
		// Units already alive get the speed change now; units spawned later get it in makeMy and
		// makeMy2.
		foreach (Transform child in myObjLayer.transform) {
			My childMyC = child.gameObject.GetComponent<My>();
			childMyC.skillDopingOn( skillDopingSpeedBairitu );
		}
	}
	public void skillDopingOff()
	{
		skillDoping = false;
		foreach (Transform child in myObjLayer.transform) {
			My childMyC = child.gameObject.GetComponent<My>();
			childMyC.skillDopingOff();
		}
	}
	//キャラ数アップ系
	//1、即死
	public void skillWapuOnFunc( float skillWapuKakuritu )
	{
		print( "skillWapuOnFunc" );
		this.skillWapuKakuritu = skillWapuKakuritu;
		skillWapu = true;
	}
	public void skillWapuOffFunc()
	{
		skillWapu = false;
	}
	//2、一定時間召喚
	public void skillHeroMutekiOnFunc( int skillHeroMutekiZoukaDouzisyoukansu, float skillHeroMutekiItibyouSyoukansu )
	{
		this.skillHeroMutekiZoukaDouzisyoukansu = skillHeroMutekiZoukaDouzisyoukansu;
		this.skillHeroMutekiItibyouSyoukansu = skillHeroMutekiItibyouSyoukansu;
		skillHeroMutekiOn = true;
	}
	public void skillHeroMutekiOffFunc()
	{
		skillHeroMutekiOn = false;
	}
	//3、低身長勇者召喚
	public void skillTibiYuusyaOnFunc( float skillTibiYuusyaItibyouSyoukansu )
	{
		this.skillTibiYuusyaItibyouSyoukansu = skillTibiYuusyaItibyouSyoukansu;
		skillTibiYuusyaiOn = true;
		// Only the skill's run time restarts here; the spawn interval timer keeps counting from
		// where it was.
		skillTibiYuusyaTime = 0;
	}
	public void skillTibiYuusyaOffFunc()
	{
		skillTibiYuusyaiOn = false;
	}

	public bool isSkillDowahuOn()
	{
		return skillTibiYuusyaiOn;
	}

	/*
	makemy系統
	*/
	void makeMy( int id, double hp = 0, double atk = 0, float x = 0, float y = 0 ) {

		Vector2 mPos = new Vector2( 320, 0 );

		// Without a saved position the unit starts at (320, 0), which is floor 0.
		if( x + y != 0 )
		{
			mPos.x = x;
			mPos.y = y;
		}

		//フロアセット
		int myFloor = 0;
		int floorMin = enemyFloorManager.activeFloorMin;
		//即死判定
		bool wapuB = false;
		// With the skill's chance a new unit appears on the highest floor reached and later gets
		// eight times the hp and 1.5 times the atk.
		if( hp == 0 && skillWapu && skillWapuKakuritu > Random.Range( 0.0f, 1.0f ) )
		{
			mPos.y = (bestFloor-1)*128;
			myFloor = (int)( mPos.y/128 );
			// Units stand on the side their floor faces: even floors put them near x = +115, odd
			// floors near x = -115, each with a little random spread.
			int muki = myFloor%2 == 0 ? -1: 1;
			mPos.x = (115 + Random.Range( -19.5f, 19.5f ) )*-muki;
			effectC.OnWapu( mPos );
			mPos.y += Random.Range( 10f, 40f );
			wapuB = true;
		}
		else if( hp == 0 && floorMin != 0 )
		{
			mPos.y = floorMin*128;
			myFloor = (int)( mPos.y/128 );
			int muki = myFloor%2 == 0 ? -1: 1;
			mPos.x = (115 + Random.Range( -19.5f, 19.5f ) )*-muki;
			effectC.OnWapu( mPos );
			mPos.y += Random.Range( 10f, 40f );
		}
		else
		{
			myFloor = (int)( mPos.y/128 );
		}

		My t = null;
		// A null slot gets a new instance; the first inactive unit is reused instead. If all 2000
		// slots are active, no unit is made.
		for( int i = 0; i < 2000; i++ )
		{
			if( poolMyC[ i ] == null )
			{
				GameObject tObj = Instantiate( PMy, mPos, Quaternion.identity ) as GameObject;
				tObj.transform.parent = myObjLayer.transform;
				tObj.name = "my";
				poolMyC[ i ] = t = tObj.GetComponent<My>();
				break;
			}
			else if( poolMyC[ i ].on == false )
			{
				t = poolMyC[ i ];
				t.transform.parent = myObjLayer.transform;
				break;
			}
		}
		if( t == null ) return;
		t.setData( mPos, myFloor, tLvMyParame[ id ], false ) ;
		if( hp != 0 )
		{
			//セーブした値をセット
			t.hp = hp;
			t.atk = atk;
		}
		if( wapuB )
		{
			t.hp = t.hp*8;
			t.atk = t.atk*1.5;
		}
		//ドーピングがかかってたら
		if( skillDoping )
		{
			t.skillDopingOn( skillDopingSpeedBairitu );
		}
		MainUIC.setSoldierTimes( myObjLayer.transform.childCount - heroTimes );
	}
	/// <summary>
	/// Hero spawn used by tapping, by the timed hero skill and by restoring saves; id is not read,
	/// and every hero takes tLvMyHeroParame.
	/// </summary>
	public void makeMy( int id, Vector3 mPos, double hp = 0, double atk = 0, bool se = false ) {

		int heroTimesMax = heroOkTimes;
		if( skillHeroMutekiOn )
		{
			heroTimesMax += skillHeroMutekiZoukaDouzisyoukansu;
		}
		//フロアを決める処理
		if( mPos.y%128 > 48 && hp == 0 )
		{
			mPos.y -= mPos.y%128 - 48 - 2;//残った値－48
		}
		int myInMyFloor = (int)( mPos.y/128 );
		//封印したフロアに召喚できない
		if( myInMyFloor < enemyFloorManager.activeFloorMin )
		{
			MainUIC.setKeikoku( L.g("封印した階には召喚できませ！" ) );
			return;
		}
		if( heroTimes > heroTimesMax - 1 )
		{
			MainUIC.setKeikoku( L.g("召喚レベルがたりません！" ) );
			return;
		}
		if( hp == 0 )
		{
			//スポーンできない階はリターン
			if( enemyFloorManager.activeFloorMax-1 < myInMyFloor )
			{
				if( myInMyFloor < 1 )
				{

				}
				else
				{
					return;
				}
			}
			// After the random spread the hero is kept from dropping below its floor's base.
			mPos.y += Random.Range( -7f, 7f );
			if( mPos.y < myInMyFloor*128 )
			{
				mPos.y = myInMyFloor*128;
			}


			int muki = 1;
			if( myInMyFloor%2 == 0 )
			{
				muki = -1;
			}
			mPos.x = (115 + Random.Range( -15, 15 ) )*-muki;

			effectC.OnSyoukan( mPos );
		}

		My t = null;
		for( int i = 0; i < 2000; i++ )
		{
			if( poolMyC[ i ] == null )
			{
				GameObject tObj = Instantiate( PMy, mPos, Quaternion.identity ) as GameObject;
				tObj.transform.parent = myObjLayer.transform;
				tObj.name = "my";
				poolMyC[ i ] = t = tObj.GetComponent<My>();
				break;
			}
			else if( poolMyC[ i ].on == false )
			{
				t = poolMyC[ i ];
				t.transform.parent = myObjLayer.transform;
				break;
			}
		}
		if( t == null ) return;
			t.setData( mPos, myInMyFloor, tLvMyHeroParame, false ) ;
			if( hp != 0 )
			{
				//セーブした値をセット
				t.hp = hp;
				t.atk = atk;
			}
			else
			{
			  // Only a newly made hero counts toward heroMakeSum; heroes restored from the save
			  // come through the branch above.
			  heroMakeSum ++;
			  if( se )
				  seC.syoukan();

				//勇者じゃなければ確率で、ばーさか
				if( Random.Range( 0.0f, 1.0f ) < berserkerKakuritu )
				{
					t.berserker();
				}
			}
			//ドーピングがかかってたら
			if( skillDoping )
			{
				t.skillDopingOn( skillDopingSpeedBairitu );
			}
		// Restored and new heroes both count toward the cap.
		heroTimes++;
		MainUIC.setHeroTimes( heroTimes, heroTimesMax );
	}
	//一定時間
	public void makeMy2( int id, Vector3 mPos ) {
		int myInMyFloor = (int)( mPos.y/128 );
		mPos.y += Random.Range( -5f, 5f );
		// The spread is kept at least one unit above the floor base.
		if( mPos.y < myInMyFloor*128+1 )
		{
			mPos.y = myInMyFloor*128+1;
		}
		
		
		int muki = 1;
		if( myInMyFloor%2 == 0 )
		{
			muki = -1;
		}
		mPos.x = (103.5f + Random.Range( -15, 15 ) )*-muki;
		
		effectC.OnMiniSyoukan( mPos );
		
		My t = null;
		for( int i = 0; i < 2000; i++ )
		{
			if( poolMyC[ i ] == null )
			{
				GameObject tObj = Instantiate( PMy, mPos, Quaternion.identity ) as GameObject;
				tObj.transform.parent = myObjLayer.transform;
				tObj.name = "my";
				poolMyC[ i ] = t = tObj.GetComponent<My>();
				break;
			}
			else if( poolMyC[ i ].on == false )
			{
				t = poolMyC[ i ];
				t.transform.parent = myObjLayer.transform;
				break;
			}
		}
		if( t == null ) return;
		t.setData( mPos, myInMyFloor, tLvMyHeroParame, true ) ;
		t.hp = 1; //特殊キャラはすぐ死ぬように
		//ATKは味方HEROの５倍
		t.atk = tLvMyHeroParame.atk*5 + 1000;
		//ドーピングがかかってたら
		if( skillDoping )
		{
			t.skillDopingOn( skillDopingSpeedBairitu );
		}
		MainUIC.setSoldierTimes( myObjLayer.transform.childCount - heroTimes );

	}

	//床がオフなら自分もオフする処理
	public void ManaCollider2( bool[] floorOnEnemy )
	{
		// Per-floor counts are rebuilt from zero on each call.
		for( int c = myFloorTiems.Length, i = 0; i < c; i++ )
		{
			myFloorTiems[ i ] = 0;
		}

		//EnemyFloorManagerのkidanListの数
		int executedKidan = enemyFloorManager.activeFloorMax;

		// The limit is whichever is higher, the highest active floor or the highest floor units
		// have reached.
		if( bestFloor > executedKidan )
		{
			//実装されているkidanよりmyが到達したkidanが多かったら＝実装されてないので書き換えない
			executedKidan = bestFloor;
		}

		foreach (Transform child in myObjLayer.transform) {
			My childMyC = child.gameObject.GetComponent<My>();
			// Units on stairs or already dead are neither counted nor changed.
			if( childMyC.kaidan || childMyC.dead )
			{
				continue;
			}
			int childMyFloorNum = childMyC.currentFloorNum;
			// A floor with no enemies turns off unit colliders, but only below the limit;
			// floorOnEnemy must cover every floor a unit can be on.
			if( floorOnEnemy[ childMyFloorNum ] != true && childMyFloorNum + 1 < executedKidan )
			{
				childMyC.colliderOff();
			}
			else
			{
				childMyC.colliderOn();
			}
			myFloorTiems[ childMyFloorNum ]++;
			if( childMyFloorNum+1 > bestFloor )
			{
				bestFloor = childMyFloorNum+1;
			}
		}
		MainUIC.setBestFloor( bestFloor );
	}


	// Update is called once per frame
	void Update () {
		//普通に時間を計算して
		//出す
		//スキルはスキルごとに
		if( skillDoping )
		{
			// Doping scales how fast all spawn timers run.
			addTime += Time.deltaTime*skillDopingAddTimeBairitu;
		}
		else
		{
			addTime += Time.deltaTime;
		}
		//時間の速さを分割秒立に
		if( addTime > 72 * 0.001f ) {
			//到達した時間に合わせて解除
			for( int i = 0; i < mySyuTimesMax; i++ )
			{
				// Kinds at level 0 never spawn.
				if( tLvMyParame[ i ].lv == 0 ) continue;
				timeMy[ i ] += addTime;
				if( timeMy[ i ] > myTimeMax[ i ] )
				{
					// After a spawn the timer restarts between 0 and 0.5, not exactly at zero.
					timeMy[ i ] = Random.Range( 0, 0.5f );
					makeMy( i );
				}
			}
			listSoldierContentManeC.myTimeUpdate( timeMy, myTimeMax );
			addTime = 0;
		}
		//モンスター召喚スキル
		if( skillHeroMutekiOn )
		{
			// Heroes are spawned only while the pointer is held, one per interval.
			if( mainC.mouseDown )
			{
				skillHeroMutekiItibyouSyoukansuTime += Time.deltaTime;
				if( skillHeroMutekiItibyouSyoukansuTime > skillHeroMutekiItibyouSyoukansu )
				{
					Vector3 mPos = Input.mousePosition;
					mPos.z = 10.0f; //カメラからモデルたっちまでの距離
					mPos = gameCamera.ScreenToWorldPoint(mPos);
					// Heroes are made only inside x from -210 to 210 and above y = 0 in world
					// space; the interval timer restarts either way.
					if( mPos.x > -210 && mPos.x < 210 && mPos.y > 0 )
					{
						makeMy( 0, mPos, 0, 0, true );
					}
					skillHeroMutekiItibyouSyoukansuTime = 0;
				}
			}
		}
		if( skillTibiYuusyaiOn )
		{
			skillTibiYuusyaTime += Time.deltaTime;
			// The mini hero skill switches itself off after skillTibiYuusyaTimeMax (100) seconds
			// and spawns on the highest floor reached.
			if( skillTibiYuusyaTime < skillTibiYuusyaTimeMax )
			{
				skillTibiYuusyaItibyouSyoukansuTime += Time.deltaTime;
				if( skillTibiYuusyaItibyouSyoukansuTime > skillTibiYuusyaItibyouSyoukansu )
				{
				Vector3 mPos;
				mPos = new Vector3();
				// x is left at zero because makeMy2 sets it from the floor's side.
				mPos.y = (bestFloor-1)*128;
				makeMy2( 0, mPos );
				skillTibiYuusyaItibyouSyoukansuTime = 0;
				}
			}
			else
			{
				skillTibiYuusyaiOn = false;
			}
		}
	}
}
