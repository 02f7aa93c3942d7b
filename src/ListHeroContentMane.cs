/*
 * Drives a recycled scroll list whose content index 0 is the hero and whose other indices are
 * skills. setContentList caches each row's HeroListContent parts into parallel arrays indexed by
 * list row and wires the row's press, release and click callbacks; itemUpdate and OnEnable then
 * fill rows from parameMane. Content indices are mapped to skill ids through contentZyunban before
 * any lookup by skill id. Pressing a row shows a next-level preview, and releasing it starts an
 * off-timer that Update counts down to restore the current view. A separate half-second tick
 * rechecks every level-up button against the coin balance.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListHeroContentMane : ExtendsListContentMane {

	// ==============================================
	// 共有情報
	// ==============================================
	public ParameMane parameMane;
	public MainParameMana mainParaMana;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;

	// ==============================================
	// Content内のパーツ
	// ==============================================

	private GameObject[] goHero; 					//勇者用
	private GameObject[] goSkill; 					//スキル用
	private Image[] contentImage;
	private Image[] buttonLVUPImage;				//レベルアップButton背景板部分
	private Image[] kasenImage;
	private Button[] buttonLVUP;
	private Button buttonLVUP10;
	private Button buttonLVUP100;
	private Image[] imageLVUP;	
	private Image[] imageBack;
	private Image[] imageIcon;
	private Image[] bikkuriIcon;

	private Text[] textLV;
	private Text[] textHP;
	private Text[] textATK;
	private Text[] textSPEED;

	private Text[] textCost;				//コスト値
	private Text[] textLvUpTitle;

	private Text[] textName; 			//スキル名
	private Text[] textSetumei; 			//スキル説明
	private Text[] textZyouken; 			//スキル条件
	private Text[] textGenzai; 			//スキル現在
	private Text[] textAtai; 				//スキル現在値

	private Text[] textPHP;
	private Text[] textPATK;
	private Text[] textPSPEED;

	// ==============================================
	// 動作中情報
	// ==============================================
	private bool[] nextStatOn;
	/// <summary>
	/// Per row: nextStatOn marks a row showing the preview, and nextStatOffTime is the seconds left
	/// before Update restores it. Zero or below means no countdown, which is the state while the
	/// row is held.
	/// </summary>
	private float[] nextStatOffTime;


	// ==============================================
	// 固定データ
	// ==============================================
	private Color[] backC 		= new Color[]{new Color(144.0f/255.0f, 178.0f/255.0f, 144.0f/255.0f),new Color(133.0f/255.0f, 164.0f/255.0f, 195.0f/255.0f),new Color(220.0f/255.0f, 145.0f/255.0f, 100.0f/255.0f)};
	/// <summary>
	/// backC and backbackC are indexed by a skill's backColor, so that value must be 0 to 2; the
	/// hero row uses backbackC[1].
	/// </summary>
	private Color[] backbackC 	= new Color[]{new Color(105.0f/255.0f, 120.0f/255.0f, 107.0f/255.0f),new Color(104.0f/255.0f, 116.0f/255.0f, 135.0f/255.0f),new Color(176.0f/255.0f, 94.0f/255.0f, 70.0f/255.0f)};
	/// <summary>
	/// Maps a scroll content index to the skill id passed to parameMane, e.g. content 3 becomes id
	/// 12 and content 7 becomes id 10; index 0 stays 0, the hero.
	/// </summary>
	private int[] contentZyunban = new int[]{0,1,2,12,3,4,5,10,6,7,8,9, 11};

	/// <summary>
	/// updtime is the time since the last button refresh; nextStatOnTime accumulates time for the
	/// off-timer tick. Both are shared by all rows.
	/// </summary>
	float updtime;
	float nextStatOnTime;

	/// <summary>
	/// Must run before itemUpdate, OnEnable and Update touch the arrays; every array is sized to
	/// the pooled row count, not the item count.
	/// </summary>
	public override void setContentList(GameObject[] contentList){
		this.contentList = contentList;
		int contentListLen = contentList.Length;

		goHero = new GameObject[contentListLen];
		goSkill = new GameObject[contentListLen];
		contentImage = new Image[contentListLen];	
		buttonLVUPImage = new Image[contentListLen];
		buttonLVUP = new Button[contentListLen];
		kasenImage = new Image[contentListLen];
		imageLVUP = new Image[contentListLen];
		imageBack = new Image[contentListLen];
		imageIcon = new Image[contentListLen];
		bikkuriIcon = new Image[contentListLen];


		textName = new Text[contentListLen]; 		//スキル名
		textLV = new Text[contentListLen]; 		//レベル
		textHP = new Text[contentListLen];
		textATK = new Text[contentListLen];
		textSPEED = new Text[contentListLen];

		textPHP = new Text[contentListLen];
		textPATK = new Text[contentListLen];
		textPSPEED = new Text[contentListLen];
		
		textSetumei = new Text[contentListLen]; 	//スキル説明
		textZyouken = new Text[contentListLen]; 	//スキル条件
		textGenzai = new Text[contentListLen]; 	//スキル現在
		textAtai = new Text[contentListLen]; 	//スキル現在値

		textCost = new Text[contentListLen]; 	//コスト値
		textLvUpTitle = new Text[contentListLen];

		nextStatOn = new bool[contentListLen];
		nextStatOffTime = new float[contentListLen];


		for(int i=0;i<contentListLen; i++){
			GameObject content = contentList[i];

			HeroListContent l = content.GetComponent<HeroListContent>();
			goHero[i] = l.hero;
			goSkill[i] = l.skill;
			contentImage[i] = l.contentImage;
			buttonLVUPImage[i] = l.buttonLVUPImage;
			kasenImage[i] = l.kasenImage;
			imageLVUP[i] = l.imageLVUP;

			bikkuriIcon[i] = l.bikkuriIcon;

			buttonLVUP[i] = l.buttonLVUP;
			// The x10 and x100 buttons are single shared fields, so only row 0's copies are cached
			// and wired.
			if(i==0){
				buttonLVUP10 = l.buttonLVUP10;
				buttonLVUP100 = l.buttonLVUP100;
			}
			imageIcon[i] = l.imageIcon;
		
			//スクロールなどのボタン
			ButtonScriptUpDownExit rowButton = content.GetComponent<ButtonScriptUpDownExit>();
			rowButton.buttonId = i;
			rowButton.up = new ButtonScriptUpDownExit.upFunc(buttonUp);
			rowButton.down = new ButtonScriptUpDownExit.downFunc(buttonDown);

			ButtonScriptUpDownClick lvUpButton = l.buttonCLVUP;
			lvUpButton.buttonId = i;
			lvUpButton.up = new ButtonScriptUpDownClick.upFunc(buttonUp);
			// Pressing the level-up button acts as a row press, so the preview is shown before the
			// click levels up.
			lvUpButton.down = new ButtonScriptUpDownClick.downFunc(lvUpButtonDown);
			lvUpButton.click = new ButtonScriptUpDownClick.clickFunc(buttonClick);

			if(i==0){
				ButtonScriptUpDownClick lvUp10Button = l.buttonCLVUP10;
				ButtonScriptUpDownClick lvUp100Button = l.buttonCLVUP100;
				lvUp10Button.buttonId = lvUp100Button.buttonId = i;
				lvUp10Button.up = lvUp100Button.up = new ButtonScriptUpDownClick.upFunc(buttonUp);
				lvUp10Button.down = lvUp100Button.down = new ButtonScriptUpDownClick.downFunc(lvUpButtonDown);
				lvUp10Button.click = new ButtonScriptUpDownClick.clickFunc(button10Click);
				lvUp100Button.click = new ButtonScriptUpDownClick.clickFunc(button100Click);
			}

			imageBack[i] = l.imageBack;	

			textName[i] = l.textName; 		//スキル名
			textLV[i] = l.textLV; 		//レベル
			textHP[i] = l.textHP;
			textATK[i] = l.textATK;
			textSPEED[i] = l.textSPEED;

			textPHP[i] = l.textPHP;
			textPATK[i] = l.textPATK;
			textPSPEED[i] = l.textPSPEED;
			
			textSetumei[i] = l.textSetumei; 	//スキル説明
			textZyouken[i] = l.textZyouken; 	//スキル条件
			textGenzai[i] = l.textGenzai; 	//スキル現在
			textAtai[i] = l.textAtai; 	//スキル現在値

			textCost[i] = l.textCost; 	//コスト値
			textLvUpTitle[i] = l.textLvUpTitle;

			// Chinese locales get smaller description and value text, with tighter line spacing.
			if(L.getContry()==eContry.zh_CN ||
				L.getContry()==eContry.Zh_TW){
				textSetumei[i].fontSize -= 2;
				textSetumei[i].lineSpacing -= 0.15f;
				textAtai[i].fontSize -= 3;
			}
		}
		// The item count is one less than contentZyunban's length, which gives 12.
		uiScrollC.setItemTimes(contentZyunban.Length-1);
	}

	/// <summary>
	/// Clears the preview flag and redraws the row with current values; for the hero,
	/// setHeroTextButtonUpdate also blanks the plus texts.
	/// </summary>
	private void currentStatOnFunc(int listID){
		nextStatOn[listID] = false;
		int contentID = uiScrollC.getContentIDFromListID(listID);

		if(contentID==0){
			//勇者
			dataMyPrame m = parameMane.getHeroLvUpStat();
			setHeroTextButtonUpdate(listID, contentID, m);
		}else{
			//スキル
			setSkillTextButtonUpdate(listID, contentID);
		}
	}

	/// <summary>
	/// The hero preview fills only the plus texts with the gap between the current and the
	/// next-level stats; the skill preview redraws the row from parameters one level ahead.
	/// </summary>
	private void nextStatOnFunc(int listID){
		int contentID = uiScrollC.getContentIDFromListID(listID);

		if(contentID==0){
			//勇者
			dataMyPrame m = parameMane.getHeroLvUpStat();
			setHeroTextButtonDown(listID, m, parameMane.getHeroLvUpStat(m.lv+1, false));
		}else{
			//スキル
			setSkillTextButtonUpdate(listID, contentID, true);
		}
		nextStatOn[listID] = true;
	}

	/// <summary>
	/// Release starts a one-second countdown. Update subtracts its accumulated tick time and
	/// restores the current view once the value drops to zero or below.
	/// </summary>
	public void buttonUp(int listID){
		uiScrollC.buttonUp();

		nextStatOnFunc(listID);
		nextStatOffTime[listID] = 1.0f;
	}

	
	/// <summary>
	/// The off-timer is cleared here, so the preview stays while the button is held.
	/// </summary>
	public void buttonDown(int listID){
		uiScrollC.buttonDown();
		nextStatOnFunc(listID);
		nextStatOffTime[listID] = 0.0f;
	}

	public void lvUpButtonDown(int listID){
		buttonDown(listID);
	}

	/// <summary>
	/// Clicks are ignored while lvUpButtonUpd2 has the button disabled, so the purchase sound plays
	/// only on an attempt.
	/// </summary>
	public void buttonClick(int listID){
		if(!buttonLVUP[listID].interactable){
			return;
		}

		lvup(listID);
		SE.buy ();
	}

	public void button10Click(int listID){
		if(!buttonLVUP10.interactable){
			return;
		}

		int contentID = uiScrollC.getContentIDFromListID(listID);
		SkillParame t = parameMane.getSkillParame(contentID);
		int lv = t.lv;
		// Levels up to the next multiple of ten: lv 23 gives 7 steps to 30, while lv 30 gives a
		// full 10.
		int times = 10-lv%10;

		lvupHeroXX(listID, times);
		SE.buy ();
	}

	public void button100Click(int listID){
		if(!buttonLVUP100.interactable){
			return;
		}

		int contentID = uiScrollC.getContentIDFromListID(listID);
		SkillParame t = parameMane.getSkillParame(contentID);
		int lv = t.lv;
		// Same rule for hundreds: lv 145 gives 55 steps to 200.
		int times = 100-lv%100;
		
		lvupHeroXX(listID, times);
		SE.buy ();
	}

	/// <summary>
	/// Repeats heroSkillLVUP until the count is used up or a call returns -1; the row is redrawn
	/// and bounced only if at least one step succeeded.
	/// </summary>
	private void lvupHeroXX(int listID, int times){

		int contentID = uiScrollC.getContentIDFromListID(listID);
		contentID = contentZyunban[contentID];
		bool isLvUp=false;
		for(int i=0; i<times; i++){
			int t = parameMane.heroSkillLVUP(contentID);
			if(t!=-1){
				isLvUp=true;
			}else{
				break;
			}
		}

		if(isLvUp){
			currentStatOnFunc(listID);
			TweenSXY.Add(contentList[listID], 0.15f, 1.0f).From(1.035f).Delay(0.1f);
		}
	}

	private void lvup(int listID){

		int contentID = uiScrollC.getContentIDFromListID(listID);
		contentID = contentZyunban[contentID];

		// Id 11 is never levelled up here; it only opens a confirmation whose yes-callback is
		// mainParaMana.skillReset.
		if(contentID==11){
			//次のダンジョンに進む
			mainParaMana.windowUIMana.onYesNoWindow(L.g("新しいダンジョンに移動する"), L.g("装備アイテムとクリスタルを引き継ぎ"), L.g("はい"), L.g("閉じる"), new YesNoWindow.yesFunc(mainParaMana.skillReset));
			return;
		}

		// A result of -1 means no level-up happened; a result of 1 makes every skill row in view
		// redraw.
		int r = parameMane.heroSkillLVUP(contentID);

		if(r!=-1){
			//text更新
			TweenSXY.Add(contentList[listID], 0.15f, 1.0f).From(1.035f).Delay(0.1f);
			currentStatOnFunc(listID);

			if(r==1){
				//スキル解放
				for (int i = 0, len = contentList.Length; i < len; ++i) {
					int t = uiScrollC.getContentIDFromListID(i);
					if(t !=0){
						setSkillTextButtonUpdate(i, t);
					}
				}
			}else if(contentID==2){
				//スキル2解放
				for (int i = 0, len = contentList.Length; i < len; ++i) {
					int t = uiScrollC.getContentIDFromListID(i);
					if(contentZyunban[t]==12){
						setSkillTextButtonUpdate(i, t);
					}
				}
			}
		}
	}


	/// <summary>
	/// Fills a pooled row for contentID. Index 0 shows the hero panel, and any other index shows
	/// the skill panel, with the level-up plate moved to the matching height.
	/// </summary>
	public override void itemUpdate(GameObject content, int listID, int contentID){

		if(contentID== 0){
			contentImage[listID].color = backbackC[1];

			goHero[listID].SetActive(true);
			goSkill[listID].SetActive(false);

			dataMyPrame m = parameMane.getHeroLvUpStat();
			setHeroTextButtonUpdate(listID, contentID, m);

			Vector3 v = buttonLVUPImage[listID].transform.localPosition;
			v.y = -45;
			buttonLVUPImage[listID].transform.localPosition = v;
		}else{
			goHero[listID].SetActive(false);
			goSkill[listID].SetActive(true);

			setSkillTextButtonUpdate(listID, contentID);

			Vector3 v = buttonLVUPImage[listID].transform.localPosition;
			v.y = -90;
			buttonLVUPImage[listID].transform.localPosition = v;
		}
		// The icon sprite is indexed by the unmapped content index, while parameter lookups use
		// the mapped id.
		imageIcon[listID].sprite = skillTounokakeraGraMane.skill[contentID];
	}

	/// <summary>
	/// Redraws every row when the panel is shown again, and does nothing until setContentList has
	/// run.
	/// </summary>
	public void OnEnable(){

		if(contentList==null){
			return;
		}

		for (int i = 0, len = contentList.Length; i < len; ++i) {
			
			int contentID = uiScrollC.getContentIDFromListID(i);
			if(contentID==0){
				dataMyPrame m = parameMane.getHeroLvUpStat();
				setHeroTextButtonUpdate(i, contentID, m);
			}else{
				setSkillTextButtonUpdate(i, contentID);
			}
		}
	}


	/**
	 *　ボタンの有効無効状態をheroの動きとは無関係に更新する
	 */
	private void lvUpButtonUpd(){
		if(contentList==null) return;

		for (int listID = 0, len = contentList.Length; listID < len; ++listID) {
			
			int k = uiScrollC.getContentIDFromListID(listID);
			// Each row is mapped through contentZyunban so that the check uses that skill's own
			// cost.
			int contentID = contentZyunban[k];
			SkillParame t = parameMane.getSkillParame(contentID);
			lvUpButtonUpd2(listID, t);
		}
	}

	/// <summary>
	/// Sets the cost text, alert icon, button interactivity and title for one row from t. It runs
	/// from the half-second tick and at the end of every row redraw.
	/// </summary>
	private void lvUpButtonUpd2(int listID, SkillParame t){

		double cost = t.coinNextCost;
		string costText = string.Empty;
		
		// canAfford is true when the coins cover the next cost. When they don't, the cost is shown in
		// red and the alert icon is hidden.
		bool canAfford = mainParaMana.coinIsUP(cost);
		if(!canAfford){
			
			costText = "<color=#933b37>" + L.Tani(cost) +"</color>";
			bikkuriIcon[listID].enabled = false;
		}else{
			
			costText = L.Tani(cost);
			
			// The alert appears only at the starting level, which is 1 for the hero and 0 for
			// skills, and never for id 11.
			if(t.lv == 0+(t.contentID==0?1:0) && t.contentID!=11){
				bikkuriIcon[listID].enabled = true;
			}else{
				bikkuriIcon[listID].enabled = false;
			}
		}

		if(t.contentID == 0){
			//勇者
			buttonLVUP[listID].interactable = canAfford;
			// The x10 button appears once the hero is past level 10 and the x100 button once past
			// 40; after that both follow affordability.
			if(t.lv<=10){
				buttonLVUP10.targetGraphic.gameObject.SetActive(false);
				buttonLVUP10.interactable = false;
			}else{
				buttonLVUP10.targetGraphic.gameObject.SetActive(true);
				buttonLVUP10.interactable = canAfford;
			}

			if(t.lv<=40){
				buttonLVUP100.targetGraphic.gameObject.SetActive(false);
				buttonLVUP100.interactable = false;
			}else{
				buttonLVUP100.targetGraphic.gameObject.SetActive(true);
				buttonLVUP100.interactable = canAfford;
			}

			textLvUpTitle[listID].text = L.g("レベルアップ");
		}else if(t.setumei!=string.Empty){
			//スキル

			if(t.maxlv==0){
				//無限スキル
				buttonLVUP[listID].interactable = parameMane.skillZyouken(t) && canAfford;
				textLvUpTitle[listID].text = L.g("レベルアップ");
			}else{
				// With maxlv 5, the button stays active through lv 3; at lv 4 the row reads as
				// maximum and the cost is cleared.
				if(t.lv<t.maxlv-1){
					//最大レベルまでまだ行ける
					//有条件スキル
					buttonLVUP[listID].interactable = parameMane.skillZyouken(t) && canAfford;
					textLvUpTitle[listID].text = L.g("レベルアップ");
				}else{
					//最大レベル 処理とめる
					costText = string.Empty;
					buttonLVUP[listID].interactable = false;
					textLvUpTitle[listID].text = L.g("最大レベル");
				}
			}
		}else{
			//不明
			buttonLVUP[listID].interactable = false;
			// A skill with an empty description gets a disabled button, with its cost and title in
			// translucent grey.
			costText = "<color=#40404099>" + L.Tani(cost) +"</color>";
			textLvUpTitle[listID].text = "<color=#40404099>"+L.g("レベルアップ")+"</color>";
		}
		textCost[listID].text = costText;
	}

	/// <summary>
	/// Speed is stored in hundredths, so 250 shows as 2.50. The plus texts are blanked here, and
	/// this is how releasing the hero row ends its preview.
	/// </summary>
	private void setHeroTextButtonUpdate(int listID, int contentID, dataMyPrame t){
		textName[listID].text = L.g("勇者");

		textLV[listID].text = t.lv+"";
		textHP[listID].text = L.Tani(t.hp) +"";
		textATK[listID].text = L.Tani(t.atk) +"";
		textSPEED[listID].text = (t.speed/100.0f).ToString("N2") +"";

		textPHP[listID].text = textPATK[listID].text = textPSPEED[listID].text = "";			//プラス表示

		// The button state comes from the skill parameters of mapped id 0, not from the hero stat
		// object.
		contentID = contentZyunban[contentID];
		SkillParame s = parameMane.getSkillParame(contentID);
		lvUpButtonUpd2(listID, s);
		imageIcon[listID].color = Color.white;
	}


	/// <summary>
	/// Each stat shows a plus sign and the gap from t to t2, highlighted when the value changes.
	/// For example, hp 120 to 135 gives a highlighted gap of 15.
	/// </summary>
	private void setHeroTextButtonDown(int listID, dataMyPrame t, dataMyPrame t2){
		
		string k = "+" + L.Tani(t2.hp-t.hp) +"";
		if(t.hp!=t2.hp){
			k = "<color=#66DDFF>"+k+"</color>";
		}else{
			k = "<color=#FFFFFF>"+k+"</color>";
		}
		textPHP[listID].text = k;

		k = "+" + L.Tani(t2.atk-t.atk) +"";
		if(t.atk!=t2.atk){
			k = "<color=#66DDFF>"+k+"</color>";
		}else{
			k = "<color=#FFFFFF>"+k+"</color>";
		}
		textPATK[listID].text = k;

		k = "+" + ((t2.speed-t.speed)/100.0f).ToString("N2") +"";
		if(t.speed!=t2.speed){
			k = "<color=#66DDFF>"+k+"</color>";
		}else{
			k = "<color=#FFFFFF>"+k+"</color>";
		}
		textPSPEED[listID].text = k;
		

	}

	/// <summary>
	/// contentID arrives as a content index and is mapped here; the level text shows the current
	/// level even during a preview.
	/// </summary>
	private void setSkillTextButtonUpdate(int listID, int contentID, bool nextOn=false){
		//レベル文字設定
		string lvText;
		string genzaiText="";
		contentID = contentZyunban[contentID];
		lvText = parameMane.heroSkillLV[contentID]+"";
		textLV[listID].text = lvText;

		//本文を作る
		SkillParame l = parameMane.getSkillParame(contentID, nextOn?1:0);

		string setumeiText = string.Empty;
		int backColor = 0;
		// A preview of a skill already at its cap falls back to the normal display.
		if(nextOn){
			if(l.maxlv!=0 && l.lv>=l.maxlv){
				nextOn = false;
			}
		}

		// maxLvMachika is true from one step before the cap, e.g. lv 4 with maxlv 5, and
		// suppresses both the condition text and the preview highlight.
		bool maxLvMachika = false;
		if(l.maxlv!=0 && l.lv>=l.maxlv-1){
			maxLvMachika = true;
		}

		backColor = l.backColor;
		textName[listID].text = l.name;
		setumeiText = l.setumei;
		genzaiText = l.prmae;

		if(!nextOn){
			// The condition text is left unchanged during a preview, and it is tinted when
			// skillZyouken reports the condition unmet.
			if(l.zyoukeni1!=0 && l.zyouken!=string.Empty && !maxLvMachika){
				kasenImage[listID].enabled = true;
				if(!parameMane.skillZyouken(l)){
					textZyouken[listID].text = "<color=#FF8888>"+l.zyouken+"</color>";
				}else{
					textZyouken[listID].text = l.zyouken;
				}
			}else{
				kasenImage[listID].enabled = false;
				textZyouken[listID].text = "";
			}
	
		}

		contentImage[listID].color = backbackC[backColor];
		imageBack[listID].color = backC[backColor];

		// With an empty description, the icon is blacked out and the current-value texts are
		// cleared.
		if(setumeiText != string.Empty){
			if(nextOn && !maxLvMachika){
				if(genzaiText != string.Empty){
					textGenzai[listID].text = L.g("レベルアップ");
				}else{
					textGenzai[listID].text = "";
				}
				textAtai[listID].text = "<color=#66DDFF>"+genzaiText+"</color>";
			}else{
				if(genzaiText != string.Empty){
					textGenzai[listID].text = L.g("現在");
				}else{
					textGenzai[listID].text = "";
				}
				textAtai[listID].text = genzaiText;
			}
			imageIcon[listID].color = Color.white;
		}else{
			imageIcon[listID].color = Color.black;
			textGenzai[listID].text = textAtai[listID].text = "";
		}

		textSetumei[listID].text = setumeiText;
		// During a preview, the button still reflects the current-level parameters, so cost and
		// availability do not shift while the row is held.
		if(!nextOn){
			lvUpButtonUpd2(listID, l);
		}else{
			lvUpButtonUpd2(listID, parameMane.getSkillParame(contentID));
		}
	}

	void Update () {

		//最小化UPD処理
		updtime+=Time.deltaTime;
		// Every half second all buttons are rechecked, so affordability follows the coin balance
		// even when no row is touched.
		if(updtime >= 0.50f){
			updtime = 0.0f;
			lvUpButtonUpd();
		}

		nextStatOnTime+=Time.deltaTime;
		// Roughly every 0.8 seconds, rows with a running off-timer lose the elapsed time; rows
		// being held have a timer of zero and are skipped.
		if(nextStatOnTime > 0.80f){
			for (int listID = 0, len = contentList.Length; listID < len; ++listID) {
				
				if(!nextStatOn[listID] || nextStatOffTime[listID]<=0.0f) continue;
				nextStatOffTime[listID] -= nextStatOnTime;
				//ボタンから離されたので通常表示に戻す
				if(nextStatOffTime[listID]>0.0f){
				}else{
					currentStatOnFunc(listID);
				}
			}
			nextStatOnTime = 0.0f;
		}
	}
}
