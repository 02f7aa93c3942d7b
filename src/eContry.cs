/// <summary>
/// 言語の番号 (L.getContry() の値、-1 は未決定)
/// </summary>
public static class eContry {

	public const int zh_CN = 2;
	public const int Zh_TW = 3;
}
