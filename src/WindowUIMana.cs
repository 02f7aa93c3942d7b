/*
 * Manages the game's pop-up windows and sound options. gameStart loads the saved BGM and SE
 * switches, tints their icons, and fills the two ouende texts only when mainC.si is 0 and the
 * network is reachable. The option window is a hub: info, credit and ouen replace it, and optionOK
 * closes whichever is open and returns to the hub, except for ouen opened from the shop, which
 * closes back to the game. Closing several windows asks adsMana for an interstitial, and the video
 * window's watch and close counts are saved through ES2.
 */
using UnityEngine;
using UnityEngine.UI;

public class WindowUIMana : MonoBehaviour
{
    public MainParameMana mainParaMana;
    public MainGameUI mainGaUIC;
    public GameObject takarabakoWindow;
    public AdsMana adsMana;
    public Image bgmImage;
    public Image seImage;
    public AudioSource bgm;
    public AudioSource se;
    public Text ouende1;
    public Text ouende2;

    public GameObject optionBack;
    public GameObject windowOption; 
    public GameObject windowCredit;
    public GameObject windowInfo;
    public GameObject windowOuen;
    public float infoUpdateTime;
    public Text windowInfoText;

    public GameObject dougaWindow;

    public GameObject kakutokuWindow;
    public Text kakutokuTitle;
    public Text kakutokuSetumei;
    /// <summary>
    /// Mode 0 is coins and mode 1 crystals; the amount is held here until kakutokuWindowClose
    /// applies it.
    /// </summary>
    int kakutokuMode = 0;
    double kakutokuTimes = 0.0f;

    public YesNoWindow yesNoWindowC;

    bool ouenFromShop = false;


    public void gameStart()
    {
        bgm.enabled = ES2Load.LoadBool(true, "bgmBool");
        se.enabled = ES2Load.LoadBool(true, "seBool");

        // Icons are white when the sound is on and 0.85 grey when off; optionBGM and optionSE
        // apply the same tint.
        Color  c = bgmImage.color;
        if (bgm.enabled)
        {
            c.b = c.g = c.r = 1.0f;
        }
        else
        {
            c.b = c.g = c.r = 0.85f;
        }
        bgmImage.color = c;

        c = seImage.color;
        if (se.enabled)
        {
            c.b = c.g = c.r = 1.0f;
        }
        else
        {
            c.b = c.g = c.r = 0.85f;
        }
        seImage.color = c;

        if (mainParaMana.mainC.si == 0 && (Application.internetReachability != NetworkReachability.NotReachable))
        {
            ouende1.text = L.g("応援で");
            ouende2.text = L.g("それぞれクリスタル5");
        }
        else
        {
            ouende1.text = string.Empty;
            ouende2.text = string.Empty;
        }
    }

    void Update()
    {
        // The timer always runs, but the info text is refreshed only every 0.5 s and only while
        // windowInfo is visible.
        infoUpdateTime += Time.deltaTime;
        if (infoUpdateTime >= 0.5f)
        {
            if (windowInfo.activeInHierarchy)
            {
                windowInfoText.text = mainParaMana.getInfoData();
            }
            infoUpdateTime = 0.0f;
        }
    }

    public void onTakarabakoWindow(string titleStr, string nameStr, string setumeiStr, Sprite ico)
    {
        takarabakoWindow.SetActive(true);
        // The child paths must exist; Find returns null for a missing one and GetComponent then
        // throws.
        Text title = takarabakoWindow.transform.Find("Title").GetComponent<Text>();
        Text setumei = takarabakoWindow.transform.Find("Window2/Setumei").GetComponent<Text>();
        Text name = takarabakoWindow.transform.Find("Window1/Name").GetComponent<Text>();
        Image icoC = takarabakoWindow.transform.Find("Ico").GetComponent<Image>();
        icoC.sprite = ico;
        title.text = titleStr;
        setumei.text = setumeiStr;
        name.text = nameStr;
    }

    public void onTakarabakoWindowCloseButton()
    {
        takarabakoWindow.SetActive(false);

        // An interstitial is requested only after kakeraParaMana.itemTimes exceeds 2.
        if (mainParaMana.kakeraParaMana.itemTimes > 2)
        {
            mainGaUIC.adsMana.onInterShowFunc(0.8f);
        }
    }

    public void dougaWindowStart()
    {
        dougaWindow.SetActive(true);
    }
    public void dougaWindowClose()
    {
        dougaWindow.SetActive(false);
        // Counts closes without watching and saves the count at once.
        mainParaMana.adCloseDougaTimes++;
        
        ES2.Save(mainParaMana.adCloseDougaTimes, "adCloseDougaTimes");
        mainGaUIC.adsMana.onInterShowFunc(0.4f);
    }

    public void dougaShow()
    {
        adsMana.dougaStart();
        // Passes 42 (60 times 0.7) after starting the video.
        mainGaUIC.adsMana.setNotInterTime(60 * 0.7f);
        mainParaMana.adDougaTimes++;
        ES2.Save(mainParaMana.adDougaTimes, "adDougaTimes");
        dougaWindow.SetActive(false);
    }

