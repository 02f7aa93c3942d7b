using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Items by id (data/DataItem.csv): the level cap (0 for none), the drop weights, the bonus per
/// level (plusPara) and its growth per level (plusPara2), and the unit shown after the value.
/// </summary>
public class DataItem : ScriptableObject {
	public List<Param> param = new List<Param>();

	[System.Serializable]
	public class Param {
		public int max;
		public float droprank;
		public float droprank2;
		public float plusPara;
		public float plusPara2;
		public string prameAfterStr;
	}
}
