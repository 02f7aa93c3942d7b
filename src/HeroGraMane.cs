/*
 * Loads character sprites from Resources prefabs under "SpritesPacker/". Start builds two fixed
 * sets of eleven for hero and hero2. Each dataMy row gets its own set of eleven on first request,
 * cached in soldier. Both getSoldier overloads build the same set on a cache miss, so either can
 * be called first. Start must run first because it allocates soldier.
 */
using UnityEngine;

public class HeroGraMane : MonoBehaviour {

    public ParameMane parameManeC;

    //主人公左向き  横、ダメージ
    [HideInInspector]
    private Sprite[][] soldier;


    //主人公左向き  横、ダメージ
    [HideInInspector]
    public Sprite[] hero;


    //小人の色違い用
    [HideInInspector]
    public Sprite[] hero2;


	// Use this for initialization
	void Start () {
		
        // soldier has one slot per dataMy row, so myid is a row index.
        int myMaxMax = parameManeC.dataMy.param.Count;
        soldier = new Sprite[myMaxMax][];
        int myKinds = parameManeC.lvMy.Length;
        
		// lvMy[0] is checked on every pass. If it is nonzero, every index below lvMy.Length is
		// preloaded, and if it is zero, none are. lvMy.Length must not exceed the dataMy row
		// count.
		for(int i=0;i<myKinds;i++)
		{
			if(parameManeC.lvMy[0] != 0)
			{
                getSoldier(i);
			}else{
				break;
			}
		}
        string temp = "$Actor63_";
		// Slots use the suffixes 3, 4, 5, 9, 10, 11, 1_3, 1_4, 1_5, 2_9 and 2_0 in that order.
		// Index n means the same pose in hero, hero2 and every soldier set. For example, hero[6]
		// loads "$Actor63_1_3".
		hero = new Sprite[11];
		hero[0] = GetSprite("SpritesPacker/",temp+3);
		hero[1] = GetSprite("SpritesPacker/",temp+4);
		hero[2] = GetSprite("SpritesPacker/",temp+5);
		hero[3] = GetSprite("SpritesPacker/",temp+9);
		hero[4] = GetSprite("SpritesPacker/",temp+10);
		hero[5] = GetSprite("SpritesPacker/",temp+11);
		hero[6] = GetSprite("SpritesPacker/",temp+"1_"+3);
		hero[7] = GetSprite("SpritesPacker/",temp+"1_"+4);
		hero[8] = GetSprite("SpritesPacker/",temp+"1_"+5);
		hero[9] = GetSprite("SpritesPacker/",temp+"2_"+9);
		hero[10] = GetSprite("SpritesPacker/",temp+"2_"+0);

        string temp2 = "$Actor11_";
        hero2 = new Sprite[11];
        hero2[0] = GetSprite("SpritesPacker/", temp2 + 3);
        hero2[1] = GetSprite("SpritesPacker/", temp2 + 4);
        hero2[2] = GetSprite("SpritesPacker/", temp2 + 5);
        hero2[3] = GetSprite("SpritesPacker/", temp2 + 9);
        hero2[4] = GetSprite("SpritesPacker/", temp2 + 10);
        hero2[5] = GetSprite("SpritesPacker/", temp2 + 11);
        hero2[6] = GetSprite("SpritesPacker/", temp2 + "1_" + 3);
        hero2[7] = GetSprite("SpritesPacker/", temp2 + "1_" + 4);
        hero2[8] = GetSprite("SpritesPacker/", temp2 + "1_" + 5);
        hero2[9] = GetSprite("SpritesPacker/", temp2 + "2_" + 9);
        hero2[10] = GetSprite("SpritesPacker/", temp2 + "2_" + 0);
	}
    public Sprite[] getSoldier(int myid)
    {
        // The cached array itself is returned, so a change made by a caller shows in later calls.
        if (soldier[myid] != null)
        {
            return soldier[myid];
        }
        int i = myid;
        soldier[i] = new Sprite[11];
        // The name comes from the row's Gra field. For example, Gra 5 gives "$Actor5_" and then
        // "$Actor5_3" for slot 0.
        string temp = "$Actor" + parameManeC.dataMy.param[i].Gra;
        temp += "_";
        soldier[i][0] = GetSprite("SpritesPacker/", temp + 3);
        soldier[i][1] = GetSprite("SpritesPacker/", temp + 4);
        soldier[i][2] = GetSprite("SpritesPacker/", temp + 5);
        soldier[i][3] = GetSprite("SpritesPacker/", temp + 9);
        soldier[i][4] = GetSprite("SpritesPacker/", temp + 10);
        soldier[i][5] = GetSprite("SpritesPacker/", temp + 11);
        soldier[i][6] = GetSprite("SpritesPacker/", temp + "1_" + 3);
        soldier[i][7] = GetSprite("SpritesPacker/", temp + "1_" + 4);
        soldier[i][8] = GetSprite("SpritesPacker/", temp + "1_" + 5);
        soldier[i][9] = GetSprite("SpritesPacker/", temp + "2_" + 9);
        soldier[i][10] = GetSprite("SpritesPacker/", temp + "2_" + 0);
        return soldier[myid];
    }
    /// <summary>
    /// num must be 0 to 10, matching the eleven slots.
    /// </summary>
    public Sprite getSoldier(int myid,int num)
    {
        if (soldier[myid] != null)
        {
            return soldier[myid][num];
        }
        int i = myid;
        soldier[i] = new Sprite[11];
        string temp = "$Actor" + parameManeC.dataMy.param[i].Gra;
        temp += "_";
        soldier[i][0] = GetSprite("SpritesPacker/", temp + 3);
        soldier[i][1] = GetSprite("SpritesPacker/", temp + 4);
        soldier[i][2] = GetSprite("SpritesPacker/", temp + 5);
        soldier[i][3] = GetSprite("SpritesPacker/", temp + 9);
        soldier[i][4] = GetSprite("SpritesPacker/", temp + 10);
        soldier[i][5] = GetSprite("SpritesPacker/", temp + 11);
        soldier[i][6] = GetSprite("SpritesPacker/", temp + "1_" + 3);
        soldier[i][7] = GetSprite("SpritesPacker/", temp + "1_" + 4);
        soldier[i][8] = GetSprite("SpritesPacker/", temp + "1_" + 5);
        soldier[i][9] = GetSprite("SpritesPacker/", temp + "2_" + 9);
        soldier[i][10] = GetSprite("SpritesPacker/", temp + "2_" + 0);
        return soldier[myid][num];
    }
    


	private  Sprite GetSprite(string fileName, string spriteName)
    {
        // If no prefab exists at the path, prefab is null and the next line throws.
        var prefab = Resources.Load(fileName + spriteName) as GameObject;
        return prefab.GetComponent<SpriteRenderer>().sprite;
    }
}
