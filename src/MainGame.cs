/*
 * Runs the session. After a 0.1 s delay, Update calls gameStart once, which starts the managers
 * and grants the offline bonus. On later frames Update runs the collider passes every 0.11 s,
 * turns taps above the bottom UI into hero spawns or chest clicks, and times when the chest
 * appears. allSave writes every manager's state, throttled by savealltime.
 */
using UnityEngine;

public class MainGame : MonoBehaviour 
{
	
	
	public MyManager myMana;
	public EnemyFloorManager enemyFloorMana;
	public WindowUIMana windowUIMana;
	public ParameMane parameMane;
	public HeroGraMane heroGraMane;
	public EnemyGraMane enemyGraMane;
	public MainParameMana mainParaMana;
	public Camera gameCamera;
	public GameCamera gameCameraC;
	public Effect effectC;
	public ZikkouSkillManager zikkouSkillManeC; 
	public RectTransform mainUIRT;
	public MainGameUI mainUIC;
	public UnityAdsScript unityAdsScriptC;
	
	public GameObject optionWindow;
	
	public int si;
	void Start () 
	{
		Screen.sleepTimeout=SleepTimeout.NeverSleep;
	}
	
	
	bool gameStartOn;
	float gameStartTime;
	
	private void gameStart()
	{
		gameStartOn=true;
		enemyFloorMana.gameStart();
		myMana.gameStart();
		zikkouSkillManeC.gameStart();
		myMana.kakeraParaMana.gameStart();
		windowUIMana.gameStart();
		
		// The first chest waits 18–20 minutes when getKidouTimes is at most 1, and 8–14 minutes
		// otherwise.
		if(mainParaMana.getKidouTimes()<=1)
		{
			dougaBounusMax=Random.Range(60*18f,20*60f);
		}
		else{dougaBounusMax=Random.Range(60*8f,14*60f);}
		kidouBounus();
	}

	public int item26HeroDouziSyoukan;
	
	public void updateItem()
	{
		item26HeroDouziSyoukan=(int)parameMane.kakeraParaMana.getPara(26);
	}
	
	float savealltime;
	
	public KumoTakarabako kumoTakarabakoC;
	float dougaBounus,dougaBounusMax;
	int localDougaTimes;
	
	public bool mouseDown;
	void Update () 
	{
		savealltime-=Time.deltaTime;
		
		if(gameStartOn==false)
		{
			gameStartTime+=Time.deltaTime;
			if(gameStartTime>0.1f)
			{gameStart();}
			
			return;
		}
		
		ManeColliderTime+=Time.deltaTime;
		if(ManeColliderTime>0.11f)
		{
			ManeColliderTime=0;
			// Pass 2 is given floorOnEnemy and pass 3 is given myFloorTiems, each after the pass
			// before it has run.
			enemyFloorMana.ManaCollider1();
			myMana.ManaCollider2(enemyFloorMana.floorOnEnemy);
			enemyFloorMana.ManaCollider3(myMana.myFloorTiems);
		}

		Vector3 p=Input.mousePosition;

		if(bottomUIKyoukai(p) && optionWindow.activeInHierarchy==false)
		{
			if(Input.GetMouseButtonDown(0))
			{
				mouseDown=true;
				p.z=10f;
				p=gameCamera.ScreenToWorldPoint(p);
				if(p.x >-170f && p.x<170 && p.y>0 )
				{
					// With item 26 at 1, 2 or 3, exactly one extra hero is made, for two in total;
					// any other value makes one.
					myMana.makeMy(0,p,0,0,true);
					if(item26HeroDouziSyoukan==1)
					{
						myMana.makeMy(0,p,0,0,true);
					}
					
					if(item26HeroDouziSyoukan==2)
					{
						myMana.makeMy(0,p,0,0,true);
					}
					
					if(item26HeroDouziSyoukan==3)
					{
						myMana.makeMy(0,p,0,0,true);
					}
  				}
				
				if(kumoTakarabakoC.on){kumoTakarabakoC.setMpos(p);}
			}
			else if(Input.GetMouseButtonUp(0))
			{
				mouseDown=false;
			}
		}
		else if(Input.GetMouseButtonUp(0))
		{
			mouseDown=false;
		}
		
		if(kumoTakarabakoC.on==false)
		{
			dougaBounus+=Time.deltaTime;
			// The timer runs only while no chest is shown. Each spawn adds 1.8 minutes to the next
			// wait, so the second wait is 8.5–11.5 minutes and the third 10.3–13.3.
			if(dougaBounus>dougaBounusMax)
			{
				dougaBounus=0;
				dougaBounusMax=Random.Range((8.5f+localDougaTimes*1.8f)*60,(11.5f+localDougaTimes*1.8f)*60);
				localDougaTimes++;
				kumoTakarabakoC.setAoTkarabako();
			}
		}
	}
	
	public void OnApplicationQuit()
	{
		allSave();
	}
	
	
	void OnApplicationPause( bool pauseStatus  )
	{
		if(pauseStatus)
		{
			allSave();
		}
		else
		{
			kidouBounus();
		}
	}
	
	
	
	private void kidouBounus()
	{
		double parentTimeSa = mainParaMana.getParentTimeSa();
		zikkouSkillManeC.kidouziParentTimeSkillKaihuku(parentTimeSa);
		// Away time divided by 3600 is used as hours; the bonus needs more than 0.2 and caps at
		// 10. With 2 hours and item 24 at 10, the coin is getCoin×6.5×2.05×1.1.
		double houBounus = parentTimeSa/3600.0;
		if(houBounus>0.2)
		{
			float kouBounus = 1+parameMane.kakeraParaMana.getPara(24)*0.01f;
			if(houBounus>10){houBounus=10.0;}
			double enemyCoin = enemyFloorMana.getCoin(myMana.bestFloor,0,false,false);
			enemyCoin*=6.5;
			enemyCoin*=0.05+houBounus;
			enemyCoin*= kouBounus;
			windowUIMana.kakutokuWindowStart(0,enemyCoin);
		}
	}
	
	
	public void gameReset()
	{
		savealltime=-1f;
		allSave();
	}
	
	public void allSave()
	{
		// Update counts savealltime down, so saves run at most once every 5 s; gameReset sets it
		// to -1 to force a save.
		if(savealltime>0f){return;}
		
		Debug.Log("allSave START");
		mainParaMana.save();
		zikkouSkillManeC.save();
		enemyFloorMana.save();
		myMana.save();
		myMana.save13();

			
		gameCameraC.save();
		
		mainParaMana.save2();
		myMana.save2();
		// Levels bought in the last 2 s are not written by ParameMane's timer yet.
		ES2.Save(parameMane.heroSkillLV, "heroSkillLV");
		ES2.Save(parameMane.lvMy, "lvMy");
		Debug.Log("allSave END");
		savealltime=5f;
	}
	
	float ManeColliderTime;
	

	
	private bool bottomUIKyoukai(Vector3 mPos)
	{
		mPos.z=10;
		mPos = gameCamera.ScreenToWorldPoint(mPos);
		// kei scales with the UI height. A mainUIRT 1200 high gives kei 1 and a boundary 384 world
		// units above the view's bottom edge. Taps also pass whenever the main list is hidden.
		float kei = 1200/mainUIRT.sizeDelta.y;
		kei = kei*1.14f-0.14f;
		float kyoukaiY = 384*kei + gameCamera.ViewportToWorldPoint(Vector3.zero).y;
		if(kyoukaiY<mPos.y || mainUIC.mainList.activeInHierarchy==false)
		{
			return true;
		}
		
		return false;
	}
}
