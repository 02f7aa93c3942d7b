using UnityEngine;

/// <summary>
/// 兵士・勇者の lv ごとのパラメーター (ParameMane が計算して渡す)。勇者は id = -1。
/// </summary>
public class dataMyPrame {

	public int id;
	public string name;
	public int lv;
	public int graID;

	public double hp;
	public double atk;
	public float speed;
	//兵士の出現間隔(秒)
	public float addTime;
	//次のlvまでのコイン
	public double coinNextCost;
}
