/*
 * Holds one item's id, level, two float values and text. One constructor sets the numbers and
 * paraAfter, and the other sets only the id.
 */
using UnityEngine;

public class ItemParame
{
	//必要なパラメーター
	public int itemID;
	public int lv;
	public float i1;
	public float i2;

	public string name;
	public string setumei;
	public string prmae;

    public string paraAfter;

    public ItemParame(int itemID, int lv, float i1, float i2,string paraAfter)
	{
		this.itemID = itemID;
		this.lv = lv;
		this.i1 = i1;
		this.i2 = i2;
        this.paraAfter = paraAfter;
	}

    /// <summary>
    /// Only the id is set, so lv, i1 and i2 stay zero and the strings stay null.
    /// </summary>
    public ItemParame(int itemID)
    {
        this.itemID = itemID;
    }
}
