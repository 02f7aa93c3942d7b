using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One row per floor, from floor index 0 (data/DataFloor.csv). Enemy hp, attack and coins are a
/// base value times the floor scale times the scale of the enemy slot (1 to 5).
/// </summary>
public class DataFloor : ScriptableObject {
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param {
		public int EnemyTimes;
		public double BaseCoin;
		public double BaseCoinSc;
		public double CoinSc1;
		public double CoinSc2;
		public double CoinSc3;
		public double CoinSc4;
		public double CoinSc5;
		public double BaseHP;
		public double BaseHpSc;
		public double BaseATK;
		public double BaseAtkSc;
		public double HpSc1;
		public double HpSc2;
		public double HpSc3;
		public double HpSc4;
		public double HpSc5;
		public double AtkSc1;
		public double AtkSc2;
		public double AtkSc3;
		public double AtkSc4;
		public double AtkSc5;
	}
}