    public void kakutokuWindowStart(int mode, double times)
    {
        kakutokuMode = mode;
        kakutokuTimes = times;

        kakutokuWindow.SetActive(true);

        // Mode 0 puts the formatted amount in place of [0]; mode 1 does not show the amount, and
        // any other mode leaves the earlier text.
        if (kakutokuMode == 0)
        {
            kakutokuTitle.text = L.g("コイン獲得！");
            string str = L.g("[0]コインを獲得しました！");
            str = str.Replace("[0]", L.Tani(times));
            kakutokuSetumei.text = str;
        }
        else if (kakutokuMode == 1)
        {
            kakutokuTitle.text = L.g("クリスタル獲得！");
            kakutokuSetumei.text = L.g("クリスタルを獲得しました！");
        }
        mainGaUIC.adsMana.setNotInterTime(-1);
    }
    public void kakutokuWindowClose()
    {
        SE.ok();

        if (kakutokuMode == 0)
        {
            mainParaMana.setCoinP(kakutokuTimes);
        }
        else if (kakutokuMode == 1)
        {
            // The crystal amount is truncated to int, so 5.9 gives 5; modes other than 0 and 1
            // grant nothing.
            mainParaMana.setCrystalP((int)kakutokuTimes,-1);
        }
        kakutokuWindow.SetActive(false);
    }

    public void onYesNoWindow(string titleStr, string setimeiStr, string yesStr, string noStr, YesNoWindow.yesFunc yes, YesNoWindow.noFunc no =null)
    {
        yesNoWindowC.setStart(titleStr, setimeiStr, yesStr, noStr, yes, no);
    }


    /// <summary>
    /// Also hides the main list and calls allSave each time, including when a sub-window returns
    /// here through optionOK.
    /// </summary>
    public void optionStart()
    {
        SE.ok();

        optionBack.SetActive(true);
        windowOption.SetActive(true);
        mainGaUIC.mainList.SetActive(false);
        adsMana.aiHide();
        mainParaMana.mainC.allSave();
    }
    public void optionBGM()
    {
        // Toggled and saved under the same key gameStart reads, so the choice persists across
        // sessions.
        bgm.enabled = !bgm.enabled;
        Color c = bgmImage.color;
        if (bgm.enabled)
        {
            c.b = c.g = c.r = 1.0f;
        }
        else
        {
            c.b = c.g = c.r = 0.85f;
        }
        bgmImage.color = c;
        ES2.Save(bgm.enabled, "bgmBool");
        SE.ok();
    }
    public void optionSE()
    {
        se.enabled = !se.enabled;
        Color c = seImage.color;
        if (se.enabled)
        {
            c.b = c.g = c.r = 1.0f;
        }
        else
        {
            c.b = c.g = c.r = 0.85f;
        }
        seImage.color = c;
        ES2.Save(se.enabled, "seBool");
        SE.ok();
    }
    public void optionRanking()
    {
        SE.ok();
    }
    public void optionInfo()
    {
        SE.ok();
        windowOption.SetActive(false);
        windowInfo.SetActive(true);
    }
    public void optionCredit()
    {
        SE.ok();
        windowOption.SetActive(false);
        windowCredit.SetActive(true);
    }
    public void optionOuen()
    {
        SE.ok();
        // Tells optionOK to return to the option hub when ouen closes.
        ouenFromShop = false;
        windowOption.SetActive(false);
        windowOuen.SetActive(true);
    }
    /// <summary>
    /// Opens ouen straight from the shop with its own backdrop, without optionStart's allSave;
    /// optionOK will then close back to the game.
    /// </summary>
    public void optionOuenFromShop()
    {
        ouenFromShop = true;
        optionBack.SetActive(true);

        windowOption.SetActive(false);
        windowOuen.SetActive(true);
        mainGaUIC.mainList.SetActive(false);
        adsMana.aiHide();
    }

    public void optionOK()
    {
        SE.ok();
        // Checks run in this order and only the first visible window is handled.
        if (windowOption.activeInHierarchy)
        {
            optionBack.SetActive(false);
            windowOption.SetActive(false);
            mainGaUIC.adsMana.onInterShowFuncGoogle(0.65f);
            adsMana.aiShow();
        }
        else if (windowInfo.activeInHierarchy)
        {
            windowInfo.SetActive(false);
            optionStart();
        }
        else if (windowCredit.activeInHierarchy)
        {
            windowCredit.SetActive(false);
            optionStart();
        }
        else if (windowOuen.activeInHierarchy)
        {
            if (!ouenFromShop)
            {
                windowOuen.SetActive(false);
                optionStart();
            }
            else
            {
                optionBack.SetActive(false);
                windowOuen.SetActive(false);
                mainGaUIC.adsMana.onInterShowFunc(0.8f);
                    adsMana.aiShow();
            }
        }
    }
}
