/*
 * Holds the inspector-assigned parts of one pooled hero or skill list row. ListHeroContentMane
 * reads them once into its per-row arrays and does not keep the component itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class HeroListContent : MonoBehaviour {

	public GameObject hero; 		//勇者用
	public GameObject skill; 		//スキル用

	/// <summary>
	/// Every row's buttonCLVUP is wired, but buttonCLVUP10 and buttonCLVUP100 are read and wired
	/// from the first row only.
	/// </summary>
	public ButtonScriptUpDownClick buttonCLVUP;
	public ButtonScriptUpDownClick buttonCLVUP10;
	public ButtonScriptUpDownClick buttonCLVUP100;

	public Image contentImage;
	public Image buttonLVUPImage;
	public Image kasenImage;

	public Button buttonLVUP;
	public Button buttonLVUP10;
	public Button buttonLVUP100;
	public Image imageLVUP;	
	public Image imageBack;
	public Image imageIcon;
	public Image bikkuriIcon;

	public Text textLV;
	public Text textHP;
	public Text textATK;
	public Text textSPEED;

	public Text textCost;
	public Text textLvUpTitle;

	public Text textName; 			//スキル名
	public Text textSetumei; 		//スキル説明
	public Text textZyouken; 		//スキル条件
	public Text textGenzai; 		//スキル現在
	public Text textAtai; 			//スキル現在値

	public Text textPHP;
	public Text textPATK;
	public Text textPSPEED;
}
