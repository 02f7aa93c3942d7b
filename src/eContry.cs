using UnityEngine;

/// <summary>
/// 言語の番号 (L.getContry() の値、-1 は未決定)
/// </summary>
public static class eContry {

	public const int ja = 0;
	public const int en = 1;
	public const int zh_CN = 2;
	public const int Zh_TW = 3;
	public const int ko = 4;
	public const int es = 5;
	public const int id = 6;
}
