/*
 * Fills a recycled scroll list of items from kakeraParameMane, with an icon, name and description
 * per row. The visible extent is limited by a seigen value passed to the scroll controller, and
 * that value is recomputed at setup and whenever the panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ListKakeraContentMane : ExtendsListContentMane {

	public KakeraParameMane kakeraParameMane;
	public SkillTounokakeraGraMan skillTounokakeraGraMane;

	// ==============================================
	// Content内のパーツ
	// ==============================================
	private Image[] imageIcon;
	private RectTransform[] imageIconRT;
	private Text[] textName;
	private Text[] textSetumei;

	public Image soubiSetumeiImage;
	public Text soubiSetumeiText;

	/// <summary>
	/// One less than getItemTimes, so -1 when that returns 0.
	/// </summary>
	private int seigenID;

	public override void setContentList(GameObject[] contentList){
		this.contentList = contentList;
		int contentListLen = contentList.Length;

		imageIcon = new Image[contentListLen];	
		imageIconRT = new RectTransform[contentListLen];
		textName = new Text[contentListLen]; 		//スキル名
		textSetumei = new Text[contentListLen]; 	//スキル説明

		for(int i=0;i<contentListLen; i++){
			GameObject content = contentList[i];

			KakeraListContent l = content.GetComponent<KakeraListContent>();
			imageIcon[i] = l.imageIcon;
			imageIconRT[i] = l.imageIconRT;
			textName[i] = l.textName;
			textSetumei[i] = l.textSetumei;
		}
		// The row count comes from the full item data; seigen then passes the limit to the scroll
		// controller separately.
		uiScrollC.setItemTimes(kakeraParameMane.dataItem.param.Count);
		seigen();
	}

	public void seigen(){
		
		seigenID = kakeraParameMane.getItemTimes()-1;//-1でシアワセ

		// With no items, the explanatory image and text are shown; otherwise both are hidden.
		if(seigenID == -1){
			soubiSetumeiText.enabled = soubiSetumeiImage.enabled = true;
		}else{
			soubiSetumeiText.enabled = soubiSetumeiImage.enabled = false;
		}

		uiScrollC.setSeigenTime(seigenID);
	}


	/// <summary>
	/// Item data is looked up by content index, but the sprite by that item's own itemID.
	/// </summary>
	public override void itemUpdate(GameObject content, int listID, int contentID){

		ItemParame para = kakeraParameMane.getData(contentID);

		imageIcon[listID].sprite = skillTounokakeraGraMane.item[para.itemID];


		setTextButtonUpdate(listID, para);
	}


	public  void OnEnable(){
		seigen();
	}

	/// <summary>
	/// The description and prmae are joined onto two lines.
	/// </summary>
	private void setTextButtonUpdate(int listID, ItemParame t){
		textName[listID].text = t.name;
		textSetumei[listID].text = t.setumei+"\n"+t.prmae;

	}

}
