/*
 * Updates the top bar and the bottom list panels. setCoin and setCrystal only store targets;
 * Update eases the shown numbers toward them every 0.03 s, refreshes the hero and soldier marks
 * every 1.1 s, and plays the warning-text and chest-icon animations. Each of the four list buttons
 * closes the other panels and toggles its own along with mainList. Every close runs onListClose,
 * which counts closes and may show an interstitial.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainGameUI : MonoBehaviour 
{
	public MainParameMana mainParaMana;
	public ParameMane parameMane;
	public WindowUIMana windowUIMana;
	public Text Coin,BestFloor,HeroTimes,SoldierTimes,HuinTimes,crystalText;
	public GameObject mainList,heroBikkuri,soldierBikkuri;
	public GameObject heroList;
	public ListSoldierContentMane listSoldierContentMana;
	public GameObject soldierList;
	public GameObject kakeraList;
	public GameObject shopList;
	public GameObject crystalBack;
	public GameObject takarabakoObj;
	public TakarabakoBounsButton takarabakoObjC;
	public RectTransform topMainButtonUIRT;
	public Text keikokuText;
	public Button bottomButton3,bottomButton4;
	
	void Awake()
	{
		mainList.SetActive(false);
	}
	
	void Start () 
	{
		Coin.text=L.Tani(0);
		mainList.SetActive(false);
		
		keikokuText.enabled = false;

		takarabaOnOffCheck();
	}

	float gameStartTime;

	public void gameReset()
	{
		mainList.SetActive(false);
		listSoldierContentMana.uiScrollC.reset();
		listSoldierContentMana.seigen();
	}
	
	bool keikokuOn;
	float keikokuTime;
	
	float bikkuriUpadateTime;
	float coinUpdateTime;
	double tcoin;
	double tcoindispley;
	
	int tCrystal;
	float tCrystalDispley;
	
	bool takarabakoObjOn;
	float takarabakoObjTime;
	
	void Update () 
	{
		gameStartTime+=Time.deltaTime;
		
		coinUpdateTime+=Time.deltaTime;
		if(coinUpdateTime>0.03f)
		{
			coinUpdateTime=0;
			
			if(tcoindispley<tcoin)
			{
				// Each step covers 70% of the gap plus 1 and clamps at the target: going from 0
				// toward 1000, the display reads 701, then about 911.
				tcoindispley-=(tcoindispley-tcoin)*0.7;
				tcoindispley+=1;
				if(tcoindispley > tcoin){tcoindispley=tcoin;}
				Coin.text=L.Tani(tcoindispley);
			}
			else if(tcoindispley>tcoin)
			{
				tcoindispley-=(tcoindispley-tcoin)*0.7;
				tcoindispley-=1;
				if(tcoindispley < tcoin){tcoindispley=tcoin;}
				Coin.text=L.Tani(tcoindispley);
			}
			
			
			if(tCrystalDispley<tCrystal)
			{
				// Crystals close 25% of the gap plus 1 per step and are shown floored to whole
				// numbers.
				tCrystalDispley-=(tCrystalDispley-tCrystal)*0.25f;
				tCrystalDispley++;
				if(tCrystalDispley > tCrystal){tCrystalDispley=tCrystal;}
				crystalText.text=System.Math.Floor(tCrystalDispley)+"";
			}
			else if(tCrystalDispley>tCrystal)
			{
				tCrystalDispley-=(tCrystalDispley-tCrystal)*0.25f;
				tCrystalDispley--;
				if(tCrystalDispley < tCrystal){tCrystalDispley=tCrystal;}
				crystalText.text=System.Math.Floor(tCrystalDispley)+"";
			}
		}
		
		bikkuriUpadateTime+=Time.deltaTime;
		if(bikkuriUpadateTime>=1.1f)
		{
			heroBikkuri.SetActive(	parameMane.heroBikkuriyouKakunin()	);
			soldierBikkuri.SetActive(	parameMane.soldierBikkuriyouKakunin()	);
			bikkuriUpadateTime=0;
		}
		
		if(keikokuOn)
		{
			keikokuTime+=Time.deltaTime;
			// Alpha starts at 1 and falls with t⁴. It is first written once it drops below 0.9,
			// after about 0.9 s, and the text hides at 0.08, after about 1.57 s, while it rises 15
			// units per second plus the fade offset.
			float keikokuAlpha = (1f - (keikokuTime*keikokuTime*keikokuTime*keikokuTime*0.3f))*0.5f +0.5f;
			if(keikokuAlpha>0.08f)
			{
				Vector3 keikokuPos = keikokuText.transform.localPosition;
				keikokuPos.y=(1-keikokuAlpha)*50 + keikokuTime*15;
				keikokuText.transform.localPosition = keikokuPos;
				if(keikokuAlpha<0.9f){Color keikokuColor = keikokuText.color; keikokuColor.a=keikokuAlpha;keikokuText.color = keikokuColor;}

			}
			else
			{
				keikokuText.enabled=false;
				keikokuOn=false;
			}
		}
		
		if(takarabakoObjOn)
		{
			// At 2.1× speed each phase lasts about 0.48 s: the black icon fades in, then brightens
			// from black to white, then stays white and the animation stops.
			takarabakoObjTime += Time.deltaTime*2.1f;
			if(takarabakoObjTime<=1f)
			{
				Color setColor = new Color(0,0,0,(takarabakoObjTime)/1f);
				takarabakoObjC.back.color=setColor;
				takarabakoObjC.ico.color=setColor;
			}
			else if(takarabakoObjTime<=2f)
			{
				float setFloat = (takarabakoObjTime-1)/1f;
				Color setColor = new Color(setFloat,setFloat,setFloat);
				takarabakoObjC.back.color=setColor;
				takarabakoObjC.ico.color=setColor;
			}
			else
			{
				Color setColor = new Color(1,1,1);
				takarabakoObjC.back.color=setColor;
				takarabakoObjC.ico.color=setColor;
				takarabakoObjOn=false;
			}
			
			
		}
	}
	/// <summary>
	/// Starts at -1 so the first call writes the text; later calls skip counts that have not
	/// changed.
	/// </summary>
	int shownHuinTimes=-1;
	public void setHeroTimes(int times,int syoukan)
	{
		HeroTimes.text=times.ToString()+"/"+ syoukan;
	}
	
	public void setSoldierTimes(int times)
	{
		SoldierTimes.text=times.ToString();
	}
	
	public void setBestFloor(int floor)
	{
		BestFloor.text=floor.ToString();
	}
	
	public void setHuinTimes(int times)
	{
		if(shownHuinTimes != times)
		{
			HuinTimes.text=times.ToString();
			shownHuinTimes=times;
		}
	}
	
	public void setCoin(double t)
	{
		// Flooring makes the easing settle on a whole number.
		tcoin=System.Math.Floor(t);
	}
	
	public void setKeikoku(string str)
	{
		keikokuText.enabled=true;
		keikokuText.text = str;
		keikokuTime=0;
		keikokuOn=true;
		Vector3 p = keikokuText.transform.localPosition;
		p.y=0;
		keikokuText.transform.localPosition=p;
		Color c = keikokuText.color;c.a=1f;keikokuText.color=c;
	}
	
	public void setCrystal(int t)
	{
		tCrystal=t;
	}
	
	
	private void takarabakoOnEnable()
	{
		takarabakoObj.SetActive(true);
		takarabakoObjOn=true;
		takarabakoObjTime=0;
		// Icon and background start transparent for the fade-in; bikkuri is set to clear white and
		// the animation leaves it alone.
		Color transparent = new Color(0,0,0,0);
		takarabakoObjC.ico.color=transparent;
		takarabakoObjC.back.color=transparent;
		takarabakoObjC.bikkuri.color=new Color(1,1,1,0);
	}
	
	private void takarabakoOffEneable()
	{
		takarabakoObj.SetActive(false);
	}
	
	public void takarabaOnOffCheck()
	{
		// The chest icon shows while getNotGetItemTimes is nonzero, and each call that shows it
		// restarts the fade.
		if(mainParaMana.getNotGetItemTimes()==0)
		{
			takarabakoOffEneable();
		}
		else
		{
			takarabakoOnEnable();
		}
	}
	
	
	public void takarabakoOnButton()
	{
		if(mainParaMana.getNotGetItemTimes()!=0)
		{
			// getOnGetItem is called only while the count is nonzero. The icon is then checked
			// again and reappears with a fresh fade if the count is still nonzero.
			mainParaMana.getOnGetItem();
		}
		takarabaOnOffCheck();
	}
	

	
	public void onClickHeroButton()
	{
		// The buttons do nothing while the option window's backdrop is showing.
		if(windowUIMana.optionBack.activeInHierarchy){return;}
		adsMana.aiHide();
		soldierList.SetActive(false);
		kakeraList.SetActive(false);
		shopList.SetActive(false);
		// Pressing the open panel's button closes it along with mainList; otherwise it opens this
		// panel. crystalBack is shown only for the shop.
		bool deta = (heroList.activeInHierarchy)?false:true;
		mainList.SetActive(deta);
		heroList.SetActive(deta);
		crystalBack.SetActive(false);
		if(!deta){onListClose();}
		SE.ok();
	}
	
	public void onClickSoldierButton()
	{
		if(windowUIMana.optionBack.activeInHierarchy){return;}
		adsMana.aiHide();
		heroList.SetActive(false);
		kakeraList.SetActive(false);
		shopList.SetActive(false);
		bool deta = (soldierList.activeInHierarchy)?false:true;
		mainList.SetActive(deta);
		soldierList.SetActive(deta);
		crystalBack.SetActive(false);
		if(!deta){onListClose();}
		SE.ok();
	}
	
	public void onClickTounokakeraButton()
	{
		if(windowUIMana.optionBack.activeInHierarchy){return;}
		adsMana.aiHide();
		heroList.SetActive(false);
		soldierList.SetActive(false);
		shopList.SetActive(false);
		bool deta = (kakeraList.activeInHierarchy)?false:true;
		mainList.SetActive(deta);
		kakeraList.SetActive(deta);
		crystalBack.SetActive(false);
		if(!deta){onListClose();}
		SE.ok();
	}
	
	public void onClickShopButton()
	{
		if(windowUIMana.optionBack.activeInHierarchy){return;}
		adsMana.aiHide();
		heroList.SetActive(false);
		soldierList.SetActive(false);
		kakeraList.SetActive(false);
		bool deta = (shopList.activeInHierarchy)?false:true;
		mainList.SetActive(deta);
		shopList.SetActive(deta);
		crystalBack.SetActive(true);
		if(!deta){onListClose();}
		SE.ok();
	}
	
	public AdsMana adsMana;
	
	
	int listCloseTimes;
	
	public void onClickListClose()
	{
		heroList.SetActive(false);
		soldierList.SetActive(false);
		kakeraList.SetActive(false);
		shopList.SetActive(false);
		mainList.SetActive(false);
		
		onListClose();
		
		SE.ok();
	}

	public void onListClose()
	{
		listCloseTimes++;
		adsMana.aiShow();
		if(mainParaMana.crystalBuyTimes==0)
		{
			// Interstitials are considered only while crystalBuyTimes is zero; the close count,
			// play time and bestFloorSum are passed to onInterShowFunc.
			adsMana.onInterShowFunc(listCloseTimes,gameStartTime,mainParaMana.mainC.myMana.bestFloorSum);
		}
	}
}
