/*
 * Runs a tower of stacked floors and the enemies on them. It builds floor objects in batches,
 * spawns an enemy into each empty slot on a timer, derives enemy stats and coin rewards from
 * DataFloor rows, decides which floors carry a drop item, and stores counters through ES2. Call
 * order is firstInit, then firstInit2, then Start (which reads the loaded drop data), then
 * gameStart; gameReset begins a new run. Per-slot state lives in parallel jagged arrays indexed
 * [floor][slot]. The window [activeFloorMin, activeFloorMax) limits where enemies spawn,
 * regenerate and receive the skill, and Update grows newly opened floors into view one at a time.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class EnemyFloorManager : MonoBehaviour
{
    public MainGame mainC;
    public MainGameUI mainGaUIC;
    public MainParameMana mainParaMana;
    public KakeraParameMane kakeraParaMana;
    public Camera gameCamera;
    public SE seC;

    [HideInInspector]
    public bool[] floorOnEnemy;

    /// <summary>
    /// X offsets for enemies, chosen by row = slot count - 1 and column = slot index. makeEnemy
    /// negates the offset on even floors, so enemies mirror from one floor to the next.
    /// </summary>
    private readonly int[][] setPos =
    {
        new[] { 90 },
        new[] { 0, 90 },
        new[] { -50, 20, 90 },
        new[] { -75, -20, 35, 90 },
        new[] { -90, -45, 0, 45, 90 }
    };

    /// <summary>
    /// Per-slot spawn timer. Update adds elapsed time to it and spawns an enemy once it reaches
    /// 4.5.
    /// </summary>
    private float[][] enemyTime;
    /// <summary>
    /// True while the slot holds a live enemy. The spawn, regen and skill loops check this flag
    /// before they touch enemyObj or enemyObjC.
    /// </summary>
    private bool[][] enemyObjOn;
    private GameObject[][] enemyObj;
    private Enemy[][] enemyObjC;
    public GameObject PEne;

    public GameObject PDropItem;
    private GameObject enemyObjLayer;

    /// <summary>
    /// The plain arrays count deaths and spawns for the current run. gameReset folds them into the
    /// matching Sum arrays and zeroes them.
    /// </summary>
    public double[] enemyDeadTimes;
    public double[] enemyDeadTimesSum;
    public double[] enemyMakeTimes;
    public double[] enemyMakeTimesSum;
    /// <summary>
    /// Index = floor, value 1 = that floor's last slot carries a drop item. The matching GetInfo
    /// entry turns 1 once the item is collected.
    /// </summary>
    public int[] enemyDropItemInfo;
    public int[] enemyDropItemGetInfo;
    public int enemyDropItemGetSum;

    public DataFloor dataFloor;
    private int[] floorEnemyTimes;

    [HideInInspector]
    public int floorMaxTimes;

    [HideInInspector]
    public int activeFloorMax;
    [HideInInspector]
    public int activeFloorMin;

    /// <summary>
    /// Index of the next floor to grow into view. It trails activeFloorMax while the floor
    /// animation in Update catches up.
    /// </summary>
    private int activeFloorNotOn;
    /// <summary>
    /// Remembers the activeFloorMax for which the sound last played, so each increase plays the
    /// sound once.
    /// </summary>
    private int touZoukaFloorMax;
    private GameObject floorObjLayer;
    private GameObject[] floorA;
    public GameObject PFloor;
    public GameObject PFloorNum1;
    public GameObject PFloorNum2;
    public GameObject PFloorNum3;
    public GameObject PFloorNum4;
    private readonly Sprite[] numSp = new Sprite[10];
    public Sprite floor3Sp;

    /// <summary>
    /// Exclusive upper index of floors already requested from setFloor.
    /// </summary>
    private int makaedFloor;

    /// <summary>
    /// Up to 25 pending coin rewards. A time of 0 marks a free slot; a nonzero time is the delay
    /// left before payout.
    /// </summary>
    private readonly double[] delayCoin = new double[25];
    private readonly float[] delayCoinTime = new float[25];

    private bool skillOugonka;
    private double skillOugonkaBairitu;

    /// <summary>
    /// Gap kept between activeFloorMax and activeFloorMin. 0 turns automatic raising off.
    /// </summary>
    private int setAutoActiveFloorMin;

    /// <summary>
    /// Multipliers built from kakera parameters by updateItem. They start at 1, so they have no
    /// effect until updateItem runs.
    /// </summary>
    private float item5Coin = 1f;
    private float item18TakarabakoRitu = 1f;
    private float item19TakarabakoCoin = 1f;
    private float item20KaihukuDeley = 1f;
    private float item27EnemyHpDown = 1f;
    private float item28EnemyATKDown = 1f;

    /// <summary>
    /// Seconds since this component started or since the last gameReset. makeEnemy passes startTime
    /// &lt; 2 to each enemy it creates.
    /// </summary>
    private float startTime = 0;

    #region 生産処理
    /// <summary>
    /// Time gathered toward the next spawn and regen tick, which Update runs once it exceeds 0.2 s.
    /// </summary>
    private float seisanTime;
    /// <summary>
    /// Turns percentage parameters into factors: bonuses add and reductions subtract. For example,
    /// getPara(5) = 20 gives item5Coin 1.2, and getPara(27) = 15 gives item27EnemyHpDown 0.85.
    /// </summary>
    public void updateItem()
    {
        item5Coin = 1f + kakeraParaMana.getPara(5) * 0.01f;
        item18TakarabakoRitu = 1f + kakeraParaMana.getPara(18) * 0.01f;
        item19TakarabakoCoin = 1f + kakeraParaMana.getPara(19) * 0.01f;
        item20KaihukuDeley = 1f - kakeraParaMana.getPara(20) * 0.01f;
        item27EnemyHpDown = 1f - kakeraParaMana.getPara(27) * 0.01f;
        item28EnemyATKDown = 1f - kakeraParaMana.getPara(28) * 0.01f;
    }
    #endregion

    #region 初期化関数
    /// <summary>
    /// Must run before firstInit2, which reads floorMaxTimes and fills floorEnemyTimes.
    /// </summary>
    public void firstInit()
    {
        floorMaxTimes = dataFloor.param.Count;
        floorEnemyTimes = new int[floorMaxTimes];
        floorOnEnemy = new bool[floorMaxTimes];
    }
    /// <summary>
    /// Needs floorMaxTimes from firstInit. It allocates every per-slot row from the floor data,
    /// then loads the saved counters sized to the floor count.
    /// </summary>
    public void firstInit2()
    {
        enemyObjLayer = new GameObject();
        enemyObjLayer.name = "enemyObj";

        floorObjLayer = new GameObject();
        floorObjLayer.name = "floorObj";

        // Each jagged row is sized by that floor's EnemyTimes. Every per-slot loop below reads
        // floorEnemyTimes[i] to stay within those bounds.
        enemyTime = new float[floorMaxTimes][];
        enemyObjOn = new bool[floorMaxTimes][];
        enemyObj = new GameObject[floorMaxTimes][];
        enemyObjC = new Enemy[floorMaxTimes][];
        for (int i = 0; i < floorMaxTimes; i++)
        {
            // Caches this floor's slot count. All later slot loops use the cached value instead of
            // reading dataFloor again.
            int eneTime = floorEnemyTimes[i] = dataFloor.param[i].EnemyTimes;
            enemyTime[i] = new float[eneTime];
            enemyObjOn[i] = new bool[eneTime];
            enemyObj[i] = new GameObject[eneTime];
            enemyObjC[i] = new Enemy[eneTime];
            for (var j = 0; j < eneTime; j++)
            {
                enemyObjOn[i][j] = false;
                // Starts each timer just under the 4.5 threshold, so the first enemies appear on
                // the first spawn tick or two.
                enemyTime[i][j] = Random.Range(4.4f, 4.45f);
            }
        }
        enemyDeadTimes = ES2Load.LoadDoubleArray(floorMaxTimes, "enemyDeadTimes");
        enemyDeadTimesSum = ES2Load.LoadDoubleArray(floorMaxTimes, "enemyDeadTimesSum");
        enemyMakeTimes = ES2Load.LoadDoubleArray(floorMaxTimes, "enemyMakeTimes");
        enemyMakeTimesSum = ES2Load.LoadDoubleArray(floorMaxTimes, "enemyMakeTimesSum");
        enemyDropItemInfo = ES2Load.LoadIntArray(floorMaxTimes, "enemyDropItemInfo");
        enemyDropItemGetInfo = ES2Load.LoadIntArray(floorMaxTimes, "enemyDropItemGetInfo");
        enemyDropItemGetSum = ES2Load.LoadInt(0, "enemyDropItemGetSum");

        // Digit sprites 0 to 9. setFloor indexes them by decimal digit to build floor numbers.
        for (int i = 0; i < 10; i++)
        {
            numSp[i] = GetSprite("SpritesPacker/", "Num3_" + i);
        }
    }
    /// <summary>
    /// Scans the first 300 floors of the loaded drop layout. If none carries an item, it treats the
    /// save as having no layout and generates a fresh one.
    /// </summary>
    private void Start()
    {
        bool noDropItem = true;
        for (var i = 0; i < 300; i++)
        {
            if (enemyDropItemInfo[i] == 1)
            {
                noDropItem = false;
                break;
            }
        }
        if (noDropItem)
        {
            enemyDropItemSet();
        }
        // Allocated here and filled lazily by setFloor. Entries beyond the built range stay null.
        floorA = new GameObject[floorMaxTimes];
    }
    #endregion

    #region フロア取得・作成
    /// <summary>
    /// Makes sure floors up to floor + 20 exist, then returns the requested one.
    /// </summary>
    public GameObject getFloor(int floor)
    {
        setFloor(floor);
        return floorA[floor];
    }
    /// <summary>
    /// Builds floors in batches up to max + 20 (at most the last floor in the data) and records that limit in makaedFloor. Calls below
    /// the limit do nothing. For example, the first call setFloor(40) builds indices 0 to 59 and
    /// sets makaedFloor to 60. The next build starts one below the old limit, and the null check
    /// skips anything already built.
    /// </summary>
    private void setFloor(int max)
    {
        if (max < makaedFloor)
            return;

        int start = makaedFloor - 1;
        if (start < 0)
            start = 0;
        max = max + 20;
        makaedFloor = max;
        Transform parTr = floorObjLayer.transform;

        for (int i = start; i < max && i < floorMaxTimes; i++)
        {
            if (floorA[i] != null)
                continue;

            // Floors stack vertically at 128 units each, so floor index i sits at y = 128 * i.
            GameObject fl = Instantiate(PFloor, new Vector2(0, 128 * i), Quaternion.identity) as GameObject;
            Transform flTr = fl.transform;
            flTr.parent = parTr;
            floorA[i] = fl;

            // Odd floors move the staircase to x = 129. Together with the mirrored enemy
            // positions, this makes the stairs zigzag.
            if (i % 2 == 1)
            {
                var kaidan = flTr.Find("Kaidan");
                Vector3 p = kaidan.position;
                p.x = 129;
                kaidan.position = p;
            }

            // Every fifth floor (indices 4, 9, 14, …) gets a wall brightened by 0.3 per colour
            // channel and the alternate sprite.
            if ((i + 1) % 5 == 0)
            {
                SpriteRenderer tyu = flTr.Find("kabe").GetComponent<SpriteRenderer>();
                var c = tyu.color;
                c.r += 0.3f;
                c.g += 0.3f;
                c.b += 0.3f;
                tyu.color = c;
                tyu.sprite = floor3Sp;
            }
            // The displayed number is one-based. The prefab is picked by digit count; for example,
            // f = 123 uses the three-digit prefab with digits 1, 2, 3.
            int f = i + 1;
            GameObject fi;
            if (f >= 1000)
            {
                fi = Instantiate(PFloorNum4, new Vector2(-15, 128 * i + 70f), Quaternion.identity) as GameObject;
                var floorC = fi.GetComponent<FloorNum>();
                floorC.a1.sprite = numSp[(f / 1000) % 10];
                floorC.a2.sprite = numSp[(f / 100) % 10];
                floorC.a3.sprite = numSp[(f / 10) % 10];
                floorC.a4.sprite = numSp[f % 10];
            }
            else if (f >= 100)
            {
                fi = Instantiate(PFloorNum3, new Vector2(0f, 128 * i + 70f), Quaternion.identity) as GameObject;
                var floorC = fi.GetComponent<FloorNum>();
                floorC.a1.sprite = numSp[(f / 100) % 10];
                floorC.a2.sprite = numSp[(f / 10) % 10];
                floorC.a3.sprite = numSp[f % 10];
            }
            else if (f >= 10)
            {
                fi = Instantiate(PFloorNum2, new Vector2(-15f, 128 * i + 70f), Quaternion.identity) as GameObject;
                var floorC = fi.GetComponent<FloorNum>();
                floorC.a1.sprite = numSp[(f / 10) % 10];
                floorC.a2.sprite = numSp[f % 10];
            }
            else
            {
                fi = Instantiate(PFloorNum1, new Vector2(0, 128 * i + 70f), Quaternion.identity) as GameObject;
                var floorC = fi.GetComponent<FloorNum>();
                floorC.a1.sprite = numSp[f % 10];
            }
            fi.transform.parent = fl.transform;

            // Floors above the reached height are flattened to zero height. The Update floor
            // animation later scales them back up.
            if (activeFloorMax < i + 1)
            {
                Vector3 p = flTr.localScale;
                p.y = 0f;
                flTr.localScale = p;
            }
        }
    }
    #endregion


    #region ドロップアイテム
    /// <summary>
    /// Rebuilds the whole drop layout from scratch. Indices are floor - 1, so index 49 is the 50th
    /// floor. It ends by clearing collected flags and saving both arrays.
    /// </summary>
    private void enemyDropItemSet()
    {
        // Kakera parameter 23 raises only the random chance used from floor 200 upward.
        float ritu = 1f + kakeraParaMana.getPara(23) * 0.01f;
        for (int i = 0; i < floorMaxTimes; i++)
        {
            enemyDropItemInfo[i] = 0;
        }
        // The first two runs use fixed early items. Later runs pick one of several patterns by
        // chance.
        if (mainParaMana.resetTimes == 0)
        {
            enemyDropItemInfo[49] = 1;
            enemyDropItemInfo[69] = 1;
        }
        else if (mainParaMana.resetTimes == 1)
        {
            enemyDropItemInfo[39] = 1;
            enemyDropItemInfo[69] = 1;
        }
        else
        {
            float a = Random.Range(0f, 1f);
            // From the tenth reset on, this branch's chance is 0.5 + 0.025 per reset: 0.75 at 10
            // resets and certain from 20. It then gives floor 80 with 20% chance and floor 70
            // otherwise.
            if (mainParaMana.resetTimes >= 10 && a < 0.5f + mainParaMana.resetTimes * 0.025f)
            {
                float c = Random.Range(0f, 1f);
                if (c < 0.2f)
                {
                    enemyDropItemInfo[79] = 1;
                }
                else
                {
                    enemyDropItemInfo[69] = 1;
                }
            }
            else
            {
                // Cumulative bands of one roll: <0.045 floor 40, <0.24 floor 50, <0.28 floors 40
                // and 70, <0.44 floors 50 and 70, <0.5 floors 50 and 80, and otherwise floor 70.
                float c = Random.Range(0f, 1f);
                if (c < 0.045f)
                {
                    enemyDropItemInfo[39] = 1;
                }
                else if (c < 0.24f)
                {
                    enemyDropItemInfo[49] = 1;
                }
                else if (c < 0.28f)
                {
                    enemyDropItemInfo[39] = 1;
                    enemyDropItemInfo[69] = 1;
                }
                else if (c < 0.44f)
                {
                    enemyDropItemInfo[49] = 1;
                    enemyDropItemInfo[69] = 1;
                }
                else if (c < 0.5f)
                {
                    enemyDropItemInfo[49] = 1;
                    enemyDropItemInfo[79] = 1;
                }
                else
                {
                    enemyDropItemInfo[69] = 1;
                }
            }
        }

        // Fixed items on floors 100 and 150, plus one chosen from 120 or 130 and one from 160, 170
        // or 180.
        enemyDropItemInfo[99] = 1;
        enemyDropItemInfo[119 + Random.Range(0, 2) * 10] = 1;
        enemyDropItemInfo[149] = 1;
        enemyDropItemInfo[159 + Random.Range(0, 3) * 10] = 1;
        int randomItems = 0;
        // From floor 200 upward, every tenth floor rolls for an item. The chance grows with height
        // and is softened in stages. For example, i = 200 gives 0.183; i = 1000 gives 0.393, then
        // 0.355, then 0.302. The result is scaled by ritu and capped at 0.42.
        for (int i = 200; i < floorMaxTimes; i += 10)
        {
            enemyDropItemInfo[i - 1] = 0;

            float ra = 0.13f + i / 3800f;
            if (ra > 0.2f)
            {
                ra = ra * 0.8f + 0.04f;
            }
            if (ra > 0.25f)
            {
                ra = ra * 0.5f + 0.125f;
            }
            if (ra > 0.35f)
            {
                ra = ra * 0.5f + 0.175f;
            }
            ra = ra * ritu;
            if (ra >= 0.42f)
            {
                ra = 0.42f;
            }
            if (Random.Range(0f, 1f) < ra)
            {
                enemyDropItemInfo[i - 1] = 1;
                randomItems++;
            }
            // Every fiftieth floor always carries an item, which randomItems does not count.
            if (i % 50 == 0)
            {
                enemyDropItemInfo[i - 1] = 1;
            }
            // At each hundred from 300, the random hits counted since the last check decide
            // extras. With none, two items are placed 10 or 20 floors above and below floor i -
            // 50. With one, floor i - 50 itself is marked. The count then restarts.
            if (i % 100 == 0 && i >= 300)
            {
                if (randomItems == 0)
                {
                    enemyDropItemInfo[i - 1 - 50 + Random.Range(1, 3) * 10] = 1;
                    enemyDropItemInfo[i - 1 - 50 - Random.Range(1, 3) * 10] = 1;
                }
                else if (randomItems == 1)
                {
                    enemyDropItemInfo[i - 1 - 50] = 1;
                }
                randomItems = 0;
            }
        }

        // A new layout means no item has been collected yet, so the collected flags are reset and
        // saved with it.
        enemyDropItemGetInfo = new int[floorMaxTimes];
        ES2.Save(enemyDropItemGetInfo, "enemyDropItemGetInfo");
        ES2.Save(enemyDropItemInfo, "enemyDropItemInfo");
    }
    #endregion


    /// <summary>
    /// Opens the tower up to the best floor already reached. activeFloorNotOn starts equal, so no
    /// growing animation plays for those floors.
    /// </summary>
    public void gameStart()
    {
        touZoukaFloorMax = activeFloorNotOn = activeFloorMax = mainC.myMana.bestFloor;
        if (setAutoActiveFloorMin != 0)
        {
            activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
        }
        // The first call builds indices 0 to 59 (see setFloor). floorA[0] must exist for the wall
        // removal below.
        setFloor(40);
        Destroy(floorA[0].transform.Find("rightKabe").gameObject);
        Destroy(floorA[0].transform.Find("bottomKabe").gameObject);
    }
    #region 保存
    /// <summary>
    /// Stores only the per-run counters. The Sum arrays and drop data are saved in gameReset and
    /// enemyDropItemSet.
    /// </summary>
    public void save()
    {
        ES2.Save(enemyDeadTimes, "enemyDeadTimes");
        ES2.Save(enemyMakeTimes, "enemyMakeTimes");
    }
    #endregion
    #region reset処理
    /// <summary>
    /// Clears all enemies and run counters, restores the active window to the best floor, and
    /// generates a new drop layout. Counters fold into their sums before enemyDropItemSet clears
    /// the collected flags, so the order of these steps matters.
    /// </summary>
    public void gameReset()
    {
        for (int i = 0; i < activeFloorMax; i++)
        {
            int eneTime = floorEnemyTimes[i];
            for (int j = 0; j < eneTime; j++)
            {
                if (enemyObjOn[i][j])
                {
                    Destroy(enemyObj[i][j].gameObject);
                    enemyObjOn[i][j] = false;
                }
            }
        }
        // Floors below activeFloorMin are cleared too, along with their floorOnEnemy flags, before
        // activeFloorMin drops to 0.
        for (int i = 0; i < activeFloorMin; i++)
        {
            floorOnEnemy[i] = false;
            int eneTime = floorEnemyTimes[i];
            for (int j = 0; j < eneTime; j++)
            {
                if (enemyObjOn[i][j])
                {
                    Destroy(enemyObj[i][j].gameObject);
                    enemyObjOn[i][j] = false;
                }
            }
        }
        // Pending delayed coins are discarded, not paid out.
        for (int i = 0; i < 25; i++)
        {
            delayCoin[i] = 0;
            delayCoinTime[i] = 0;
        }

        print(mainC.myMana.bestFloor);

        touZoukaFloorMax = activeFloorNotOn = activeFloorMax = mainC.myMana.bestFloor;
        activeFloorMin = 0;

        mainGaUIC.setHuinTimes(activeFloorMin);

        // Flattens every built floor except the ground floor. The scan can stop at the first null
        // because setFloor builds indices contiguously from 0.
        for (int i = 1; i < floorMaxTimes; i++)
        {
            if (floorA[i] == null)
                break;
            Vector3 p = floorA[i].transform.localScale;
            p.y = 0;
            floorA[i].transform.localScale = p;
        }

        // New enemyObj rows drop references to the destroyed objects. Timers restart between 4.4
        // and 4.5, just under the spawn threshold.
        for (int i = 0; i < floorMaxTimes; i++)
        {
            int eneTime = floorEnemyTimes[i];
            enemyObj[i] = new GameObject[eneTime];
            for (var j = 0; j < eneTime; j++)
            {
                enemyObjOn[i][j] = false;
                enemyTime[i][j] = Random.Range(4.4f, 4.5f);
            }
            enemyDeadTimesSum[i] += enemyDeadTimes[i];
            enemyDeadTimes[i] = 0;
            enemyMakeTimesSum[i] += enemyMakeTimes[i];
            enemyMakeTimes[i] = 0;
            enemyDropItemGetSum += enemyDropItemGetInfo[i];
        }

        enemyDropItemSet();

        // Restarting startTime makes enemies spawned in the next 2 seconds get true for that
        // setData flag again.
        startTime = 0;
        ES2.Save(enemyDeadTimes, "enemyDeadTimes");
        ES2.Save(enemyDeadTimesSum, "enemyDeadTimesSum");
        ES2.Save(enemyMakeTimes, "enemyMakeTimes");
        ES2.Save(enemyMakeTimesSum, "enemyMakeTimesSum");
        ES2.Save(enemyDropItemGetSum, "enemyDropItemGetSum");
    }
    #endregion

    /// <summary>
    /// Coin = BaseCoin × BaseCoinSc × slot scale × skill multiplier × kakera coin bonus, rounded
    /// down. For example, 100 × 1.5 × 2 × 1 × 1.2 = 360. Slot indices 4 and above all use CoinSc5,
    /// and itemBouns false drops the kakera factor.
    /// </summary>
    public double getCoin(int floor, int eneNum, bool takarabako = false, bool itemBouns = true)
    {
        DataFloor.Param f = dataFloor.param[floor];
        double bCoin = f.BaseCoin;
        double bCoinSc = f.BaseCoinSc;
        double eneScn;

        if (eneNum == 0) eneScn = f.CoinSc1;
        else if (eneNum == 1) eneScn = f.CoinSc2;
        else if (eneNum == 2) eneScn = f.CoinSc3;
        else if (eneNum == 3) eneScn = f.CoinSc4;
        else eneScn = f.CoinSc5;

        var bairitu = 1d;
        if (skillOugonka)
        {
            bairitu = skillOugonkaBairitu;
        }

        double kakeraBairitu = item5Coin;
        if (!itemBouns)
        {
            kakeraBairitu = 1d;
        }

        if (!takarabako)
        {
            return Math.Floor(bCoin * bCoinSc * eneScn * bairitu * kakeraBairitu);
        }
        // A treasure chest pays ten times the normal amount, scaled by item19. With item19 at 1.1,
        // the 360 above becomes floor(360 × 11) = 3960.
        return Math.Floor(bCoin * bCoinSc * eneScn * bairitu * kakeraBairitu * (10 * item19TakarabakoCoin));
    }

    #region Enemy生産
    /// <summary>
    /// Spawns one enemy into an empty slot, counts the spawn, attaches the drop item when this slot
    /// carries it, computes HP and attack, and marks the slot live.
    /// </summary>
    private void makeEnemy(int floor, int eneNum)
    {
        // A higher restart value means a sooner next spawn from this slot, measured against 4.5.
        // Ground floor: about 1.5 to 1.7 s. Floor 1: about 2.9 to 3.3 s. Higher floors: 4 to 4.5
        // s. Each is rounded up to the 0.2 s tick.
        if (floor > 1)
        {
            enemyTime[floor][eneNum] = Random.Range(0f, 0.5f);
        }
        else if (floor == 1)
        {
            enemyTime[floor][eneNum] = Random.Range(1.2f, 1.6f);
        }
        else
        {
            enemyTime[floor][eneNum] = Random.Range(2.8f, 3f);
        }

        enemyMakeTimes[floor]++;

        var eneTime = floorEnemyTimes[floor];
        var dir = 1;
        if (floor % 2 == 1) { dir = -1; }
        // Example: floor 0 with 3 slots, slot 0, reads -50 from setPos; dir is 1, so x = 50 and y
        // = -10. On floor 1 the same slot sits at x = -50.
        var pos = new Vector2(setPos[eneTime - 1][eneNum], 128 * floor - 10);
        pos.x *= -dir;

        var eneObj = Instantiate(PEne, pos, Quaternion.identity) as GameObject;
        eneObj.transform.parent = enemyObjLayer.transform;
        eneObj.name = "enemy" ;
        enemyObj[floor][eneNum] = eneObj;

        // Only the last slot of a floor can carry the item, and only while it is uncollected this
        // layout.
        bool kancho = enemyDropItemInfo[floor] == 1 && eneTime - 1 == eneNum
            && enemyDropItemGetInfo[floor] == 0;
        if (kancho)
        {
            // The item is placed 26 units toward the mirrored side in x. Its local y is then
            // zeroed so it lines up with the enemy.
            Vector3 pp = pos;
            pp.x += -26 * dir;
            var dropItem = Instantiate(PDropItem, pp, Quaternion.identity) as GameObject;
            dropItem.transform.parent = eneObj.transform;
            pp = dropItem.transform.localPosition;
            pp.y = 0;
            dropItem.transform.localPosition = pp;

            kancho = true;
        }

        //エネミーのステータス計算
        Enemy eneC = eneObj.GetComponent<Enemy>();

        DataFloor.Param f = dataFloor.param[floor];
        // HP = BaseHP × BaseHpSc × slot scale, and the same for attack. An item carrier gets ×1.3
        // HP and ×1.15 attack, and the kakera reductions apply last.
        double bHp = f.BaseHP * f.BaseHpSc;
        double bAtk = f.BaseATK * f.BaseAtkSc;

        double hpBairitu, atkBairitu;
        if (eneNum == 0)
        {
            hpBairitu = f.HpSc1;
            atkBairitu = f.AtkSc1;
        }
        else if (eneNum == 1)
        {
            hpBairitu = f.HpSc2;
            atkBairitu = f.AtkSc2;
        }
        else if (eneNum == 2)
        {
            hpBairitu = f.HpSc3;
            atkBairitu = f.AtkSc3;
        }
        else if (eneNum == 3)
        {
            hpBairitu = f.HpSc4;
            atkBairitu = f.AtkSc4;
        }
        else
        {
            hpBairitu = f.HpSc5;
            atkBairitu = f.AtkSc5;
        }

        if (kancho)
        {
            hpBairitu *= 1.3;
            atkBairitu *= 1.15;
        }

        hpBairitu *= item27EnemyHpDown;
        atkBairitu *= item28EnemyATKDown;

        // Base chest chance is 2% per spawn, scaled by item18. Floors with index below 25 and
        // every fifth floor never get chests.
        var takarabako = Random.Range(0f, 1f) < 0.02f * item18TakarabakoRitu;
        if ((floor + 1) % 5 == 0 || floor < 25)
        {
            takarabako = false;
        }

        eneC.setData(floor, eneNum, Random.Range(0, 5), (bHp * hpBairitu), (bAtk * atkBairitu),
            startTime < 2f, takarabako,
            kancho);
        if (skillOugonka)
        {
            eneC.skillOugonkaOn();
        }

        // The component and live flag are stored last. Slot loops read enemyObjC only when
        // enemyObjOn is true.
        enemyObjC[floor][eneNum] = eneC;
        enemyObjOn[floor][eneNum] = true;
    }
    #endregion
    #region 敵の消滅
    /// <summary>
    /// Records a kill: frees the slot, counts the death, marks a carried item as collected, and
    /// pays the coin now or after a delay. The enemy object is not destroyed here.
    /// </summary>
    public void deleteEnemy(int floor, int eneNum, bool spriteROn, bool takarabako)
    {
        enemyObjOn[floor][eneNum] = false;
        enemyDeadTimes[floor]++;

        //コインカウント処理
        double coin = getCoin(floor, eneNum, takarabako, true);
                
        // Collecting the item saves the flags at once, so a collected item is not offered again
        // after reload.
        if (enemyDropItemInfo[floor]==1)
        {
            var eneTime = floorEnemyTimes[floor];
            if (eneTime - 1 == eneNum && enemyDropItemGetInfo[floor] == 0)
            {
                enemyDropItemGetInfo[floor] = 1;
                mainParaMana.setNotGetItem(floor);
                ES2.Save(enemyDropItemGetInfo, "enemyDropItemGetInfo");
            }

        }

        // Visible enemies pay out immediately. Others queue the coin for 0.7 s, and it is paid
        // immediately if all 25 slots are busy.
        if (spriteROn)
        {
            mainParaMana.setCoinP(coin);
        }
        else
        {
            bool delayed = false;
            for (var i = 0; i < 25; i++)
            {
                if (delayCoinTime[i] == 0)
                {
                    delayCoin[i] = coin;
                    delayCoinTime[i] = 0.7f;
                    delayed = true;
                    break;
                }
            }
            if (!delayed)
                mainParaMana.setCoinP(coin);
        }
    }
    #endregion

    /// <summary>
    /// Opens the next floor when the last slot of a floor at or near the top dies. activeFloorMax
    /// becomes floor + 2 and never decreases here. Example: activeFloorMax 6 and floor 4 → 6 ≤ 6,
    /// so it stays 6; floor 5 → 7.
    /// </summary>
    public void deadEnemyAndNotDeadMy(int floor, int eneNum)
    {
        if (activeFloorMax <= floor + 2 && floorEnemyTimes[floor] - 1 == eneNum)
        {
            activeFloorMax = floor + 2;
            if (setAutoActiveFloorMin != 0)
            {
                activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
            }
        }
    }

    /// <summary>
    /// Same opening rule on reaching a staircase, but it needs floor + 2 to exceed the current max
    /// and ignores slots.
    /// </summary>
    public void myKaidanOn(int floor)
    {
        if (activeFloorMax < floor + 2)
        {
            activeFloorMax = floor + 2;
            if (setAutoActiveFloorMin != 0)
            {
                activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
            }
        }
    }

    /// <summary>
    /// Stores the multiplier used by getCoin and applies the skill to live enemies in the active
    /// window. makeEnemy applies it to later spawns.
    /// </summary>
    public void skillOugonkaOnFunc(double skillOugonkaBairitu)
    {
        this.skillOugonkaBairitu = skillOugonkaBairitu;
        skillOugonka = true;
        for (int i = activeFloorMin; i < activeFloorMax; i++)
        {
            int eneTime = floorEnemyTimes[i];
            for (int j = 0; j < eneTime; j++)
            {
                if (enemyObjOn[i][j])
                {
                    enemyObjC[i][j].skillOugonkaOn();
                }
            }
        }
    }
    public void skillOugonkaOffFunc()
    {
        skillOugonka = false;
        for (int i = activeFloorMin; i < activeFloorMax; i++)
        {
            int eneTime = floorEnemyTimes[i];
            for (int j = 0; j < eneTime; j++)
            {
                if (enemyObjOn[i][j])
                {
                    enemyObjC[i][j].skillOugonkaOff();
                }
            }
        }
    }

    /// <summary>
    /// Stores the gap and applies it right away. Example: activeFloorMax 30 and sa 10 →
    /// activeFloorMin 20.
    /// </summary>
    public void activeFloorMinAutoSet(int sa)
    {
        setAutoActiveFloorMin = sa;
        if (setAutoActiveFloorMin != 0)
        {
            activeFloorMinOn(activeFloorMax - setAutoActiveFloorMin);
        }
    }

    /// <summary>
    /// Only raises the minimum, so a negative result such as 5 - 10 is ignored. Enemies on floors
    /// now below the minimum are removed: those not showing are destroyed, and visible ones play
    /// their death animation.
    /// </summary>
    public void activeFloorMinOn(int min)
    {
        if (min < activeFloorMin) return;

        activeFloorMin = min;
        mainGaUIC.setHuinTimes(min);
        for (int i = 0; i < activeFloorMin; i++)
        {
            floorOnEnemy[i] = false;
            int eneTime = floorEnemyTimes[i];
            for (int j = 0; j < eneTime; j++)
            {
                if (enemyObjOn[i][j])
                {
                    if (!enemyObjC[i][j].spriteROn)
                    {
                        Destroy(enemyObj[i][j].gameObject);
                        enemyObjOn[i][j] = false;
                        continue;
                    }
                    enemyObjC[i][j].enabled = true;
                    enemyObjC[i][j].deadAnimeStartFromDead();
                    enemyObjOn[i][j] = false;
                }
            }
        }
    }
    /// <summary>
    /// Refreshes floorOnEnemy for the active window only. Flags outside it keep their last value.
    /// </summary>
    public void ManaCollider1()
    {
        for (var i = activeFloorMin; i < activeFloorMax; i++)
        {
            bool hasEnemy = false;
            int eneTime = floorEnemyTimes[i];
            for (var j = 0; j < eneTime; j++)
            {
                if (enemyObjOn[i][j])
                {
                    hasEnemy = true;
                    break;
                }
            }
            floorOnEnemy[i] = hasEnemy;
        }
    }
    /// <summary>
    /// Indexed by floor. A 0 entry disables that floor's live enemies, and any other value enables
    /// them.
    /// </summary>
    public void ManaCollider3(int[] myFloorTiems)
    {
        for (var i = activeFloorMin; i < activeFloorMax; i++)
        {
            int eneTime = floorEnemyTimes[i];
            if (myFloorTiems[i] == 0)
            {
                for (var j = 0; j < eneTime; j++)
                {
                    if (enemyObjOn[i][j])
                    {
                        enemyObjC[i][j].setEnebleFlase();
                    }
                }
            }
            else
            {
                for (var j = 0; j < eneTime; j++)
                {
                    if (enemyObjOn[i][j])
                    {
                        enemyObjC[i][j].setEnebleTrue();
                    }
                }
            }
        }
    }

    #region 毎フレーム処理

    private float delayCoinUpdateTime = 0;
    /// <summary>
    /// Time is accumulated in separate counters, so the coin queue runs about every 0.1 s and
    /// spawning about every 0.2 s instead of every frame.
    /// </summary>
    private void Update()
    {
        startTime += Time.deltaTime;

        delayCoinUpdateTime += Time.deltaTime;
        if (delayCoinUpdateTime > 0.1f)
        {
            for (var i = 0; i < 25; i++)
            {
                if (delayCoinTime[i] != 0)
                {
                    // Subtracts the full time gathered since the last pass. A slot that reaches 0
                    // pays out and becomes free again, since 0 marks a free slot.
                    delayCoinTime[i] -= delayCoinUpdateTime;
                    if (delayCoinTime[i] <= 0f)
                    {
                        delayCoinTime[i] = 0f;
                        mainParaMana.setCoinP(delayCoin[i]);

                    }
                }
            }
            delayCoinUpdateTime = 0;
        }

        seisanTime += Time.deltaTime;
        if (seisanTime > 0.2f)
        {
            for (int i = activeFloorMin; i < activeFloorMax; i++)
            {
                int eneTime = floorEnemyTimes[i];
                for (var j = 0; j < eneTime; j++)
                {
                    if (enemyObjOn[i][j])
                    {
                        // Live enemies only receive regeneration time, scaled by item20. For
                        // example, parameter 30 gives 0.7 of the elapsed time.
                        enemyObjC[i][j].kaihukuTimeFunc(seisanTime * item20KaihukuDeley);

                        continue;
                    }
                    // Empty slots in the active window count toward the 4.5 threshold. Floors
                    // outside the window neither spawn nor regenerate.
                    enemyTime[i][j] += seisanTime;
                    if (enemyTime[i][j] >= 4.5f)
                    {
                        makeEnemy(i, j);
                    }
                }
            }
            seisanTime = 0f;
        }

        #region 床アニメーション
        // Grows newly opened floors one at a time until activeFloorNotOn reaches activeFloorMax.
        if (activeFloorNotOn != activeFloorMax)
        {
            if (touZoukaFloorMax != activeFloorMax)
            {
                seC.touZouka();
                touZoukaFloorMax = activeFloorMax;
            }

            // Each mode ramps y scale from startPowerNum by direcNum × speedNum and lasts speedNum
            // / (9.5 × finalPowerNum) seconds. Mode 0, for example, goes 0 → 0.2 in about 0.016 s.
            var animeStep = Time.deltaTime * 9.5f;

            var tr = floorA[activeFloorNotOn].transform;

            Vector3 p = tr.localScale;
            float finalPowerNum = -1;
            float direcNum = 1;
            float startPowerNum = 0;
            float speedNum = 0;
            // Through the modes, height rises to 1.5, falls to 0.85, then settles through 1.05
            // back toward 1, which gives a bounce.
            if (floorAnimeMode == 0)
            {
                finalPowerNum = 1.3f;
                direcNum = 1;
                startPowerNum = 0f;
                speedNum = 0.2f;
            }
            else if (floorAnimeMode == 1)
            {
                finalPowerNum = 1.1f;
                direcNum = 1;
                startPowerNum = 0.2f;
                speedNum = 0.2f;
            }
            else if (floorAnimeMode == 2)
            {
                finalPowerNum = 0.95f;
                direcNum = 1;
                startPowerNum = 0.4f;
                speedNum = 0.2f;
            }
            else if (floorAnimeMode == 3)
            {
                finalPowerNum = 0.8f;
                direcNum = 1;
                startPowerNum = 0.6f;
                speedNum = 0.2f;
            }
            else if (floorAnimeMode == 4)
            {
                finalPowerNum = 0.7f;
                direcNum = 1;
                startPowerNum = 0.8f;
                speedNum = 0.1f;
            }
            else if (floorAnimeMode == 5)
            {
                finalPowerNum = 0.6f;
                direcNum = 1;
                startPowerNum = 0.9f;
                speedNum = 0.1f;
            }
            else if (floorAnimeMode == 6)
            {
                finalPowerNum = 0.58f;
                direcNum = 1;
                startPowerNum = 1.0f;
                speedNum = 0.15f;
            }

            else if (floorAnimeMode == 7)
            {
                finalPowerNum = 0.5f;
                direcNum = 1;
                startPowerNum = 1.15f;
                speedNum = 0.15f;
            }

            else if (floorAnimeMode == 8)
            {
                finalPowerNum = 0.3f;
                direcNum = 1;
                startPowerNum = 1.4f;
                speedNum = 0.1f;
            }

            else if (floorAnimeMode == 9)
            {
                finalPowerNum = 0.5f;
                direcNum = -1;
                startPowerNum = 1.3f;
                speedNum = 0.15f;
            }
            else if (floorAnimeMode == 10)
            {
                finalPowerNum = 0.65f;
                direcNum = -1;
                startPowerNum = 1.15f;
                speedNum = 0.15f;
            }
            else if (floorAnimeMode == 11)
            {
                finalPowerNum = 0.55f;
                direcNum = -1;
                startPowerNum = 1.0f;
                speedNum = 0.1f;
            }
            else if (floorAnimeMode == 12)
            {
                finalPowerNum = 0.4f;
                direcNum = -1;
                startPowerNum = 0.9f;
                speedNum = 0.05f;
            }

            else if (floorAnimeMode == 13)
            {
                finalPowerNum = 0.5f;
                direcNum = 1;
                startPowerNum = 0.85f;
                speedNum = 0.15f;
            }
            else if (floorAnimeMode == 14)
            {
                finalPowerNum = 0.5f;
                direcNum = 1;
                startPowerNum = 1f;
                speedNum = 0.05f;
            }
            else if (floorAnimeMode == 15)
            {
                finalPowerNum = 0.4f;
                direcNum = -1;
                startPowerNum = 1.05f;
                speedNum = 0.05f;
            }

            else
            {
                // After the last mode, height is fixed at exactly 1, the animation state resets,
                // and the next floor starts.
                p.y = 1;
                tr.localScale = p;
                floorAnimeTime = floorAnimeMode = 0;
                activeFloorNotOn += 1;
            }


            if (finalPowerNum != -1)
            {
                floorAnimeTime += animeStep * (finalPowerNum / speedNum);
                p.y = startPowerNum + direcNum * floorAnimeTime * speedNum;

                if (floorAnimeTime >= 1f)
                {
                    floorAnimeTime = 0f;
                    floorAnimeMode += 1;
                }
            }
            tr.localScale = p;
        }
        #endregion
    }
    #endregion

    /// <summary>
    /// Progress within the current bounce mode, from 0 to 1, and the mode index. Both reset when a
    /// floor finishes.
    /// </summary>
    private float floorAnimeTime;
    private float floorAnimeMode;

    #region 汎用
    /// <summary>
    /// Loads a prefab from Resources at fileName + spriteName and returns the sprite on its
    /// SpriteRenderer.
    /// </summary>
    private Sprite GetSprite(string fileName, string spriteName)
    {
        GameObject prefab = Resources.Load(fileName + spriteName) as GameObject;
        return prefab.GetComponent<SpriteRenderer>().sprite;
    }
    #endregion
}
