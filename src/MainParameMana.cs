/*
 * Holds the player's coins, crystals, play time, launch count and other counters, and persists
 * each under its own ES2 key. firstInit loads every field from storage, while Start pushes coin
 * and crystal to the game UI. The values it shows therefore depend on firstInit having run first.
 * Update adds frame time to playTime, and save2 writes it out with a timestamp that
 * getParentTimeSa later reads back. gameReset folds the current run's coin and play time into
 * lifetime sums, and getInfoData reports both the current run and those lifetime totals.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class MainParameMana : MonoBehaviour
{
    public void firstInit()
    {
        // A slot value of 0 means empty, so each non-zero entry is a floor whose item reward is
        // still waiting to be claimed.
        this.notGetItemData = ES2Load.LoadIntArray(100, "notGetItemData");
        this.coinRuikei = ES2Load.LoadDouble(0.0, "coinRuikei");
        this.coinRuikeiSum = ES2Load.LoadDouble(0.0, "coinRuikeiSum");
        this.coin = ES2Load.LoadDouble(0.0, "coin");
        this.crystal = ES2Load.LoadInt(0, "crystal");
        this.crystalBuyIDTimes = ES2Load.LoadIntArray(10, "crystalBuyIDTimes");
        // crystalBuyTimes is never loaded itself; it is rebuilt as the sum of the per-store
        // purchase counts, the same way setCrystalP rebuilds it after each purchase.
        this.crystalBuyTimes = 0;
        for (int i = 0; i < this.crystalBuyIDTimes.Length; i++)
        {
            this.crystalBuyTimes += this.crystalBuyIDTimes[i];
        }
        this.startTime = ES2Load.LoadDouble(0.0, "startTime");
        // A stored 0 means no first-run time was ever saved, so the first launch stamps the
        // current Unix time and later launches keep it.
        if (this.startTime == 0.0)
        {
            this.startTime = this.toUnixTime(DateTime.Now);
            ES2.Save<double>(this.startTime, "startTime");
        }
        this.playTime = ES2Load.LoadFloat(0f, "playTime");
        this.playTimeSum = ES2Load.LoadFloat(0f, "playTimeSum");
        this.kidouTimes = ES2Load.LoadInt(0, "kidouTimes");
        // Counts this launch and saves it at once, so each call to firstInit adds one to the
        // stored total.
        this.kidouTimes++;
        ES2.Save<int>(this.kidouTimes, "kidouTimes");

        this.snsTimes = ES2Load.LoadIntArray(4, "snsTimes");
        this.adDougaTimes = ES2Load.LoadInt(0, "adDougaTimes");
        this.adCloseDougaTimes = ES2Load.LoadInt(0, "adCloseDougaTimes");
        this.resetTimes = ES2Load.LoadInt(0, "resetTimes");


        this.versionStr = ES2Load.LoadStringArray(150, "versionStr");
        // Records each version string once: if the current version is found first, nothing
        // changes; otherwise it goes into the first empty slot. For example, with slots holding
        // older versions followed by empties, the current one is appended and the array is saved.
        for (int i = 0; i < 150; i++)
        {
            if (this.versionStr[i] == currentVar)
            {
                break;
            }
            if (string.IsNullOrEmpty(this.versionStr[i]))
            {
                this.versionStr[i] = currentVar;
                ES2.Save<string>(this.versionStr, "versionStr");
                break;
            }
        }
    }

    private void Awake()
    {
    }

    private void Start()
    {
        // Shows whatever coin and crystal hold at this point, which are 0 if firstInit has not run
        // yet.
        this.mainGaUIC.setCoin(this.coin);
        this.mainGaUIC.setCrystal(this.crystal);
    }

    private void Update()
    {
        this.playTime += Time.deltaTime;
    }

    /// <summary>
    /// Writes only coin, the same as saveCoin.
    /// </summary>
    public void save()
    {
        ES2.Save<double>(this.coin, "coin");
    }

    public void save2()
    {
        ES2.Save<float>(this.playTime, "playTime");
        // This saveTime is what getParentTimeSa subtracts from the current time.
        ES2.Save<double>(this.toUnixTime(DateTime.Now), "saveTime");
        ES2.Save<double>(this.coinRuikei, "coinRuikei");
    }

    public double getID()
    {
        double playerID = ES2Load.LoadDouble(0.0, "playerID");
        if (playerID == 0.0)
        {
            // Seconds since 2012-01-01 UTC are shifted up five decimal digits, and a random value
            // from 0 to 99998 fills the low digits. For example, 1000 seconds gives 100000000 plus
            // the random value. The result is saved, so later calls return the same ID.
            playerID = this.IDtoUnixTime(DateTime.Now) * 100000.0 + UnityEngine.Random.Range(0, 99999);
            ES2.Save<double>(playerID, "playerID");
        }
        return playerID;
    }

    private double IDtoUnixTime(DateTime dateTime)
    {
        dateTime = dateTime.ToUniversalTime();
        return Math.Floor(dateTime.Subtract(new DateTime(2012, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds);
    }

    public double toUnixTime(DateTime dateTime)
    {
        dateTime = dateTime.ToUniversalTime();
        return Math.Floor(dateTime.Subtract(this.UnixEpoch).TotalSeconds);
    }

    public DateTime FromUnixTime(long unixTime)
    {
        return this.UnixEpoch.AddSeconds(unixTime);
    }

    /// <summary>
    /// Returns the seconds elapsed since the stored saveTime and then overwrites it with the
    /// current time, so a second call soon afterwards returns about 0. For example, saved 1000 and
    /// now 1600 gives 600. When no saveTime was ever stored, the result is 0.
    /// </summary>
    public double getParentTimeSa()
    {
        double saveTime = ES2Load.LoadDouble(0.0, "saveTime");
        double nowTime = this.toUnixTime(DateTime.Now);
        double result = nowTime - saveTime;
        if (saveTime == 0.0)
        {
            result = 0.0;
        }
        ES2.Save<double>(nowTime, "saveTime");
        return result;
    }

    public int getKidouTimes()
    {
        return this.kidouTimes;
    }

    public void saveCoin()
    {
        ES2.Save<double>(this.coin, "coin");
    }

    /// <summary>
    /// A negative t spends coins. Only positive amounts add to coinRuikei, the current run's
    /// earnings. The new coin total is not saved here; saveCoin or save writes it.
    /// </summary>
    public void setCoinP(double t)
    {
        this.coin += t;
        if (t > 0.0)
        {
            this.coinRuikei += t;
        }
        this.mainGaUIC.setCoin(this.coin);
    }
    /// <summary>
    /// The check passes when coin is exactly t as well.
    /// </summary>
    public bool coinIsUP(double t)
    {
        return this.coin >= t;
    }

    /// <summary>
    /// Stores the floor in the lowest empty slot. When all 100 slots are full, the floor is not
    /// stored, but the array is still saved and the UI check still runs.
    /// </summary>
    public void setNotGetItem(int floor)
    {
        for (int i = 0; i < 100; i++)
        {
            if (this.notGetItemData[i] == 0)
            {
                this.notGetItemData[i] = floor;
                break;
            }
        }
        ES2.Save<int>(this.notGetItemData, "notGetItemData");
        this.mainGaUIC.takarabaOnOffCheck();
    }

    public int getNotGetItemTimes()
    {
        int times = 0;
        for (int i = 0; i < 100; i++)
        {
            if (this.notGetItemData[i] != 0)
            {
                times++;
            }
        }
        return times;
    }

    public void getOnGetItem()
    {
        // Scans from the top, so it claims the highest-index pending floor, shows that floor's
        // item in a window and clears the slot. At most one item is claimed per call.
        for (int i = 99; i >= 0; i--)
        {
            if (this.notGetItemData[i] != 0)
            {
                ItemParame item = this.kakeraParaMana.getItemFromFloorLevel(this.notGetItemData[i]);
                this.windowUIMana.onTakarabakoWindow(L.g("アイテムを獲得しました！"), item.name, item.setumei + "\n" + item.prmae, this.skillTounokakeraGraMane.item[item.itemID]);
                this.notGetItemData[i] = 0;
                break;
            }
        }
        ES2.Save<int>(this.notGetItemData, "notGetItemData");
    }

    public void setCrystalP(int t, int storeID = -1)
    {
        this.crystal += t;
        this.mainGaUIC.setCrystal(this.crystal);
        ES2.Save<int>(this.crystal, "crystal");
        // storeID -1 marks crystals that were not bought, such as the SNS reward. Any other value
        // counts a purchase for that store entry and recomputes crystalBuyTimes.
        if (storeID != -1)
        {
            this.crystalBuyIDTimes[storeID]++;
            ES2.Save<int>(this.crystalBuyIDTimes, "crystalBuyIDTimes");
            this.crystalBuyTimes = 0;
            for (int i = 0; i < this.crystalBuyIDTimes.Length; i++)
            {
                this.crystalBuyTimes += this.crystalBuyIDTimes[i];
            }
        }
    }

    public bool crystalIsUP(int t)
    {
        return this.crystal >= t;
    }

    public string getInfoData()
    {
      EnemyFloorManager enemyFloorMana = this.mainC.enemyFloorMana;
      double enemyDead = 0;
      // enemyDead sums the defeat counts over all entries, and itemGet adds each per-entry drop
      // count to enemyDropItemGetSum.
      for (int i = 0; i < enemyFloorMana.enemyDeadTimes.Length; i++)
      {
          enemyDead += enemyFloorMana.enemyDeadTimes[i];
      }
      int itemGet = enemyFloorMana.enemyDropItemGetSum;
      for (int i = 0; i < enemyFloorMana.enemyDropItemGetInfo.Length; i++)
      {
          itemGet += enemyFloorMana.enemyDropItemGetInfo[i];
      }
      string text = string.Empty;
      text = text + L.g("今回") + "\n";
      text = text + "　" + L.g("コイン") + "　" + L.Tani(this.coinRuikei) + "\n";
      text = text + "　" + L.g("プレイ時間") + "　" + this.timeStr(this.playTime) + "\n";
      text = text + "　" + L.g("モンスター時間") + "　" + enemyDead + "\n\n";
      text = text + L.g("全世界") + "\n";
      // Lifetime totals are the stored sums plus the current run, because gameReset only folds a
      // run into the sums when the game is reset.
      text = text + "　" + L.g("累計コイン") + "　" + L.Tani(this.coinRuikeiSum + this.coinRuikei) + "\n";
      text = text + "　" + L.g("累計プレイ時間") + "　" + this.timeStr(this.playTimeSum + this.playTime) + "\n";
      text = text + "　" + L.g("召喚した勇者") + "　" + this.mainC.myMana.heroMakeSum + "\n";
      text = text + "　" + L.g("最上階") + "　" + Math.Max(this.mainC.myMana.bestFloorSum, this.mainC.myMana.bestFloor) + "\n";
      text = text + "　" + L.g("獲得アイテム") + "　" + itemGet + "\n";
      text = text + "　" + L.g("別世界") + "　" + this.resetTimes + "\n";
      return text;
    }

    private string timeStr(float t)
    {
        TimeSpan span = TimeSpan.FromSeconds(t);
        // TotalHours lets the hours run past 24. For example, 3725.5 seconds gives "1:02:05".
        return (int)span.TotalHours + ":" + span.Minutes.ToString("00") + ":" + span.Seconds.ToString("00");
    }

    public void setSNS(int sns)
    {
        // sns is 1-based; the first use of each channel grants 5 crystals, and later uses only
        // raise its count.
        sns--;
        if(this.snsTimes[sns] == 0)
        {
            this.setCrystalP(5, -1);
        }
        this.snsTimes[sns]++;
        ES2.Save<int>(this.snsTimes, "snsTimes");
    }

    public void gameReset()
    {
        this.coin = 0;
        this.mainGaUIC.setCoin(this.coin);

        // Moves the run's earnings into the lifetime sum before clearing them, so getInfoData's
        // lifetime total is unchanged by the reset.
        this.coinRuikeiSum += this.coinRuikei;
        this.coinRuikei = 0;
        ES2.Save<double>(this.coinRuikei, "coinRuikei");
        ES2.Save<double>(this.coinRuikeiSum, "coinRuikeiSum");

        this.playTimeSum += this.playTime;
        this.playTime = 0;
        ES2.Save<float>(this.playTimeSum, "playTimeSum");

        this.resetTimes++;
        ES2.Save<int>(this.resetTimes, "resetTimes");
    }


    public void skillReset()
    {
        print("skillReset");
        this.mainC.gameCameraC.resetAnime();
        // Resets this object first, then the other managers, with mainC's own reset last.
        this.gameReset();
        this.mainC.parameMane.gameReset();
        this.mainC.myMana.gameReset();
        this.mainC.enemyFloorMana.gameReset();
        this.mainC.zikkouSkillManeC.gameReset();
        this.mainC.mainUIC.gameReset();
        this.mainC.gameReset();
    }


    public DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

    [HideInInspector]
    public const string currentVar = "1.0.9";

    [HideInInspector]
    public const int currentVarInt = 109;

    public MainGame mainC;

    public MainGameUI mainGaUIC;

    public WindowUIMana windowUIMana;

    public KakeraParameMane kakeraParaMana;

    public ParameMane parameMane;

    public SkillTounokakeraGraMan skillTounokakeraGraMane;

    private double coin;

    private double coinRuikei;

    private double coinRuikeiSum;

    private int[] notGetItemData;

    private int crystal;

    private int[] crystalBuyIDTimes;

    public int crystalBuyTimes;

    private double startTime;

    private int kidouTimes;

    private string[] versionStr;

    private float playTime;

    private float playTimeSum;

    public int resetTimes;

    private int[] snsTimes;
    public int adDougaTimes;
    public int adCloseDougaTimes;
}
