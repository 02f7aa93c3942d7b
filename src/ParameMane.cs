/*
 * Keeps the hero's skill levels and each soldier type's level, turns them into stat and cost
 * records, and pushes those records to the unit, floor and active-skill managers. firstInit loads
 * heroSkillLV and allocates the two skill caches, so it has to run before Start, which loads lvMy,
 * builds every skill's current and next-level records and then every soldier record. Purchases go
 * through heroSkillLVUP and myLvUp, which spend coins, raise a level, rebuild the affected records
 * and arm a two-second timer that Update uses to save levels and coins once. Hero attack depends
 * on the summed attack of bought soldiers (allatk) and on skills 5 and 10, so soldier rebuilds end
 * by rebuilding the hero. SE plays sound effects, with a static instance for its two static calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ParameMane : MonoBehaviour {
    /// <summary>
    /// Number of hero skill slots; heroSkillLV and both skill caches are indexed by contentID 0 to
    /// 12, and slot 0 holds the hero's own level.
    /// </summary>
    private const int contentIDMAX = 13;

    public MainGame mainC;
    public MainParameMana mainParaMana;
    public MyManager myMana;
    public EnemyFloorManager enemyFloorMane;
    public DataMy dataMy;

    /// <summary>
    /// Count of soldier types, taken from dataMy.param in Start; it sizes lvMy and lvMyParame and
    /// bounds every soldier loop.
    /// </summary>
    private int mySyuTimesMax;

    /* SKILL */
    private SkillParame[] lvSkillParame;
    /// <summary>
    /// Next-level record per skill; after a level-up getSkillParame finds the new level here and
    /// reuses it as the current record, so only the following level is computed anew.
    /// </summary>
    private SkillParame[] lvNextSkillParame;

    /* MY PARAME */
    private dataMyPrame lvHeroParame;
    /// <summary>
    /// Latest record per soldier type, indexed like dataMy.param; entries with lv 0 are types not
    /// yet bought.
    /// </summary>
    private dataMyPrame[] lvMyParame;

    /// <summary>
    /// Sum of atk over soldier types with a level above 0, recomputed by setMyPrameStat when
    /// allAtkUp is true; getHeroLvUpStat adds skill 10's i1 percent of it to hero attack.
    /// </summary>
    private double allatk = 0;

    /// <summary>
    /// Level per skill slot, saved under the key heroSkillLV; index 0 is the hero level, which the
    /// requirements in skillZyouken compare against.
    /// </summary>
    [HideInInspector] public int[] heroSkillLV;
    /// <summary>
    /// Level per soldier type, saved under the key lvMy; 0 means the type is not bought.
    /// </summary>
    [HideInInspector] public int[] lvMy;

    /* ITEM DATA */
    public KakeraParameMane kakeraParaMana;

    /// <summary>
    /// Seconds left before Update saves coins and the matching level array; each purchase sets it
    /// back to 2, so a burst of purchases is saved once, two seconds after the last one.
    /// </summary>
    private float lvHeroSaveTime;
    private float lvMySaveTime;

    /// <summary>
    /// Item multipliers, 1 plus one percent per point of items 0, 8 and 9, set by updateItem and
    /// read by the formulas of skills 3, 6 and 7. Example: 15 points gives 1.15.
    /// </summary>
    public float item0BerserkerKakuritu = 1;
    public float item8Skill1 = 1;
    public float item9Skill2 = 1;

    /* GET PLAYER DATA */
    /// <summary>
    /// アイテムを活用して、データをUPDATEする
    /// </summary>
    public void updateItem() {
        item0BerserkerKakuritu = 1f + kakeraParaMana.getPara(0) * 0.01f;
        item8Skill1 = 1f + kakeraParaMana.getPara(8) * 0.01f; // ドーピング
        item9Skill2 = 1f + kakeraParaMana.getPara(9) * 0.01f; // 金の雨

        // Forced rebuilds, because the cached records of these skills hold values made with the
        // old multipliers and would otherwise be returned unchanged.
        setSkillPrameStat(3, true);
        setSkillPrameStat(6, true);
        setSkillPrameStat(7, true);

        // All soldiers are rebuilt, the last one with the total, which then rebuilds the hero, so
        // item bonuses reach both and the skill 10 share of soldier attack.
        for (int id = 0; id < mySyuTimesMax - 1; id++)
        {
            setMyPrameStat(id, false);
        }
        setMyPrameStat(mySyuTimesMax - 1);
    } // updateItem //

    /// <summary>
    /// スキルデータ初期化
    /// </summary>
    public void firstInit() {
        heroSkillLV = ES2Load.LoadIntArray(contentIDMAX, "heroSkillLV");
		// A loaded hero level of 0 is raised to 1, so the hero starts at level 1.
		if (heroSkillLV[0] == 0)
		{
			heroSkillLV[0] = 1;
		}
		// Both caches must exist before Start calls setSkillPrameStat, which is why this method
		// has to run before Start.
		lvSkillParame = new SkillParame[contentIDMAX];
        lvNextSkillParame = new SkillParame[contentIDMAX];
    } //firstInit//

	/// <summary>
	/// スタート時は通る
	/// </summary>
	void Start () {
        mySyuTimesMax = dataMy.param.Count;
        lvMy = ES2Load.LoadIntArray(mySyuTimesMax, "lvMy");

        lvMyParame = new dataMyPrame[mySyuTimesMax];

        // Skills are built first with the forced flag, which skips their hero and soldier side
        // effects; the soldier pass after them then builds every soldier record and, through the
        // last one, the hero.
        for (int i = 0; i < contentIDMAX; i++)
        {
            setSkillPrameStat(i, true);
        }
        for (int i = 0; i < mySyuTimesMax-1; i++)
        {
            setMyPrameStat(i, false);
        }
        setMyPrameStat(mySyuTimesMax-1);

    } // Start //

    public void gameStart() {
        
    } // gameStart //
    
    /// <summary>
    /// Starts a new run: every skill goes back to 0 except the hero at 1, every soldier to 0, both
    /// caches are dropped and rebuilt, the soldier cursor is reset, and item 25's free levels are
    /// applied before lvMy is saved.
    /// </summary>
    public void gameReset() {
        heroSkillLV = new int[contentIDMAX];
        heroSkillLV[0] = 1;
        ES2.Save(heroSkillLV, "heroSkillLV");

        lvSkillParame = new SkillParame[contentIDMAX];
        lvNextSkillParame = new SkillParame[contentIDMAX];

        for (int i = 0; i < contentIDMAX; i++)
        {
            setSkillPrameStat(i, true);
        }

        lvMy = new int[mySyuTimesMax];
        lvMyParame = new dataMyPrame[mySyuTimesMax];

        for (int i = 0; i < mySyuTimesMax-1; i++)
        {
            setMyPrameStat(i, false);
        }
        setMyPrameStat(mySyuTimesMax - 1);

        tOnLvMy = 0;
        myLvUpItem25Senyou();
        ES2.Save(lvMy, "lvMy");
    } // gameReset //

    /// <summary>
    /// ビクりをするスキルがあるか確認
    /// </summary>
    public bool heroBikkuriyouKakunin() {
        // Reports whether something on the hero side is affordable right now: the hero while at
        // level 1, or any skill other than 11 still at level 0, whose next cost coinIsUP accepts.
        // Skills already above 0, and the hero above 1, are not checked.
        int max = contentIDMAX;
        SkillParame skillp = getSkillParame(0);
        if (skillp.lv == 1)
        {
            double coinNextCost = skillp.coinNextCost;
            if (mainParaMana.coinIsUP(coinNextCost))
            {
                return true;
            }
        }

        for (int i = 1; i < max; i++)
        {
            // 特殊用
            if (i == 11)
            {
                continue;
            }
            else
            {
                skillp = getSkillParame(i);
                if (skillp.lv == 0)
                {
                    double coinNextCost = skillp.coinNextCost;
                    if (mainParaMana.coinIsUP(coinNextCost))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// ビクりをするスキルがあるか確認
    /// </summary>
    public bool soldierBikkuriyouKakunin()
    {
        // Starts two types below the cursor from getOnLvMy and checks only the first type still at
        // level 0; the break ends the scan there whether or not it is affordable. Example: cursor
        // 5 starts at type 3; if types 3 and 4 are bought, type 5's cost decides the result.
        int soldierSyuNow = tOnLvMy - 2;
        if (soldierSyuNow < 0) { soldierSyuNow = 0; }
        for (int i = soldierSyuNow; i < mySyuTimesMax; i++)
        {
            if (lvMyParame[i].lv == 0)
            {
                double coinNextCost = lvMyParame[i].coinNextCost;
                if (mainParaMana.coinIsUP(coinNextCost))
                {
                    return true;
                }
                break;
            }
        }
        return false;
    }

    /// <summary>
    /// Buys one level of skill id if coinIsUP accepts its next cost: coins are deducted, the level
    /// raised, a save armed and the new level returned; otherwise -1 is returned and nothing
    /// changes.
    /// </summary>
    public int heroSkillLVUP(int id) {
        SkillParame skillp = getSkillParame(id);
        double coinNextCost = skillp.coinNextCost;
        if (mainParaMana.coinIsUP(coinNextCost))
        {
            mainParaMana.setCoinP(-coinNextCost);
            // The rebuild below runs without the forced flag, so the cached next-level record
            // becomes the current one and the skill's effect is applied to the managers.
            heroSkillLV[id]++;

            // Arms the delayed save in Update; coins and heroSkillLV are written once this timer
            // runs out.
            lvHeroSaveTime = 2;

            // 原因用設定 //
            setSkillPrameStat(id, false);
			// Skill 12's text stays locked until skill 2 is above level 4, so a skill 2 purchase
			// also rebuilds 12 to refresh that lock.
			if (id == 2)
			{
				setSkillPrameStat(12, false);
			}

            // 強制開始用の設定をONにする //
            if (heroSkillLV[id] == 1)
            {
                // On a skill's first level, the skill whose locked text depends on it is rebuilt
                // so its name and lines appear: 5 leads to 10, 9 to 11, 12 to none, and the rest
                // to id + 1, as with 1 unlocking 2 and 6 unlocking 7.
                if (id == 5)
                {
                    setSkillPrameStat(10, false);
                }
                else if (id == 9)
                {
                    setSkillPrameStat(11, false);
                }
                else if (id != 12)
                {
                    setSkillPrameStat(id + 1, false);
                }
            }
            return heroSkillLV[id];
        }
        return -1;
    }

    /// <summary>
    /// Buys one level of soldier type id at lvMyParame[id].coinNextCost; the rebuild with allAtkUp
    /// refreshes allatk and the hero. Returns false, with nothing changed, when coinIsUP refuses.
    /// </summary>
    public bool myLvUp(int id) {
        double coinNextCost = lvMyParame[id].coinNextCost;
        if (mainParaMana.coinIsUP(coinNextCost))
        {
            mainParaMana.setCoinP(-coinNextCost);
            lvMy[id]++;

            lvMySaveTime = 2;

            setMyPrameStat(id);
            return true;
        }
        return false;
    } // myLvUp //

    public void myLvUpItem25Senyou()
    {
        // Item 25 gives one free level to each of the first itemLv soldier types; it adds to lvMy
        // without cost or save, so its caller saves lvMy.
        int itemLv = (int)kakeraParaMana.getPara(25);
        for (int id = 0; id < itemLv; id++)
        {
            lvMy[id]++;
            setMyPrameStat(id);
        }
    } // myLvUpItem25Senyou //
    /// <summary>
    /// Cursor to the first soldier type still at level 0; only getOnLvMy moves it forward and
    /// gameReset sets it back to 0.
    /// </summary>
    int tOnLvMy = 0;

    public int getOnLvMy()
    {
        // Advances past types that have a level and returns the first unbought index, or
        // mySyuTimesMax when all are bought. Example: lvMy of 3, 1, 0, 2 stops at index 2.
        while (tOnLvMy < mySyuTimesMax)
        {
            if (lvMy[tOnLvMy] == 0)
            {
                break;
            }
            tOnLvMy++;
        }
        return tOnLvMy;
    }

    /// <summary>
    /// 文字列を保存
    /// </summary>
    private void setSkillStrData(SkillParame t)
    {
        // Fills a record's display fields from its contentID: localized name, description, value
        // line and requirement line. backColor is 0 for passive skills and 2 for 6 to 9 and 11.
        // While the prerequisite skill is at level 0 (for 12, at level 4 or below) the name shows
        // as ? ? ? ? and the other lines are blank.
        int backColor = 0;
        int contentID = t.contentID;

        string strName = string.Empty;
        string strSetumei = string.Empty;
        string strPrame = string.Empty;
        string strZouken = string.Empty;

        /* 表記を変える */
        if (contentID == 0)
        {
            strName = L.g("勇者");
        }
        else if (contentID == 1)
        {
            backColor = 0;

            strName = L.g("召喚");
            strSetumei = L.g("同時に") + "\n";

            strPrame = L.g("勇者の数") + " : [0]";
        }
        else if (contentID == 2)
        {
            backColor = 0;
            strName = L.g("モンスター封印");
            strSetumei = L.g("封印した");
            strPrame = L.g("階数") + " : [0]";
            strZouken = L.g("条件") + " : " + L.g("最上階が[0]以上");
            if (getSkillParame(1).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* 自動封印 */
        else if (contentID == 12)
        {
            backColor = 0;
            strName = L.g("モンスター自動封印");
            strSetumei = L.g("最上階レベルに");
            strPrame = L.g("自動") + " : [0]";
            strZouken = L.g("条件") + " : " + L.g("最上階が[0]以上");
            if (getSkillParame(2).lv <= 4)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* バーサーカー */
        else if (contentID == 3)
        {
            backColor = 0;
            strName = L.g("勇者バーサーカー");

            strSetumei = L.g("能力が大幅に");
            strPrame = L.g("出現確率") + " : [0]%";
            strZouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
            if (getSkillParame(2).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* 育成速度 */
        else if (contentID == 4)
        {
            backColor = 0;
            strName = L.g("育成速度");
            strSetumei = L.g("兵士の出現速度が増加") + "\n";
            strPrame = L.g("出現速度") + " : [0]%";
        }
        /* パワーアップ */
        else if (contentID == 5)
        {
            backColor = 0;
            strName = L.g("パワーアップ");
            strSetumei = L.g("勇者と兵士のHPと攻撃力が増加") + "\n";
            strPrame = "HP : [0]%, " + L.g("攻撃力") + " : [1]%";
            if (getSkillParame(4).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* 名声 */
        else if (contentID == 10)
        {
            backColor = 0;
            strName = L.g("名声");
            strSetumei = L.g("全兵士の攻撃力に") + "\n";
            strPrame = L.g("増加率") + " : [0]%";
            if (getSkillParame(5).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* ドーピング */
        else if (contentID == 6)
        {
            backColor = 2;
            strName = L.g("スキル ドーピング");
            strSetumei = L.g("一定時間、兵士の出現速度と");

            strPrame = L.g("出現速度") + " : [0]%, " + L.g("移動速度") + " : [1]%";
            strZouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
        }
        /* 金の雨 */
        else if (contentID == 7)
        {
            backColor = 2;
            strName = L.g("スキル 金の雨");
            strSetumei = L.g("一定時間、敵の落とす獲得コイン");
            strPrame = L.g("増加率") + " : [0]%";
            strZouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
            if (getSkillParame(6).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* ワープ */
        else if (contentID == 8)
        {
            backColor = 2;
            strName = L.g("スキル ワープ");
            strSetumei = L.g("一定時間、兵士を最上階に");
            strPrame = L.g("ワープ確率") + " : [0]%";
            strZouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
            if (getSkillParame(7).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* 究極召喚 */
        else if (contentID == 9)
        {
            backColor = 2;
            strName = L.g("スキル 究極召喚");
            strSetumei = L.g("一定時間、兵士を最上階に");
            strSetumei = L.g("一定時間、同時に召喚できる数が");
            strPrame = L.g("増加同時召喚数") + " : [0], " + L.g("1秒毎の召喚数") + " : [1]";
            strZouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
            if (getSkillParame(8).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }
        /* 別世界 */
        else if (contentID == 11)
        {
            backColor = 2;
            strName = L.g("別世界");
            strSetumei = L.g("装備アイテムを引き継ぎ");
            strPrame = string.Empty;
            strZouken = L.g("条件") + " : " + L.g("勇者が[0]LV以上");
            if (getSkillParame(9).lv == 0)
            {
                strName = "? ? ? ?";
                strSetumei = strZouken = strPrame = string.Empty;
            }
        }

        // [0] takes i1 and [1] takes i2; i2 stays -1 for skills with no second value, so [1] is
        // left alone there. Example: skill 5 at level 2 fills both the HP and attack slots with
        // 20.
        strPrame = strPrame.Replace("[0]", t.i1 + "");
        if (t.i2 != -1)
        {
            strPrame = strPrame.Replace("[1]", t.i2 + "");
        }
        t.backColor = backColor;
        t.name = strName;
        t.setumei = strSetumei;
        t.prmae = strPrame.Replace("[0]", t.i1 + "");
        // A requirement line is shown only when zyoukeni1 is set, which getSkillParame does at
        // level 0 for most skills and at every level for skill 2.
        if (t.zyoukeni1 != 0)
        {
            t.zyouken = strZouken.Replace("[0]", t.zyoukeni1 + "");
        }
        else
        {
            t.zyouken = string.Empty;
        }
    } // 説明文を格納

    /// <summary>
    /// Builds the current and next-level records of one skill, stores their text and caches them,
    /// then applies the skill's effect. With the forced flag the cache is bypassed and the hero and
    /// soldier rebuilds are skipped, which lets Start, gameReset and updateItem rebuild all skills
    /// first and the soldiers once afterwards.
    /// </summary>
    private void setSkillPrameStat(int contenID, bool kyouseiUp_kaisizi = false) {
        // LV
        SkillParame parameNow = getSkillParame(contenID, 0, kyouseiUp_kaisizi);
        setSkillStrData(parameNow);
        // The current record is cached before the next one is fetched; after a level-up the old
        // next record has just become current, so the next lookup finds no match and computes the
        // following level.
        lvSkillParame[contenID] = parameNow;

        // NEXT LV
        SkillParame parameNext = getSkillParame(contenID, 1, kyouseiUp_kaisizi);
        setSkillStrData(parameNext);
        lvNextSkillParame[contenID] = parameNext;

        if (contenID == 0)
        {
            if (!kyouseiUp_kaisizi)
            {
                setHeroPrameStat(true);
            }
        }
        else if (contenID == 1)
        {
            // Skill 1 passes its i1, 5 plus 2 per level, to setHeroOkTimes.
            myMana.setHeroOkTimes((int)parameNow.i1);
        }
        else if (contenID == 2)
        {
			// Skill 2 passes i1, 10 per level; skill 12 below passes i1, 14 minus its level and 0
			// at level 0.
			enemyFloorMane.activeFloorMinOn((int)parameNow.i1);
        }
        else if (contenID == 12)
        {
			enemyFloorMane.activeFloorMinAutoSet((int)parameNow.i1);
        }
        else if (contenID == 3)
        {
            // i1 is a percent, so 4.5 is passed as 0.045.
            myMana.setBerserkerKakuritu(parameNow.i1 * 0.01f);
        }
        else if (contenID == 10)
        {
            if (!kyouseiUp_kaisizi)
            {
                setHeroPrameStat(true);
            }
        }
        else
        {
            // Any other skill rebuilds every soldier record, the last with allAtkUp so the hero is
            // rebuilt too. Timed skills 6 to 9 at level 1 or below also make the active-skill
            // manager set up its skills.
            if (!kyouseiUp_kaisizi)
            {
                for (int id = 0; id < mySyuTimesMax-1; id++)
                {
                    setMyPrameStat(id, false);
                }
                setMyPrameStat(mySyuTimesMax - 1);
                if (parameNow.lv <= 1)
                {
                    if (contenID >= 6 && contenID <= 9)
                    {
                        mainC.zikkouSkillManeC.settingActiveSkill();
                    }
                }
            }
        }
    } // SET //

    /// <summary>
    /// スキルパレメーターを取得 (initialized by コンテンツandlv)
    /// plusLvは、一時的に＋はいるレベル
    /// kyouseiUp == データ強制更新 (get param 時。using when get first stat)
    /// </summary>
    public SkillParame getSkillParame(int contenID, int plusLv = 0, bool kyouseiUp = false) {
        int lv = heroSkillLV[contenID] + plusLv;

        // 原因UPではない場合は、あるレベルor次のレベルの値で返す
        if (!kyouseiUp)
        {
            // Without the forced flag a cached record is returned when its lv equals the requested
            // level, or when the skill has a nonzero maxlv that the level has reached; the current
            // cache is checked before the next one.
            if (lvSkillParame[contenID] != null)
            {
                SkillParame cached = lvSkillParame[contenID];
                if (cached.lv == lv || (cached.maxlv != 0 && cached.maxlv <= lv))
                {
                    return cached;
                }
            }
            if (lvNextSkillParame[contenID] != null)
            {
                SkillParame cached = lvNextSkillParame[contenID];
                if (cached.lv == lv || (cached.maxlv != 0 && cached.maxlv <= lv))
                {
                    return cached;
                }
            }
        }

        // Otherwise a new record is computed: i1 and i2 are the skill's values at this level,
        // while coin is the price of the following level, since the formulas raise their base to
        // lvUP.
        int lvNow = lv;
        int lvUP = lv + 1;
        int lvMae = lv - 1;

        // zyoukeni1 is the requirement that skillZyouken checks, 0 meaning none; maxlv 0 leaves
        // the cache rule above without a cap.
        int zyoukeni1 = 0;
        int maxlv = 0;

        double coin = 0;
        // i1 and i2 stay -1 for skills that do not set them, which setSkillStrData reads as no
        // second value.
        float i1 = -1, i2 = -1;

        if (contenID == 0) /* 勇者 */
        {
            // The hero's price is the coin cost carried by its stat record at this level.
            dataMyPrame mp = getHeroLvUpStat(lv);
            coin = mp.coinNextCost;
        }
        else if (contenID == 1) /* 召喚 */
        {
            // Example: lv 0 gives i1 5 and coin 8^1 * 500 - 3000 = 1000; lv 1 gives i1 7 and coin
            // 8.51^2 * 500 - 4000 - 3000 = 29210.05.
            i1 = 5 + lv * 2;
            coin = System.Math.Pow(8 + lv * 0.5 + lv * lv * 0.01, lvUP) * 500 - 4000 * lv * lv - 3000;
        }
        else if (contenID == 2) /* モンスター封印 */
        {
            i1 = lv * 10;
            if (lv == 0) { i1 = 0; }
            // The floor requirement is 16 plus 10 per level with a minimum of 20: lv 0 needs 20,
            // lv 1 needs 26. The price is 12 times the floor coin value at that requirement.
            zyoukeni1 = 16 + lv * 10;
            maxlv = 6;
            if (zyoukeni1 < 20)
            {
                zyoukeni1 = 20;
            }
            coin = enemyFloorMane.getCoin(zyoukeni1, 0, false, false) * 12f;
        }
        else if (contenID == 12) /* モンスター自動封印 */
        {
            i1 = 14 - lv;
            if (lv == 0) { i1 = 0; }
            if (lv == 0)
            {
                zyoukeni1 = 66;
            }
            maxlv = 7;
            // lv / 2 is integer division. Example: lv 3 prices floor 66 + 15 + 20 * 9 = 261.
            coin = enemyFloorMane.getCoin(66 + lv * 5 + (19 + lv / 2) * lv * lv, 0, false, false) * 12f;
        }
        else if (contenID == 3) /* バーサーカー */
        {
            // The chance rises 0.5 per level to 4 at lv 5, 0.2 per level to 6 at lv 15, then 0.1
            // per level; it is then scaled by the item 0 multiplier and cut to two decimals.
            // Example: lv 6 gives 4.2 before scaling.
            if (lv <= 5)
            {
                i1 = 1.5f + lv * 0.5f;
            }
            else if (lv <= 15)
            {
                i1 = 4f + (lv - 5) * 0.2f;
            }
            else
            {
                i1 = 6f + (lv - 15) * 0.1f;
            }
            i1 *= item0BerserkerKakuritu;
            i1 = ((int)(i1*100))*0.01f;
            if (lv == 0) { i1 = 0; }
            // lv 0 costs 28 * 100 + 497200 = 500000.
            coin = System.Math.Pow(28, lvUP) * 100 + 7200 + 490000;
            if (lv == 0) { zyoukeni1 = 50 ; }
            maxlv = 31;
        }
        else if (contenID == 4) /* 育成速度 */
        {
            // The percent rises 2 per level to 6 at lv 3, 1 per level to 10 at lv 7, 0.5 per level
            // to 20 at lv 27, then 0.2 per level, reaching 25.2 at the cap lv 53. lv 0 costs 30 *
            // 2000 - 10000 = 50000.
            if (lv <= 3)
            {
                i1 = lv * 2;
            }
            else if (lv <= 7)
            {
                i1 = 6 + (lv - 3) * 1;
            }
            else if (lv <= 27)
            {
                i1 = 10 + (lv - 7) * 0.5f;
            }
            else
            {
                i1 = 20 + (lv - 27) * 0.2f;
            }
            coin = System.Math.Pow(30, lvUP) * 2000 - 10000;
            maxlv = 53;
        }
        else if (contenID == 5) /* 帝国 */
        {
            // HP and attack each gain 10 percent per level; lv 0 costs 24 * 1000 + 56000 = 80000.
            i1 = lv * 10;
            i2 = lv * 10;
            coin = System.Math.Pow(24, lvUP) * 1000f + 56000;
        }
        else if (contenID == 10) /* 名声 */
        {
            // 1 percent plus 1 per level of total soldier attack; lv 0 costs 75 * 20000 = 1500000.
            i1 = 1f + lv * 1f;
            if (lv == 0) { i1 = 0; }
            coin = System.Math.Pow(75, lvUP) * 20000;
        }
        else if (contenID == 6) /* ドーピング */
        {
            // lvMae is lv - 1, so lv 1 gives 50 and 50, and lv 3 with no item bonus gives 70 and
            // 60; the second value stops at 100. lv 0 costs 5 * 2000 + 10000 = 20000.
            i1 = 50f + lvMae * 10f * item8Skill1;
            i2 = 50f + lvMae * 5f * item8Skill1;
            if (i2 > 100f)
            {
                i2 = 100;
            }
            if (lv == 0) { i1 = i2 = 0; }
            coin = System.Math.Pow(5 + lv, lvUP) * 2000 + 10000;
            if (lv == 0) { zyoukeni1 = 30; }
        }
        else if (contenID == 7) /* 金の雨 */
        {
            // lv 1 gives 100, lv 3 with no item bonus 120; lv 0 costs 6 * 150000 + 100000 =
            // 1000000.
            i1 = 100f + lvMae * 10f * item9Skill2;
            if (lv == 0) { i1 = 0; }
            coin = System.Math.Pow(6 + lv, lvUP) * 150000 + 100000;
            if (lv == 0) { zyoukeni1 = 70; }
        }
        else if (contenID == 8) /* ワープ */
        {
            // 3 per level from 40 at lv 1 to 67 at lv 10, then 2 per level from 70 at lv 11 to 82
            // at the cap lv 17.
            if (lv <= 10)
            {
                i1 = 40f + lvMae * 3f;
            }
            else
            {
                i1 = 70f + (lvMae - 10) * 2f;
            }
            if (lv == 0) { i1 = 0; }
            coin = System.Math.Pow(12 + lv, lvUP) * 50000000;
            if (lv == 0) { zyoukeni1 = 100; }
            maxlv = 17;
        }
        else if (contenID == 9) /* 究極召喚 */
        {
            // lv 1 gives 50 and 10; each later level adds 5 and 1.
            i1 = 50f + lvMae * 5f;
            i2 = 10f + lvMae * 1f;
            if (lv == 0) { i1 = i2 = 0; }
            coin = System.Math.Pow(8 + lv + lv * lv * 0.3, lvUP) * 50000000000;
            if (lv == 0) { zyoukeni1 = 400; }
        }
        else if (contenID == 11) /* 別世界 */
        {
            // No values and a fixed price; only the hero level 500 requirement at lv 0 varies.
            i1 = i2 = 0;
            coin = 10000000000000;
            if (lv == 0) { zyoukeni1 = 500; }
        }

        // 3は現在の値、今から上がる値、その上がる値になるコスト
        SkillParame p = new SkillParame();
        p.setPrame(contenID, lvNow, i1, i2, coin, zyoukeni1, maxlv);

        return p;
    }
    /// <summary>
    /// Checks a record's requirement: skills 2 and 12 against myMana.bestFloor, skills 3, 6 to 9
    /// and 11 against the hero level in slot 0; any other skill always passes.
    /// </summary>
    public bool skillZyouken(SkillParame t)
    {
        int i1 = t.zyoukeni1;
        int contenID = t.contentID;
        if (contenID == 2) // mons
        {
            if (i1 > myMana.bestFloor) { return false; }
        }
        else if (contenID == 12) // monsauto
        {
            if (i1 > myMana.bestFloor) { return false; }
        }
        else if (contenID == 3) // beser
        {
            if (i1 > heroSkillLV[0]) { return false; }
        }
        else if (contenID == 6) // dop
        {
            if (i1 > heroSkillLV[0]) { return false; }
        }
        else if (contenID == 7) // money
        {
            if (i1 > heroSkillLV[0]) { return false; }
        }
        else if (contenID == 8) // warp
        {
            if (i1 > heroSkillLV[0]) { return false; }
        }
        else if (contenID == 9) // save
        {
            if (i1 > heroSkillLV[0]) { return false; }
        }
        else if (contenID == 11) // park
        {
            if (i1 > heroSkillLV[0]) { return false; }
        }
        return true;
    }

    /// <summary>
    /// Rebuilds the hero record, bypassing its cache, and hands it to the unit manager.
    /// </summary>
    private void setHeroPrameStat(bool kyouseiUp = false) {
        lvHeroParame = getHeroLvUpStat(heroSkillLV[0], kyouseiUp);
        myMana.setParame(lvHeroParame);
    }
    /// <summary>
    /// Rebuilds one soldier record, bypassing the cache, and hands the whole array with the changed
    /// index to the unit manager. With allAtkUp, allatk is summed again over bought types and the
    /// hero rebuilt, since skill 10 adds a share of that sum to hero attack; bulk rebuilds pass
    /// false for all but the last type so this runs once.
    /// </summary>
    private void setMyPrameStat(int id, bool allAtkUp = true) {
        // データ設定
        DataMy.Param param = dataMy.param[id];

        lvMyParame[id] = getMyLvUpStat(param, lvMy[id], true);
        myMana.setParame(lvMyParame, id);

        if(allAtkUp) {
            allatk = 0;
            for (int i = 0; i < mySyuTimesMax; i++)
            {
                if (lvMyParame[i].lv != 0)
                {
                    allatk += lvMyParame[i].atk;
                }
            }
            setHeroPrameStat(true);
        }
    }

    public dataMyPrame getMyLvUpStat(int id) {
        return lvMyParame[id];
    }

    /// <summary>
    /// Computes the record plusLV levels above the type's current level without storing it in
    /// lvMyParame.
    /// </summary>
    public dataMyPrame getMyLvUpStatPlus(int id, int plusLV) {
        DataMy.Param param = dataMy.param[id];
        return getMyLvUpStat(param, lvMyParame[id].lv + plusLV);
    }

    /// <summary>
    /// 勇者データ取得
    /// </summary>
    public dataMyPrame getHeroLvUpStat() {
        // Builds the hero record on first use.
        if(lvHeroParame == null) { setHeroPrameStat(true); }
        return lvHeroParame;
    }

	/// <summary>
	/// 兵士[シュのデータ取得]の最大値
	/// </summary>
	public int getMySyuTimeMax()
	{
		return mySyuTimesMax;
	}

    /// <summary>
    /// 勇者苦戦力をlvに応じて設定
    /// </summary>
    /// <param name="lv">勇者のlv</param>
    /// <param name="kyouseiUp">強制更新(初期に読むため)</param>
    public dataMyPrame getHeroLvUpStat(int lv, bool kyouseiUp = false) {
        if(lvHeroParame != null && !kyouseiUp && lvHeroParame.lv == lv) {
            return lvHeroParame;
        }

        dataMyPrame stat = new dataMyPrame();
        stat.id = -1; // my ID
        stat.lv = lv;
        // Base HP and attack come from a growth value atkHpBairitu, linear plus a quadratic term
        // plus bonuses every 10 and 50 levels, times pBai, a product of step bonuses every 100,
        // 500, 1000, 2000 and 10000 levels; lvBairituBai adds 0.5 per full thousand levels.
        double lvd = lv;
        double lv1 = lv;
        double lv2 = lv + 1;

        double hp, atk;
        float speed;

        /* HPとATKの計算 */
        double atkHpBairitu;
        atkHpBairitu = lv1 + lv1 * lv2 * 0.5 * 0.45;
        atkHpBairitu += heroAtkHpBairitu(lv2, 10, 0.4);
        atkHpBairitu += heroAtkHpBairitu(lv2, 50, 0.4);

        double ip = (int)(lv1 * 0.1) * 10;
        double lvBairituBai = 1 + (int)(lv1 * 0.001) * 0.5;
        double pBai = 1;
        pBai *= (1 + heroAtkHpBairitu(lv2, 100, 1.5 + lv1 * 0.007 + ip * 0.008, 0.5));
        pBai *= (1 + heroAtkHpBairitu(lv2, 500, 1.75 + lv1 * 0.002));
        pBai *= (1 + heroAtkHpBairitu(lv2, 1000, 1e-07 * lv1 * lv1 * lv1, 100));
        pBai *= (1 + heroAtkHpBairitu(lv2, 2000, 1e-06 * lv1 * lv1 * lv1, 1000));
        pBai *= (1 + heroAtkHpBairitu(lv2, 10000, 0.01 * lv1 * lv1 * lv1 * lv1, 10000));

        hp = ((3f + lv1 * 0.0276 + lvBairituBai) * (1 + atkHpBairitu * pBai * 0.46) * lvBairituBai) + lv1 * 2f - 4;
        atk = ((1 + lv1 * 0.0252) * (1 + atkHpBairitu * pBai * 0.45) * lvBairituBai) + lv1 * 2f - 2;

        /* lvに応じて倍率を決める */
        double bairitu;
        // Cost multiplier interpolated linearly inside level bands, from minBai at aaMin to maxBai
        // at aaMax; some bands start above where the previous one ended, so the multiplier can
        // jump or fall at band edges. Example: lv 50 lies in 20 to 98, giving 1.77 + 30/78 * 1.23,
        // about 2.243.
        if (lvd <= 0)
        {
            bairitu = 1f;
        }
        else
        {
            double minBai = 1;
            double maxBai = 1;
            double aaMax = 1;
            double aaMin = 1;
            if (lvd <= 8f)
            {
                minBai = 1f;
                maxBai = 1.2;
                aaMin = 1f;
                aaMax = 8f;
            }
            else if (lvd <= 19)
            {
                minBai = 1.3;
                maxBai = 1.75;
                aaMin = 9f;
                aaMax = 19f;
            }
            else if (lvd <= 98f)
            {
                minBai = 1.77;
                maxBai = 3f;
                aaMin = 20f;
                aaMax = 98f;
            }
            else if (lvd <= 105)
            {
                minBai = 5;
                maxBai = 2.6;
                aaMin = 99f;
                aaMax = 105f;
            }
            else if (lvd <= 498f)
            {
                minBai = 2.62;
                maxBai = 3.6;
                aaMin = 106f;
                aaMax = 498f;
            }
            else if (lvd <= 505f)
            {
                minBai = 7f;
                maxBai = 4.5;
                aaMin = 499f;
                aaMax = 505f;
            }
            else if (lvd <= 998f)
            {
                minBai = 4.5;
                maxBai = 7.5;
                aaMin = 506f;
                aaMax = 998f;
            }
            else
            {
                // From level 1999 on, each thousand-level band moves the range up by 2. Example:
                // lv=2500 gives band=1, minBai 10, aaMin 1999.
                double band = (int)(lvd / 1000f) - 1;
                if (band < 0) { band = 0; }
                minBai = 8f + band * 2f;
                maxBai = 10.2 + band * 2f;
                aaMin = 999f + band * 1000f;
                aaMax = 1998f + band * 1000f;
            }
            bairitu = minBai + ((lvd - aaMin) / (aaMax - aaMin)) * (maxBai - minBai);
        }

        // The same formulas evaluated one level higher give the power pw, weighted 0.45 HP and
        // 0.55 attack, which sets the price of the next level.
        lv1 = lv + 1;
        lv2 = lv1 + 1;

        atkHpBairitu = lv1 + lv1 * lv2 * 0.5 * 0.45;
        atkHpBairitu += heroAtkHpBairitu(lv2, 10, 0.4);
        atkHpBairitu += heroAtkHpBairitu(lv2, 50, 0.4);

        ip = (int)(lv1 * 0.1) * 10;
        lvBairituBai = 1 + (int)(lv1 * 0.001) * 0.5;
        pBai = 1;
        pBai *= (1 + heroAtkHpBairitu(lv2, 100, 1.5 + lv1 * 0.007 + ip * 0.008, 0.5));
        pBai *= (1 + heroAtkHpBairitu(lv2, 500, 1.75 + lv1 * 0.002));
        pBai *= (1 + heroAtkHpBairitu(lv2, 1000, 1e-07 * lv1 * lv1 * lv1, 100));
        pBai *= (1 + heroAtkHpBairitu(lv2, 2000, 1e-06 * lv1 * lv1 * lv1, 1000));
        pBai *= (1 + heroAtkHpBairitu(lv2, 10000, 0.01 * lv1 * lv1 * lv1 * lv1, 10000));

        double hpn = ((3f + lv1 * 0.0276 + lvBairituBai) * (1 + atkHpBairitu * pBai * 0.46) * lvBairituBai) + lv1 * 2f - 4;
        double atkn = ((1 + lv1 * 0.0252) * (1 + atkHpBairitu * pBai * 0.45) * lvBairituBai) + lv1 * 2f - 2;
        double pw = hpn * 0.45 + atkn * 0.55;

        /* 攻撃スピードとコイン量 */
        double coin = pw * bairitu - 4;

        // lv / 10 is integer division. Above 120, each step halves the excess over a threshold 20
        // higher than the last. Example: lv 500 gives 150, then 135; lv 1500 gives 250, then 185,
        // 162.5 and 161.25.
        speed = 100 + lv / 10;
        if (speed > 120) { speed = speed * 0.5f + 60f; }
        if (speed > 140) { speed = speed * 0.5f + 70f; }
        if (speed > 160) { speed = speed * 0.5f + 80f; }
        if (speed > 180) { speed = speed * 0.5f + 90f; }
        if (speed > 200) { speed = speed * 0.5f + 100f; }
        if (speed > 220) { speed = speed * 0.5f + 110f; }
        if (speed > 240) { speed = speed * 0.5f + 120f; }
        if (speed > 250) { speed = 250; }
        // Skill 5 adds its percents to HP and attack, items 1 and 29 to HP, items 2 and 30 to
        // attack, item 3 to speed, and item 21 lowers the cost before flooring. Skill 10 adds i1
        // percent of allatk to attack: allatk 1000 with i1 3 adds 30.
        SkillParame s5 = getSkillParame(5);
        float s5HpBai = 1 + (s5.i1 * 0.01f);
        float s5AtkBai = 1 + (s5.i2 * 0.01f);

        SkillParame s10 = getSkillParame(10);
        float itemHpBai = 1f + kakeraParaMana.getPara(1) * 0.01f + kakeraParaMana.getPara(29) * 0.01f;
        float itemAtkBai = 1f + kakeraParaMana.getPara(2) * 0.01f + kakeraParaMana.getPara(30) * 0.01f;
        float p21Down = 1 - kakeraParaMana.getPara(21) * 0.01f;
        float p3Speed = 1 + kakeraParaMana.getPara(3) * 0.01f;

        stat.hp = hp * s5HpBai * itemHpBai;
        stat.atk = atk * s5AtkBai *itemAtkBai + (allatk * s10.i1 * 0.01f);
        stat.speed = speed * p3Speed;
        stat.coinNextCost = System.Math.Floor(coin * p21Down);

        return stat;
    }
    public dataMyPrame getMyLvUpStat(DataMy.Param param, int lv, bool kyouseiUp = false) {
        int myID = param.ID;
        // The cache is keyed by param.ID; with kyouseiUp a cached record of the same level is
        // recomputed anyway.
        if (lvMyParame[myID] != null && lvMyParame[myID].lv == lv)
        {
            if(!kyouseiUp) {
                return lvMyParame[myID];
            }
        }

        dataMyPrame data = new dataMyPrame();
        data.id = myID; // my ID
        data.name = L.g_my(param.Name);
        data.lv = lv;
        data.graID = param.Gra; // my Gra

        // 数値を取得
        double ld = lv;
        // Level 0 is computed as level 1, so an unbought type gets first-level stats and cost; ld
        // keeps the real level for the cost bands, and lv becomes zero-based.
        if (lv == 0) { lv = 1; }
        lv--; // lvは、0以上から始まるようにする

        double hp, atk, coin;
        float speed, addTime;

        /* HPとATKの計算 */
        double lv1 = lv;
        double lv2 = lv + 1;
        double lv3 = lv + 2;
        double atkHpBairitu;
        atkHpBairitu = lv1 + lv1 * lv2 * 0.5 * 0.025;
        atkHpBairitu += heroAtkHpBairitu(lv3, 10, 0.5, 0.2);
        atkHpBairitu += heroAtkHpBairitu(lv3, 50, 0.45);
        double lvBairituBai = 1 + (int)(lv1 * 0.001) * 1;
        double pBai = 1;
        pBai *= (1 + heroAtkHpBairitu(lv3, 100, 5f + lv1 * 0.0075, 0.5));
        pBai *= (1 + heroAtkHpBairitu(lv3, 500, 5f + lv1 * 0.001));
        pBai *= (1 + heroAtkHpBairitu(lv3, 1000, 0.0001 * lv1 * lv1 * lv1 * lv1, 10000));
        pBai *= (1 + heroAtkHpBairitu(lv3, 2000, 0.001 * lv1 * lv1 * lv1 * lv1, 100000));
        pBai *= (1 + heroAtkHpBairitu(lv3, 10000, 0.01 * lv1 * lv1 * lv1 * lv1, 1000000));
        hp = ((param.Hp * lvBairituBai + lv1 * 0.0082 + lvBairituBai * 4f) * (1f + atkHpBairitu * pBai * 0.388) + lv1 * 2f + 16);
        atk = ((param.Atk * lvBairituBai + lv1 * 0.006 + lvBairituBai * 4f) * (1f + atkHpBairitu * pBai * 0.365) + lv1 * 2f + 11);

        /* lvに応じて倍率を変える */
        double bairitu;
        // Example: ld 100 lies in 99 to 105, giving 4 + 1/6 * (2.82 - 4), about 3.80; from 999 on,
        // each thousand-level band adds 0.8 to both ends.
        if (ld <= 0)
        {
            bairitu = 1f;
        }
        else
        {
            double minBai = 1;
            double maxBai = 1;
            double aaMax = 1;
            double aaMin = 1;

            if (ld <= 4f)
            {
                minBai = 0.9 ;
                maxBai = 1.05 ;
                aaMax = 4f;
                aaMin = 1f;
            }
            else if (ld <= 8f)
            {
                minBai = 1.1 ;
                maxBai = 1.2 ;
                aaMax = 8f;
                aaMin = 5f;
            }
            else if (ld <= 19f)
            {
                minBai = 1.3 ;
                maxBai = 1.7 ;
                aaMax = 19f;
                aaMin = 9f;
            }
            else if (ld <= 48f)
            {
                minBai = 1.71 ;
                maxBai = 2.1 ;
                aaMax = 48f;
                aaMin = 20f;
            }
            else if (ld <= 98f)
            {
                minBai = 2.12 ;
                maxBai = 2.5 ;
                aaMax = 98f;
                aaMin = 49f;
            }
            else if (ld <= 105)
            {
                minBai = 4;
                maxBai = 2.82 ;
                aaMax = 105f;
                aaMin = 99f;
            }
            else if (ld <= 139f)
            {
                minBai = 2.8;
                maxBai = 2.5;
                aaMax = 139f;
                aaMin = 106f;
            }
            else if (ld <= 598f)
            {
                minBai = 2.5f;
                maxBai = 3f;
                aaMax = 598f;
                aaMin = 140f;
            }
            else if (ld <= 998f)
            {
                minBai = 3.02;
                maxBai = 4.2;
                aaMax = 998f;
                aaMin = 599f;
            }
            else
            {
                double band = (int)(ld / 1000f) - 1;
                if (band < 0) { band = 0; }
                minBai = 3.6 + band * 0.8;
                maxBai = 4.6 + band * 0.8;
                aaMin = 999f + band * 1000f;
                aaMax = 1998f + band * 1000f;
            }

            bairitu = minBai + ((ld - aaMin) / (aaMax - aaMin)) * (maxBai - minBai);
        }

        // Next-level power, now without the +16 and +11 constants, prices the next level as CoinP1
        // * bairitu * pw + CoinP2.
        lv1 = lv + 1;
        lv2 = lv1 + 1;
        lv3 = lv1 + 2;

        atkHpBairitu = lv1 + lv1 * lv2 * 0.5 * 0.025;
        atkHpBairitu += heroAtkHpBairitu(lv3, 10, 0.5, 0.2);
        atkHpBairitu += heroAtkHpBairitu(lv3, 50, 0.45);
        lvBairituBai = 1 + (int)(lv1 * 0.001) * 1;
        pBai = 1;
        pBai *= (1 + heroAtkHpBairitu(lv3, 100, 5f + lv1 * 0.0075, 0.5));
        pBai *= (1 + heroAtkHpBairitu(lv3, 500, 5f + lv1 * 0.001));
        pBai *= (1 + heroAtkHpBairitu(lv3, 1000, 0.0001 * lv1 * lv1 * lv1 * lv1, 10000));
        pBai *= (1 + heroAtkHpBairitu(lv3, 2000, 0.001 * lv1 * lv1 * lv1 * lv1, 100000));
        pBai *= (1 + heroAtkHpBairitu(lv3, 10000, 0.01 * lv1 * lv1 * lv1 * lv1, 1000000));
        double hpn = ((param.Hp * lvBairituBai + lv1 * 0.0082 + lvBairituBai * 4f) * (1f + atkHpBairitu * pBai * 0.388) + lv1 * 2f );
        double atkn = ((param.Atk * lvBairituBai + lv1 * 0.006 + lvBairituBai * 4f) * (1f + atkHpBairitu * pBai * 0.365) + lv1 * 2f);
        double pw = hpn * 0.45 + atkn * 0.55;

        // lBai is the real level, or 1 for level 0. Example: level 20 gives floor(20/11 + 0.05) =
        // 1 and level 100 gives floor(100/15 + 0.05) = 6. Speed gains the bonus up to 25 over
        // base; addTime loses 0.1 per bonus point down to 90 percent of base.
        float lBai = lv + 1;
        float lvBonus = UnityEngine.Mathf.Floor(lBai / (10f + lBai * 0.05f) + 0.05f);
        speed = param.Speed + lvBonus;
        if (speed > param.Speed + 25f) { speed = param.Speed + 25f; }

        addTime = param.AddTime - lvBonus * 0.1f;
        if (addTime < param.AddTime*0.9f) { addTime = param.AddTime * 0.9f; }

        coin = param.CoinP1 * bairitu * pw + param.CoinP2;

        // Skill 4's percent and item 4 shorten addTime, skill 5 and items 1, 29, 2 and 30 raise HP
        // and attack, item 3 raises speed, and item 22 lowers the cost, which is then floored.
        SkillParame s5 = getSkillParame(5);
        SkillParame s4 = getSkillParame(4);
        float s5HpBai = 1 + (s5.i1 * 0.01f);
        float s5AtkBai = 1 + (s5.i2 * 0.01f);
        float s4TimeBai = 1 - s4.i1 * 0.01f;

        float itemHpBai = 1f + kakeraParaMana.getPara(1) * 0.01f + kakeraParaMana.getPara(29) * 0.01f;
        float itemAtkBai = 1f + kakeraParaMana.getPara(2) * 0.01f + kakeraParaMana.getPara(30) * 0.01f;
        float p22Down = 1 - kakeraParaMana.getPara(22) * 0.01f;
        float p3Speed = 1 + kakeraParaMana.getPara(3) * 0.01f;
        float p4Bai = 1 - kakeraParaMana.getPara(4) * 0.01f;


        data.hp = hp * s5HpBai * itemHpBai;
        data.atk = atk * s5AtkBai * itemAtkBai;
        data.speed = speed * p3Speed;
        data.addTime = addTime * s4TimeBai * p4Bai;
        data.coinNextCost = System.Math.Floor(coin * p22Down);
        return data;
    }

    /// <summary>
    /// Sums, for each multiple of n up to lv1, how far lv1 lies past it, times p, plus pp for each
    /// multiple below lv1. Example: lv1 25, n 10, p 0.4 gives 2 * (25 - 15) * 0.4 = 8, the same as
    /// (15 + 5) * 0.4.
    /// </summary>
    private double heroAtkHpBairitu(double lv1, double n, double p = 1, double pp = 0)
    {
        double pt1 = (int)((lv1-1f) * (1f/n));
        double pt2 = (int)(lv1 * (1f / n));
        return pt2 * (lv1 - ((pt2+1) * 0.5 * n)) * p + pt1 * pp;
    }

    // Update is called once per frame
    void Update () {
        // Counts each timer down by frame time; when it reaches 0, coins and the matching level
        // array are saved once.
        if (lvHeroSaveTime > 0) {
            lvHeroSaveTime -= Time.deltaTime;
            if (lvHeroSaveTime <= 0)
            {
                lvHeroSaveTime = 0;
                mainParaMana.saveCoin();
                ES2.Save(heroSkillLV, "heroSkillLV");
            }
        }

        if (lvMySaveTime > 0)
        {
            lvMySaveTime -= Time.deltaTime;
            if (lvMySaveTime <= 0)
            {
                lvMySaveTime = 0;
                mainParaMana.saveCoin();
                ES2.Save(lvMy, "lvMy");
            }
        }
    }
}
/// <summary>
/// Plays one-shot sound effects through one AudioSource; Start stores the instance in tes, which
/// the static ok and buy use, so they need an SE whose Start has already run.
/// </summary>
public class SE : MonoBehaviour
{
	public AudioSource sound;
	public static SE tes;

    public AudioClip seSyoukan;
    public AudioClip seOk;
	public AudioClip seBuy;
	public AudioClip seTouZouka;

	// Use this for initialization
	void Start () {
		tes = this;
	}

	public void syoukan()
	{
		sound.PlayOneShot(seSyoukan);
	}
    public static void ok()
    {
        tes.sound.PlayOneShot(tes.seOk);
    }
    public static void buy()
    {
        tes.sound.PlayOneShot(tes.seBuy);
    }
	public void touZouka()
	{
		sound.PlayOneShot(seTouZouka);
	}

}
