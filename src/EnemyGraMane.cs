/*
 * Turns the enemy data rows into lookup tables and sprite caches, then hands out enemy sprites by
 * floor. Start maps slots to row indexes, where each slot covers five floors, and fills them from
 * each row's Every and Kotei values. Slots 80 to 399 then repeat slots 60 to 79. B sprites load in
 * Start, while A sprites start as null and load on first use through setSprite. getSprite treats
 * floors where (floor + 1) is a multiple of 5 as boss floors and picks B or A sprites by the row's
 * display mode. Start must run before getSprite, setSprite or getTakarabakoSprite.
 */
using UnityEngine;

public class EnemyGraMane: MonoBehaviour
{

    /// <summary>
    /// Rows are read by index, and that index is the list id used by every table here, not the
    /// row's ID value.
    /// </summary>
    public DataEnemy dataEnemy;
    //テクスチャ
    private Sprite takarabako;
    
	//モンスターのリストidから、モンスターのID算出
    private int[] monIDFromListID;
    
    //何階か->CSVのリストid
    private int[] monListIDFromFloor;

    //表示タイプ
    int[] modeFromListID;

    //モンスター素材
    private Sprite[][] enemyGraDataA;
    /// <summary>
    /// Both are indexed [list id][sprite index], and their lengths come from each row's a and b
    /// counts.
    /// </summary>
    private Sprite[][] enemyGraDataB;
    
	// Use this for initialization
	void Start()
	{
        //何階分あるか
        int maxFloor = 400;

        //何階か->CSVのリストid
        monListIDFromFloor = new int[maxFloor];
        modeFromListID = new int[maxFloor];

        //モンスターの種類数
        int monKinds = dataEnemy.param.Count;

        //モンスターの画像用
        enemyGraDataA = new Sprite[monKinds][];
        enemyGraDataB = new Sprite[monKinds][];
        //モンスターのリストidから、モンスターのID算出
        monIDFromListID = new int[monKinds];

        // Slots 0 to 99 start at list id 13, so any slot no row claims still names an enemy. Slots
        // 80 to 99 are later overwritten from slots 60 to 79.
        for (int i = 0; i < 100; i++)
        {
            monListIDFromFloor[i] = 13;//スライム
        }

        for (int i = 0; i < monKinds; i++)
        {
            //モンスターのIDを取得
            int monID = dataEnemy.param[i].ID;
            //idから配列へ
            monIDFromListID[i] = monID;
            // a and b are sprite counts, and they set the length of each row's A and B arrays.
            int aNum = dataEnemy.param[i].a;
            int bNum = dataEnemy.param[i].b;
            ////////////////////////////////////////////////////
            //0-> b->a / 1->rb / 2->big
            ////////////////////////////////////////////////////
            string mode = dataEnemy.param[i].Mode;
            // A Mode outside these three strings keeps the default 0, so the row is treated like
            // "b".
            if(mode == "b")
            {
                // modeFromListID is sized by floor count but indexed by list id, here and in getSprite.
                modeFromListID[i] = 0;
            }
            else if(mode == "rb")
            {
                modeFromListID[i] = 1;
            }
            else if(mode == "big")
            {
                modeFromListID[i] = 2;
            }

            //配列の作成
            enemyGraDataA[i] = new Sprite[aNum];
            enemyGraDataB[i] = new Sprite[bNum];

            //モンスター画像をテクスチャ化したものを配列に
            for (int n = 0; n < bNum; n++)
            {

                string sName = "m" + monID + "_b" + (n + 1);
                // B sprites load now, named from ID and a one-based index. For example, ID 7 with
                // n 0 gives "m7_b1".
                enemyGraDataB[i][n] = GetSprite("SpritesPacker/", sName);
            }
            //何階に出現するリストに配列番号入力
            int[] everyList = new int[2];
            // A value of -1 ends the list, so Every2 is ignored whenever Every1 is -1.
            everyList[0] = dataEnemy.param[i].Every1;
            everyList[1] = dataEnemy.param[i].Every2;
            for (int n = 0; n < everyList.Length; n++)
            {
                int f = everyList[n];
                if (f == -1)
                {
                    break;
                }
                // This converts a floor number to a slot and repeats it every 20 slots below 80.
                // For example, Every1 = 25 gives 25/5 - 1 = 4, which sets slots 4, 24, 44 and 64.
                // A later row overwrites an earlier one on the same slot.
                f = f / 5;
                f -= 1;
                for (int u = f; u < 80; u += 20)
                {
                    //配列番号を振り分ける
                    monListIDFromFloor[u] = i;
                }
            }
        }
        // This pass runs after all Every assignments, so Kotei floors win over them. Kotei2 is
        // read only when Kotei1 is not -1.
        for (int i = 0; i < monKinds; i++)
        {
            int kotei = dataEnemy.param[i].Kotei1;
            if (kotei == -1)
            {
                continue;
            }
            // For example, Kotei1 = 50 gives slot 9.
            kotei = kotei / 5;
            kotei -= 1;
            //配列番号を振り分ける
            monListIDFromFloor[kotei] = i;

            int kotei2 = dataEnemy.param[i].Kotei2;
            if (kotei2 == -1)
            {
                continue;
            }
            kotei2 = kotei2 / 5;
            kotei2 -= 1;
            //配列番号を振り分ける
            monListIDFromFloor[kotei2] = i;
        }

        //400-80=320の残りの分
        for (int i = 80; i < maxFloor; i++)
        {
            // Each slot above 79 copies one of slots 60 to 79 in a cycle. For example, slot 85
            // takes slot 65.
            monListIDFromFloor[i] = monListIDFromFloor[60 + (i % 20)];
        }
        //宝箱を取得
        takarabako = GetSprite("SpritesPacker/", "mon_takarabako");
    }

