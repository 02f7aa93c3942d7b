/*
 * Holds references to one soldier row's UI parts, which ListSoldierContentMane reads when caching
 * each row. These include the +1, x10 and x100 level buttons with their pointer scripts, the
 * gauge, the icons, the stat texts and the matching preview texts whose names start with P.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoldierListContent : MonoBehaviour {
	
	public ButtonScriptUpDownClick buttonCLVUP;
	public ButtonScriptUpDownClick buttonCLVUP10;
	public ButtonScriptUpDownClick buttonCLVUP100;
	public Button buttonLVUP;
	public Button buttonLVUP10;
	public Button buttonLVUP100;
	public Image contentListGauge;
	public Image imageIcon;
	public Image bikkuriIcon;
	public Text textName;
	public Text textLV;
	public Text textHP;
	public Text textATK;
	public Text textSPEED;
	public Text textAddTime;
	
	public Text textCost;
	public Text textLvUpTitle;
	public Text textPHP;
	public Text textPATK;
	public Text textPSPEED;
	public Text textPAddTime;
}
