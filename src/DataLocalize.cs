using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Translations in three sheets (data/DataLocalize.0.csv to .2.csv): 0 the texts L.g looks up,
/// 1 the soldier names, 2 the item names and descriptions. One column per language number of L.
/// </summary>
public class DataLocalize : ScriptableObject {
	public List<Sheet> sheets = new List<Sheet>();

	[System.Serializable]
	public class Sheet {
		public string name = string.Empty;
		public List<Param> list = new List<Param>();
	}

	[System.Serializable]
	public class Param {
		public string key;
		public string jp;
		public string en;
		public string zh;
		public string zhtw;
		public string ko;
		public string es;
		public string id;
	}
}
