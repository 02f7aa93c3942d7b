/*
 * SkillParame carries one skill's numbers and texts; TounoHousekiParame fills the texts by content
 * id, where only id 2 gets a name and description and every other id stays empty with backColor 0.
 */
using UnityEngine;

public class SkillParame {

	public int contentID;
	public int lv;
	public int maxlv;
	public float i1;
	public float i2;

	public int zyoukeni1;
	
	public double coinNextCost;
	public int backColor;
	
	public string name;
	public string setumei;
	public string prmae;
	public string zyouken;

	/// <summary>
	/// Sets the numeric fields and returns this for chaining; i2 defaults to -1 and coin, zyoukeni1
	/// and maxlv to 0. The texts are left for setSkillStrData.
	/// </summary>
	public SkillParame setPrame(int contentID, int lv, float i1, float i2 = -1,double coin = 0,int zyoukeni1 = 0,int maxlv = 0){
		this.contentID = contentID;
		this.lv = lv;
		this.i1 = i1;
		this.i2 = i2;
		
		this.zyoukeni1 = zyoukeni1;
		
		this.maxlv = maxlv;
		coinNextCost = coin;

		return this;
	}
}

public class TounoHousekiParame : MonoBehaviour {
	
	
	void Awake () {
		
	}
	
	void Start () {
		
	}
	
	
	/// <summary>
	/// Always writes all five fields, so texts left from an earlier id are overwritten with empty
	/// strings.
	/// </summary>
	void setSkillStrData(SkillParame t){
		int backColor = 0;
		int id = t.contentID;
		
		string name = string.Empty;
		string setumei = string.Empty;
		string prmae = string.Empty;
		string zyouken = string.Empty;
		
		
		if (id == 0) {
		} else if (id == 1) {
		} else if (id == 2) {
			name = "階段" ;
			setumei = "階段の登る速度が増加";
		} else if (id == 3) {
		} else if (id == 4) {
		} else if (id == 5) {
		} else if (id == 6) {
		}else if (id == 7) {
		}else if (id == 8) {
		}else if (id == 9) {
		}else if (id == 10) {
		}else if (id == 11) {
		}else if (id == 17) {
		}else if (id == 18) {
		}else if (id == 20) {
		}else if (id == 26) {
		}else if (id == 30) {
		}else if (id == 31) {
		}
		t.backColor = backColor;
		t.name = name;
		t.setumei = setumei;
		t.prmae = prmae;
		t.zyouken = zyouken;
	}
	
	
	void Update () {
		
	}
}
