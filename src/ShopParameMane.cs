/*
 * Builds display data for shop entries and applies their purchases. getData creates a ShopParame
 * for a content id, computing the coin amount for id 0, and setShopStrData fills name, description
 * and cost from that id. lvUP applies entries 0 to 2, and buyCrystal credits a crystal pack.
 * Real-money prices arrive through setStoreCost and stay empty until then.
 */
using UnityEngine;

public class ShopParame : object{
	
	public int contentID;
	public double i1;
	public int daiyaCost;
	public string strCost;
	public string name;
	public string setumei;
	
}

public class ShopParameMane : MonoBehaviour {

	public MainGame mainC;
	public MyManager myManaC;
	public MainParameMana mainParaMana;
	public EnemyFloorManager enemyFloorMane;
	public ZikkouSkillManager zikkouSkillManager;
	public ParameMane parameMana;
	public Effect effect;


	/// <summary>
	/// Price strings in pack order 0 to 4, read by entries 4 to 8; null until setStoreCost is
	/// called.
	/// </summary>
	string[] storeCostStr = null;


	public void setStoreCost(string[] str){
		storeCostStr = str;
	}
	
	/// <summary>
	/// Crystals granted per pack, indexed by store id 0 to 4 and shown by entries 4 to 8.
	/// </summary>
	int[] crystalTimes = new int[]{ 10,65,140,400,660 };
	

	
	void Awake () {
	
	}
	
	void Start () {
	
	}
	
	 
	public void gameStart(){
	}
	



	
	/// <summary>
	/// Ids outside 0 to 8 leave every text empty and cost 0; id 3 also keeps cost 0 and picks its
	/// texts from mainC.si.
	/// </summary>
	void setShopStrData(ShopParame t){
		int id = t.contentID;
		
		string name = string.Empty;
		string setumei = string.Empty;
		string strCost = string.Empty;
		int daiyaCost = 0;
		
		if (id == 0) {
			name = L.g("究極コイン");
			setumei = L.g("[0]のコインを獲得する");
			setumei = setumei.Replace("[0]", L.Tani(t.i1) + string.Empty);
			daiyaCost = 10;
		} else if (id == 1) {
			name = L.g("妖精召喚");
			setumei = L.g("100秒間、妖精を最上階で大量に召喚する");
			dataMyPrame heroStat = parameMana.getHeroLvUpStat ();
			setumei = setumei + "\nHP : " +1 +", " +L.g("攻撃力") +" : " +L.Tani(heroStat.atk * 5d + 1000);
			daiyaCost = 10;
		} else if (id == 2) {
			name = L.g("スキル回復");
			setumei = L.g("全スキルを回復する。");	
			// Cost scales with skill usage: 3 uses give 3 * 4 = 12.
			daiyaCost = zikkouSkillManager.useSkillTimes () * 4;
		} else if (id == 3) {
			if(mainC.si == 0){
				name = L.g("無料 クリスタル");
				setumei = L.g( "アプリを応援でクリスタルプレゼント！");
			}else{
				name = L.g("応援");
				setumei = L.g("面白ければぜ");
			}
		} else if (id == 4) {
			name = L.g("クリスタル [0]個").Replace("[0]",crystalTimes[0] +string.Empty);
			setumei = string.Empty;
			if(storeCostStr != null){
				strCost = storeCostStr[0];
			}
		} else if (id == 5) {
			name = L.g("クリスタル [0]個").Replace("[0]", crystalTimes[1] +string.Empty);
			setumei = L.g("通常より[0]個サービス！").Replace("[0]", "15");
			if(storeCostStr != null){
				strCost = storeCostStr[1];
			}
		} else if (id == 6) {
			name = L.g("クリスタル [0]個").Replace("[0]",crystalTimes[2] +string.Empty);
			setumei = L.g("通常より[0]個サービス！").Replace("[0]", "40");
			if(storeCostStr != null){
				strCost = storeCostStr[2];
			}
		} else if (id == 7) {
			name = L.g("クリスタル [0]個").Replace("[0]",crystalTimes[3] +string.Empty);
			setumei = L.g("通常より[0]個サービス！").Replace("[0]", "130");
			if(storeCostStr != null){
				strCost = storeCostStr[3];
			}
		} else if (id == 8) {
			name = L.g("クリスタル [0]個").Replace("[0]",crystalTimes[4] +string.Empty);
			setumei = L.g("通常より[0]個サービス！").Replace("[0]", "240");
			if(storeCostStr != null){
				strCost = storeCostStr[4];
			}
		}
		
		t.name = name;
		t.setumei = setumei;
		t.daiyaCost = daiyaCost;
		t.strCost = strCost;
	}

	
	public ShopParame getData(int contentID){
		ShopParame r = new ShopParame ();
		r.contentID = contentID;
		if (contentID == 0){
			// The reward grows with the best floor: a getCoin result of 50 gives 50 * 260 + 100000
			// = 113000.
			r.i1 = enemyFloorMane.getCoin (myManaC.bestFloor, 0, false,false) * 260d + 100000d;
		}
		setShopStrData (r);
		return r;
	}

	public void lvUP(int contentID){

		 if (contentID == 0) {
			//コイン
			effect.OnKyuukyokuGetCoin();
			// Recomputes the amount through getData, so the coins granted match the shown figure
			// while bestFloor is unchanged.
			mainParaMana.setCoinP(getData(0).i1);
		} else if (contentID == 1) {
			//ドーピング時間延長　
			myManaC.skillTibiYuusyaOnFunc(0.1f);
		} else if (contentID == 2) {
			//スキル回復
			zikkouSkillManager.allSkillKaihuku();
		}
	}

	public void buyCrystal(int storeId){
		// storeId must be 0 to 4 to index crystalTimes.
		mainParaMana.setCrystalP(crystalTimes[storeId], storeId);
	}
}
