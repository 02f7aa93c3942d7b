using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Soldier types, one row per type in list order (data/DataMy.csv). Name is a key of localization
/// sheet 1 and Gra the number of the "$Actor" sprite sheet; ParameMane turns the base values into
/// stats and costs for each level.
/// </summary>
public class DataMy : ScriptableObject {
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param {
		public int ID;
		public string Name;
		public int Gra;
		public double Hp;
		public double Atk;
		public float Speed;
		public float AddTime;
		public double CoinP1;
		public double CoinP2;
	}
}
