/*
 * Drives the scrolling soldier level-up list. Each row shows a soldier's current stats from
 * parameMane and, while the row or one of its buttons is pressed, a preview of what one more level
 * adds. Each row has a +1 button, a button that levels up to the next multiple of 10 and one that
 * levels up to the next multiple of 100. Holding a level button repeats level-ups at rising speed
 * from Update. seigenID, read from parameMane.getOnLvMy, lets the scroller reach one row past it,
 * and that row is drawn as a black silhouette with its buttons locked. Update also refreshes costs
 * and button states every half second.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListSoldierContentMane : ExtendsListContentMane {
	public ParameMane parameMane;
	public MainParameMana mainParaMana;
	public HeroGraMane heroGraMane;

	private Button[] buttonLVUP;
	private Button[] buttonLVUP10;
	private Button[] buttonLVUP100;
	private Image[] contentListGauge;
	private Image[] imageIcon;
	private Image[] bikkuriIcon;
	private Text[] textName;
	private Text[] textLV;
	private Text[] textHP;
	private Text[] textATK;
	private Text[] textSPEED;
	private Text[] textAddTime;

	private Text[] textCost;
	private Text[] textLvUpTitle;
	private Text[] textPHP;
	private Text[] textPATK;
	private Text[] textPSPEED;
	private Text[] textPAddTime;

	/// <summary>
	/// Per row, whether the next-level preview is showing. nextStatOffTime holds the seconds left
	/// before Update reverts that preview, and 0 means it stays while the press lasts.
	/// </summary>
	private bool[] nextStatOn;
	private float[] nextStatOffTime;
	/// <summary>
	/// Row whose level button is being held for repeated level-ups.
	/// </summary>
	private int downListID;
	private bool lvUpButtonDownOn;
	
	private int seigenID;

	/// <summary>
	/// buttonDownTime is the total hold time, which picks the repeat rate. buttonDownTime2 is the
	/// time since the last repeat step.
	/// </summary>
	private float buttonDownTime;
	private float buttonDownTime2;
	/// <summary>
	/// updtime builds up to the 0.5 s cost refresh, and nextStatOnTime builds up to the 0.8 s
	/// preview countdown tick.
	/// </summary>
	private float updtime;
	private float nextStatOnTime;

	public override void setContentList(GameObject[] contentList) {
		this.contentList=contentList;

		int contentListNum=contentList.Length;
		buttonLVUP=new Button[contentListNum]; 
		buttonLVUP10=new Button[contentListNum];
		buttonLVUP100=new Button[contentListNum];
		contentListGauge=new Image[contentListNum];
		imageIcon=new Image[contentListNum];
		bikkuriIcon=new Image[contentListNum];
		textName=new Text[contentListNum]; 
		textLV=new Text[contentListNum];
		textHP=new Text[contentListNum];
		textATK=new Text[contentListNum];
		textSPEED=new Text[contentListNum];
		textPHP=new Text[contentListNum];
		textPATK=new Text[contentListNum];
		textPSPEED=new Text[contentListNum];
		textAddTime=new Text[contentListNum];
		textPAddTime=new Text[contentListNum];
		textCost=new Text[contentListNum];
		textLvUpTitle=new Text[contentListNum];
		nextStatOn=new bool[contentListNum];
		nextStatOffTime=new float[contentListNum];
		
		for(int i=0;i<contentListNum;i++) {
			GameObject content=contentList[i];
			SoldierListContent c=content.GetComponent<SoldierListContent>();
			buttonLVUP[i]=c.buttonLVUP;
			buttonLVUP10[i]=c.buttonLVUP10;
			buttonLVUP100[i]=c.buttonLVUP100;
			contentListGauge[i]=c.contentListGauge;
			imageIcon[i]=c.imageIcon;
			bikkuriIcon[i]=c.bikkuriIcon;
			
			
			ButtonScriptUpDownExit rowButton=content.GetComponent<ButtonScriptUpDownExit>();
			rowButton.buttonId=i;
			rowButton.up=buttonUp;
			rowButton.down=buttonDown;
	
			ButtonScriptUpDownClick b=c.buttonCLVUP;
			ButtonScriptUpDownClick b10=c.buttonCLVUP10;
			ButtonScriptUpDownClick b100=c.buttonCLVUP100;
			// All three level buttons share the row ID and the up and down handlers; only the
			// click handler differs.
			b100.buttonId=b10.buttonId=b.buttonId=i;
			b100.up=b10.up=b.up=buttonUp;
			b100.down=b10.down=b.down=lvUpButtonDown;
			b.click=buttonClick;
			b10.click=button10Click;
			b100.click=button100Click;	
			
			textName[i]=c.textName;
			textLV[i]=c.textLV;
			textHP[i]=c.textHP;
			textATK[i]=c.textATK;
			textSPEED[i]=c.textSPEED;
			textAddTime[i]=c.textAddTime;

			textPHP[i]=c.textPHP;
			textPATK[i]=c.textPATK;
			textPSPEED[i]=c.textPSPEED;
			textPAddTime[i]=c.textPAddTime;

			textCost[i]=c.textCost;
			textLvUpTitle[i]=c.textLvUpTitle;
		}
		
		uiScrollC.setItemTimes(parameMane.getMySyuTimeMax()-1);
		seigen();
	}

	/// <summary>
	/// Clears the preview flag and redraws the row with current stats. setTextButtonUpdate also
	/// blanks the preview texts.
	/// </summary>
	private void currentStatOnFunc(int listID) {
		nextStatOn[listID]=false;
		int myid=uiScrollC.getContentIDFromListID(listID);
	    dataMyPrame data=parameMane.getMyLvUpStat(myid);
		setTextButtonUpdate(listID,data);
	}

	/// <summary>
	/// Compares the current stats with those one level higher (getMyLvUpStatPlus with 1) and draws
	/// the difference.
	/// </summary>
	private void nextStatOnFunc(int listID) {
		int myid=uiScrollC.getContentIDFromListID(listID);
	    dataMyPrame data=parameMane.getMyLvUpStat(myid);
		dataMyPrame nextData=parameMane.getMyLvUpStatPlus(myid,1);
		setTextButtonDown(listID,data,nextData);
		nextStatOn[listID]=true;
	}

	/// <summary>
	/// After release the preview stays for about 1 s, counted down in Update, and hold-repeat
	/// stops.
	/// </summary>
	public void buttonUp(int listID) {
		uiScrollC.buttonUp();
		nextStatOnFunc(listID);
		nextStatOffTime[listID]=1f;
		lvUpButtonDownOn=false;
	}

	public void buttonDown(int listID) {
		uiScrollC.buttonDown();
		nextStatOnFunc(listID);
		// A value of 0 is never counted down in Update, because only positive values are, so the
		// preview stays while the press lasts.
		nextStatOffTime[listID]=0f;
	}

	/// <summary>
	/// Starts hold-repeat for this row. Releasing the button or any click stops it.
	/// </summary>
	public void lvUpButtonDown(int listID) {
		buttonDown(listID);
		lvUpButtonDownOn=true;
		downListID=listID;
	}

	public void buttonClick(int listID) {
        // Clicks are ignored when lvUpButtonUpd2 has locked the button, either because the cost is
        // unaffordable or because this is the silhouette row.
        if(!buttonLVUP[listID].interactable)
            return;
		lvupXX(listID,1);
		lvUpButtonDownOn=false;
		SE.buy();
	}

	public void button10Click(int listID) {
        if(!buttonLVUP10[listID].interactable)
            return;
        int myid=uiScrollC.getContentIDFromListID(listID);
        dataMyPrame data=parameMane.getMyLvUpStat(myid);
        int lv=data.lv;
        // Levels up to the next multiple of 10. Level 23 gives 10-3=7 steps to reach 30, and level
        // 30 gives a full 10.
        int times=10-lv%10;
        lvupXX(listID,times);
        lvUpButtonDownOn=false;
		SE.buy();
	}

	public void button100Click(int listID) {
        if(!buttonLVUP100[listID].interactable)
            return;
        int myid=uiScrollC.getContentIDFromListID(listID);
        dataMyPrame data=parameMane.getMyLvUpStat(myid);
        int lv=data.lv;
        // Level 141 gives 100-41=59 steps, reaching 200.
        int times=100-lv%100;
        lvupXX(listID,times);
        lvUpButtonDownOn=false;
		SE.buy();
	}

	/// <summary>
	/// The scroll limit of seigenID+1 keeps the first locked soldier reachable so it can appear as
	/// a silhouette.
	/// </summary>
	public void seigen() {
		seigenID=parameMane.getOnLvMy();
		uiScrollC.setSeigenTime(seigenID+1);
	}

	/// <summary>
	/// Tries up to times level-ups and stops at the first one that myLvUp refuses. The redraw,
	/// bounce tween and seigen refresh run only when at least one level was gained. seigen is read
	/// again so the scroll limit follows any change in getOnLvMy.
	/// </summary>
	private void lvupXX(int listID,int times){
		int myid=uiScrollC.getContentIDFromListID(listID);
		bool isLvUp=false;
		for(int i=0;i<times;i++) {
			bool b=parameMane.myLvUp(myid);
			if(b) {
				isLvUp=true;
			}else {
				break;
			}
		}
		
		if(isLvUp) {
			currentStatOnFunc(listID);
			TweenSXY.Add(contentList[listID],0.15f,1f).From(1.035f).Delay(0.1f);
			seigen();
		}
	}

	public void updateItem() {
	}

	/// <summary>
	/// Soldiers up to seigenID show their name and normal icon. The one at seigenID+1 gets a hidden
	/// name and a black-tinted icon. Rows past that keep their previous name and icon; only their
	/// stats and buttons are redrawn.
	/// </summary>
	public override void itemUpdate(GameObject content,int listID,int myid){
	    dataMyPrame data=parameMane.getMyLvUpStat(myid);
		if(myid <= seigenID) {
			textName[listID].text=data.name;
			imageIcon[listID].sprite=heroGraMane.getSoldier(myid,10);
            imageIcon[listID].color=Color.white;
		}else if(myid == seigenID+1) {
			textName[listID].text="? ? ? ?";
			imageIcon[listID].sprite=heroGraMane.getSoldier(myid,10);
            imageIcon[listID].color=Color.black;
		}
		setTextButtonUpdate(listID,data);
	}
	
	/// <summary>
	/// getContentListID is indexed by list ID, so contentIDs[i] is the soldier shown in row i.
	/// </summary>
	public void OnEnable() {
		if(contentList==null)
			return;
			
		int contentListNum=contentList.Length;
		int[] contentIDs=uiScrollC.getContentListID();
		for(int i=0;i<contentListNum;i++) {
			dataMyPrame data=parameMane.getMyLvUpStat(contentIDs[i]);
			setTextButtonUpdate(i,data);
		}
	}

	/// <summary>
	/// Refreshes only the costs and buttons, not the stat texts, so the half-second poll in Update
	/// doesn't clear a preview that is showing.
	/// </summary>
	private void lvUpButtonUpd() {
		if(contentList==null)
			return;
			
		int contentListNum=contentList.Length;
		int[] contentIDs=uiScrollC.getContentListID();
		for(int i=0;i<contentListNum;i++) {
			dataMyPrame data=parameMane.getMyLvUpStat(contentIDs[i]);
			lvUpButtonUpd2(i,data);
		}
	}

	/// <summary>
	/// The silhouette row (content seigenID+1) gets a greyed cost and title, and all of its buttons
	/// are off. For other rows, coinIsUP decides affordability, which colours the cost red when
	/// short and sets all three buttons. The x10 button appears only above level 10 and the x100
	/// button only above level 40, so a level-25 row shows x10 but not x100. The alert icon shows
	/// only for an affordable level-0 soldier, and level 0 uses a different title key.
	/// </summary>
	private void lvUpButtonUpd2(int listID,dataMyPrame t) {
		double money=t.coinNextCost;
		string moneyStr=string.Empty;
		if(uiScrollC.getContentIDFromListID(listID)==seigenID+1) {
			buttonLVUP[listID].interactable=false;
			moneyStr="<color=#40404099>"+L.Tani(money)+"</color>";
			textLvUpTitle[listID].text="<color=#40404099>"+L.g("獲得")+"</color>";

			buttonLVUP10[listID].targetGraphic.gameObject.SetActive(false);
			buttonLVUP10[listID].interactable=false;
			
			buttonLVUP100[listID].targetGraphic.gameObject.SetActive(false);
			buttonLVUP100[listID].interactable=false;
			bikkuriIcon[listID].enabled=false;
		}else {
			bool canAfford=mainParaMana.coinIsUP(money);
			if(!canAfford) {
				moneyStr="<color=#933b37>"+L.Tani(money)+"</color>";
				
				bikkuriIcon[listID].enabled=false;
			}else {
				moneyStr=L.Tani(money);
				
				if(t.lv==0) {
					bikkuriIcon[listID].enabled=true;
				}else {
					bikkuriIcon[listID].enabled=false;
				}
			}
			
			if(t.lv<=10){
				buttonLVUP10[listID].targetGraphic.gameObject.SetActive(false);
				buttonLVUP10[listID].interactable=false;
			}else {
				buttonLVUP10[listID].targetGraphic.gameObject.SetActive(true);
				buttonLVUP10[listID].interactable=canAfford;
			}
			
			if(t.lv<=40){
				buttonLVUP100[listID].targetGraphic.gameObject.SetActive(false);
				buttonLVUP100[listID].interactable=false;
			}else {
				buttonLVUP100[listID].targetGraphic.gameObject.SetActive(true);
				buttonLVUP100[listID].interactable=canAfford;
			}
			
			buttonLVUP[listID].interactable=canAfford;
			if(t.lv==0) {
				textLvUpTitle[listID].text=L.g("獲得");
			}else {
				textLvUpTitle[listID].text=L.g("レベルアップ");
			}
		}
		textCost[listID].text=moneyStr;
	}

	/// <summary>
	/// Speed is stored multiplied by 100 and shown with two decimals, so 150 shows as 1.50. addTime
	/// shows one decimal plus a seconds suffix. The preview texts are cleared before the cost and
	/// buttons are refreshed.
	/// </summary>
	private void setTextButtonUpdate(int listID,dataMyPrame t) {
		textLV[listID].text=t.lv+string.Empty;
		textHP[listID].text=L.Tani(t.hp)+string.Empty;
		textATK[listID].text=L.Tani(t.atk)+string.Empty;
		textSPEED[listID].text=(t.speed/100f).ToString("N2")+string.Empty;	
		textAddTime[listID].text=t.addTime.ToString("N1")+L.g("秒");	

		textPHP[listID].text=textPATK[listID].text=textPSPEED[listID].text=textPAddTime[listID].text=string.Empty;
		lvUpButtonUpd2(listID,t);
	}

	/// <summary>
	/// Nothing is previewed when the next level would be 1. Each stat shows its gain, highlighted
	/// when the value changes and white when it doesn't. addTime is shown as a reduction: going
	/// from 5.0 to 4.8 reads -0.2 with the seconds suffix.
	/// </summary>
	private void setTextButtonDown(int listID,dataMyPrame t,dataMyPrame t2) {
		if(t2.lv==1) {
			return;
		}
		
		string s="+"+L.Tani(t2.hp-t.hp);
		if(t.hp!=t2.hp) {
			s="<color=#66DDFF>"+s+"</color>";
		}else {
			s="<color=#FFFFFF>"+s+"</color>";
		} 
		textPHP[listID].text=s;
		
		s="+"+L.Tani(t2.atk-t.atk);
		if(t.atk!=t2.atk) {
			s="<color=#66DDFF>"+s+"</color>";
		}else {
			s="<color=#FFFFFF>"+s+"</color>";
		} 
		textPATK[listID].text=s;
		
		s="+"+((t2.speed-t.speed)/100f).ToString("N2")+string.Empty;
		if(t.speed!=t2.speed) {
			s="<color=#66DDFF>"+s+"</color>";
		}else {
			s="<color=#FFFFFF>"+s+"</color>";
		} 
		textPSPEED[listID].text=s;
		
		s="-"+(-(t2.addTime-t.addTime)).ToString("N1")+L.g("秒");
		if(t.addTime!=t2.addTime) {
			s="<color=#66DDFF>"+s+"</color>";
		}else {
			s="<color=#FFFFFF>"+s+"</color>";
		} 
		textPAddTime[listID].text=s+string.Empty;
	}

	/// <summary>
	/// myTime and myTimeMax are indexed by soldier ID, and the gauge array by row, so a soldier at
	/// 3 of 6 fills its row's gauge halfway. Skipped while the scroller is hidden or before
	/// setContentList.
	/// </summary>
	public void myTimeUpdate(float[] myTime,float[] myTimeMax){
		if(!uiScrollC.gameObject.activeInHierarchy||contentList==null) {
			return;
		}
		int[] contentIDs=uiScrollC.getContentListID();
		int contentListNum=contentList.Length;
		for(int i=0;i<contentListNum;i++) {
			int heroID=contentIDs[i];
			contentListGauge[i].fillAmount=myTime[heroID]/myTimeMax[heroID];
		}
	}
	
	void Update () {
		updtime+=Time.deltaTime;
		// Costs and button states are polled so that affordability follows coin changes made
		// elsewhere.
		if(updtime>=0.5f) {
			updtime=0;
			lvUpButtonUpd();
		}
		
		nextStatOnTime+=Time.deltaTime;
		// The preview countdown ticks once just over 0.8 s has built up and subtracts that elapsed
		// time. A 1 s timeout therefore ends on the second tick, roughly 0.8 to 1.7 s after
		// release.
		if(nextStatOnTime>0.8f) {
			int contentListNum=contentList.Length;
			for(int i=0;i<contentListNum;i++) {
				if(nextStatOn[i]&&nextStatOffTime[i]>0) {
					nextStatOffTime[i]-=nextStatOnTime;
					if(nextStatOffTime[i]<=0) {
						currentStatOnFunc(i);
					}
				}
			}
			
			nextStatOnTime=0;
		}

		// Hold-repeat speeds up with hold time. Nothing happens for the first 0.7 s. Then it runs
		// 1 level every 0.25 s, 1 every 0.09 s past 1.2 s, 2 every 0.04 s past 2.1 s, and 6 every
		// 0.015 s past 3.4 s. There is at most one step per frame, so frame rate caps the fastest
		// rates.
		if(lvUpButtonDownOn) {
			buttonDownTime+=Time.deltaTime;
			buttonDownTime2+=Time.deltaTime;
			if(buttonDownTime>3.4f) {
				if(buttonDownTime2>0.015f) {
					buttonDownTime2=0;
					lvupXX(downListID,6);
				}
			}else if(buttonDownTime>2.1f) {
				if(buttonDownTime2>0.04f) {
					buttonDownTime2=0;
					lvupXX(downListID,2);
				}
			}else if(buttonDownTime>1.2f) {
				if(buttonDownTime2>0.09f) {
					buttonDownTime2=0;
					lvupXX(downListID,1);
				}
			}else if(buttonDownTime>0.7f){
				if(buttonDownTime2>0.25f) {
					buttonDownTime2=0;
					lvupXX(downListID,1);
				}
			}
		}else { 
			// Resetting on release makes the next hold start again from the 0.7 s delay.
			buttonDownTime=0;
		}
	}
}