    //画像がなければ、ロードする
    public void setSprite(int mlID,int r) {
        // r must be below the row's a count. For example, list id 2 with ID 40 and r 0 loads
        // "m40_a1" into enemyGraDataA[2][0].
        int monID = monIDFromListID[mlID];
        string sName = "m" + monID + "_a" + (r + 1);
        enemyGraDataA[mlID][r] = GetSprite("SpritesPacker/", sName);
    }

    //マネージャに画像を求められたときパラメータに合わせて提供する
	public Sprite getSprite(int floor,int eneNum)
	{
        // This is a zero-based boss check. For example, floor 9 passes and reads slot 9/5 = 1.
        if ((floor + 1) % 5 == 0)
        {
            //ボスの場合
            floor /= 5;
            int mlID = monListIDFromFloor[floor];
            if (modeFromListID[mlID] == 0)
            {
                // Mode 0 counts back from the last B sprite: eneNum 0 gives the last one, and
                // eneNum 1 gives the one before it. eneNum must be below the B length.
                int l = enemyGraDataB[mlID].Length - 1;
                return enemyGraDataB[mlID][l - eneNum];
            }
            else if (modeFromListID[mlID] == 1)
            {
                int l = Random.Range(0, enemyGraDataB[mlID].Length);
                return enemyGraDataB[mlID][l];
            }
            else
            {
                // Mode 2 and any other value pick a random A sprite and load it on first use.
                int l = Random.Range(0, enemyGraDataA[mlID].Length);
                if (enemyGraDataA[mlID][l] == null)
                {
                    setSprite(mlID, l);
                }
                return enemyGraDataA[mlID][l];
            }
        }
        else
        {
            // For a normal floor, for example floor 12, this reads slot 2 and returns a random A
            // sprite from that row.
            floor /= 5;
            int mlID = monListIDFromFloor[floor];
            //普通の場合
            int r = Random.Range(0, enemyGraDataA[mlID].Length);
            if (enemyGraDataA[mlID][r] == null)
            {
                setSprite(mlID, r);
            }
            return enemyGraDataA[mlID][r];
        }
	}


    //宝箱に求められたときパラメータに合わせて提供する
    public Sprite getTakarabakoSprite()
    {
        // This stays null until Start has run.
        return takarabako;
    }

	//画像ファイルを出力する
	private  Sprite GetSprite(string fileName, string spriteName)
	{
		// Each sprite lives on a prefab in Resources; a missing prefab leaves prefab null, and
		// the next line then throws.
		var prefab = Resources.Load(fileName + spriteName) as GameObject;
		return prefab.GetComponent<SpriteRenderer>().sprite;
	}
}
