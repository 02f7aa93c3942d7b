using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Monsters by list id (data/DataEnemy.csv): sprite id, counts of its a and b sprites, how a boss
/// floor shows it (Mode b, rb or big), the floors it repeats from (Every1, Every2) and the fixed
/// floors it takes (Kotei1, Kotei2); floors are in steps of five, -1 for none.
/// </summary>
public class DataEnemy : ScriptableObject {
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param {
		public int ID;
		public int a;
		public int b;
		public string Mode;
		public int Every1;
		public int Every2;
		public int Kotei1;
		public int Kotei2;
	}
}
