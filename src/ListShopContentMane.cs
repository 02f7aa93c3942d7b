/*
 * Drives a scrolling shop list. setContentList caches each row's UI parts from its ShopListContent
 * and wires the pointer callbacks for the row and its buy button by row index. itemUpdate and the
 * refresh methods then fill each row from shopParameMane data for the content ID that the scroller
 * maps to that row. Content IDs up to 2 are bought with crystals through mainParaMana, 3 opens a
 * support window, and 4 and above go to storeAndroidFunc with the ID shifted down by 4.
 * storeLoadStart and startLoadEnd switch every buy button off and back on around a store load.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListShopContentMane : ExtendsListContentMane {
	public ShopParameMane shopParameMane;
	public MainParameMana mainParaMana;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;
	public StoreAndroidFunc storeAndroidFunc;
	public StoreIOSFunc storeIOSFunc;
	public MyManager myManaC;
	public MainGameUI mainUIC;

	private ButtonScriptUpDownClick[] buttonCLVUP;
	private Button[] buttonLVUP;
	private Image[] buttonIcon;
	private Image[] imageIcon;
	private RectTransform[] imageIconRT;
	private Text[] textName;
	private Text[] textSetumei;
	private Text[] textCost;
	private Text[] textLvUpTitle;
	
	private int seigenID;

	/// <summary>
	/// The UI arrays are sized to the row count and indexed by row (list) ID, not content ID. Every
	/// row needs ShopListContent and ButtonScriptUpDownExit components, since a missing one makes
	/// GetComponent return null and the assignments below throw.
	/// </summary>
	public override void setContentList(GameObject[] contentList) {
		this.contentList=contentList;

		int contentListNum=contentList.Length;
		buttonLVUP=new Button[contentListNum]; 
		buttonIcon=new Image[contentListNum];
		imageIcon=new Image[contentListNum];
		imageIconRT=new RectTransform[contentListNum];
		textName=new Text[contentListNum];
		textSetumei=new Text[contentListNum];
		textCost=new Text[contentListNum];
		textLvUpTitle=new Text[contentListNum];
		
		for(int i=0;i<contentListNum;i++) {
			GameObject content=contentList[i];
			ShopListContent c=content.GetComponent<ShopListContent>();
			buttonLVUP[i]=c.buttonLVUP;
			buttonIcon[i]=c.buttonIcon;
			imageIcon[i]=c.imageIcon;
			imageIconRT[i]=c.imageIconRT;
			
			ButtonScriptUpDownExit rowButton=content.GetComponent<ButtonScriptUpDownExit>();
			// The row and its buy button both report only their row index, so every handler gets a
			// list ID and must map it to a content ID through uiScrollC.
			rowButton.buttonId=i;
			rowButton.up=buttonUp;
			rowButton.down=buttonDown;
	
			ButtonScriptUpDownClick b=c.buttonCLVUP;
			b.buttonId=i;
			b.up=buttonUp;
			// Pressing the buy button also forwards the press to the scroller, just as pressing
			// the row does.
			b.down=lvUpButtonDown;
			b.click=buttonClick;
			
			textName[i]=c.textName;
			textSetumei[i]=c.textSetumei;
			textCost[i]=c.textCost;
			textLvUpTitle[i]=c.textLvUpTitle;	
		}
		
		uiScrollC.setItemTimes(8);
		seigen();
	}

	public void buttonUp(int listID) {
		uiScrollC.buttonUp();
	}

	public void buttonDown(int listID) {
		uiScrollC.buttonDown();
	}

	public void lvUpButtonDown(int listID) {
		buttonDown(listID);
	}

	/// <summary>
	/// The confirm sound plays after lvup whether or not the purchase went through.
	/// </summary>
	public void buttonClick(int listID) {
		lvup(listID);
		SE.ok();
	}

	public void seigen() {
	}

	/// <summary>
	/// Routing example: content 1 while isSkillDowahuOn is true shows a warning and returns.
	/// Content 2 with enough crystals deducts daiyaCost and levels it up. Content 5 calls
	/// storeAndroidFunc.buy(1).
	/// </summary>
	private void lvup(int listID) {
		int contentID=uiScrollC.getContentIDFromListID(listID);
		ShopParame p=shopParameMane.getData(contentID);
		if(contentID<=2) {
			if(contentID==1 && myManaC.isSkillDowahuOn()){
				mainUIC.setKeikoku(L.g("使用中です"));
				return;
			}
			
			// Crystals are deducted only after crystalIsUP confirms the balance covers daiyaCost.
			bool b=mainParaMana.crystalIsUP(p.daiyaCost);
			if(b) {
				mainParaMana.setCrystalP(-p.daiyaCost,-1);
				shopParameMane.lvUP(contentID);
			}
			// Runs whether or not the purchase happened. Only rows with content up to 2 depend on
			// the crystal balance, so only those are redrawn.
			lvUpButtonUpd_daiyaKounyuUpd();
		}else if(contentID<=3) {//期間限定応援
			mainParaMana.windowUIMana.optionOuenFromShop();			
		}else {//お金関連のやつ
			storeAndroidFunc.buy(contentID-4);
		}
	}

	/// <summary>
	/// Sprite and scale are looked up by content ID, while the UI arrays are indexed by list ID.
	/// </summary>
	public override void itemUpdate(GameObject content,int listID,int contentID){
		imageIcon[listID].sprite=skillTounokakeraGraMane.shop[contentID];
		float s=skillTounokakeraGraMane.shopScale[contentID];
		imageIconRT[listID].localScale=new Vector3(s,s,1);
		
		ShopParame para=shopParameMane.getData(contentID);
		setTextButtonUpdate(listID,contentID,para);
	}
	
	/// <summary>
	/// Redraws every row when the panel is shown again, so costs and button states match the
	/// current crystal balance.
	/// </summary>
	public void OnEnable() {
		lvUpButtonUpd();
	}

	public void lvUpButtonUpd() {
		// Does nothing before setContentList has run or while the object is inactive in the
		// hierarchy.
		if(contentList==null||!gameObject.activeInHierarchy)
			return;
			
		int contentListNum=contentList.Length;
		for(int i=0;i<contentListNum;i++) {
			int contentID=uiScrollC.getContentIDFromListID(i);
			ShopParame para=shopParameMane.getData(contentID);
			setTextButtonUpdate(i,contentID,para);
		}
	}
	public void lvUpButtonUpd_daiyaKounyuUpd() {
		if(contentList==null||!gameObject.activeInHierarchy)
			return;
			
		int contentListNum=contentList.Length;
		for(int i=0;i<contentListNum;i++) {
			int contentID=uiScrollC.getContentIDFromListID(i);
			if(contentID<=2) {
				ShopParame para=shopParameMane.getData(contentID);
				setTextButtonUpdate(i,contentID,para);
			}
		}
	}

	private void lvUpButtonUpd2(int listID,ShopParame t) {
	}

	/// <summary>
	/// Sets Button.enabled rather than interactable, so the affordability state from
	/// setTextButtonUpdate is kept and applies again once startLoadEnd re-enables the buttons.
	/// buttonLVUP is null until setContentList has run.
	/// </summary>
	public void storeLoadStart() {
		int buttonLVUPLen=buttonLVUP.Length;
		for(int i=0;i<buttonLVUPLen;i++) {
			buttonLVUP[i].enabled=false;
		}
	}
	
	public void startLoadEnd() {
		int buttonLVUPLen=buttonLVUP.Length;
		for(int i=0;i<buttonLVUPLen;i++) {
			buttonLVUP[i].enabled=true;
		}
	}

	/// <summary>
	/// There are three row layouts. Content up to 2 shows the crystal cost and crystal icon with a
	/// buy title, and its button works only when affordable. Content 3 shows no cost and a support
	/// title. Content 4 and above shows the store price string strCost with a buy title.
	/// </summary>
	private void setTextButtonUpdate(int listID,int contentID,ShopParame t) {
		textName[listID].text=t.name;
		textSetumei[listID].text=t.setumei;
		if(contentID<=2){
			if(mainParaMana.crystalIsUP(t.daiyaCost)) {
				buttonLVUP[listID].interactable=true;
				textCost[listID].text="<color=#933b37>"+t.daiyaCost+"</color>";
			}else {
				buttonLVUP[listID].interactable=false;
				textCost[listID].text=t.daiyaCost+string.Empty;
			}
			textCost[listID].text=t.daiyaCost+string.Empty;
			buttonIcon[listID].enabled=true;
			textLvUpTitle[listID].text=L.g("購入");
		}else if(contentID<=3){
			buttonLVUP[listID].interactable=true;
			textCost[listID].text=string.Empty;
			buttonIcon[listID].enabled=false;
			textLvUpTitle[listID].text=L.g("応援");
		}else {
			buttonLVUP[listID].interactable=true;
			textCost[listID].text=t.strCost+string.Empty;
			buttonIcon[listID].enabled=false;
			textLvUpTitle[listID].text=L.g("購入");
		}
		lvUpButtonUpd2(listID,t);
	}
	
}
