/*
 * Holds references to one shop row's UI parts, which ListShopContentMane reads when caching each
 * row.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopListContent : MonoBehaviour {
	
	public ButtonScriptUpDownClick buttonCLVUP;
	public Button buttonLVUP;
	public Image buttonIcon;
	public Image imageIcon;
	public Text textName;
	public Text textSetumei;
	public Text textCost;

	public Text textLvUpTitle;

	public RectTransform imageIconRT;

}
