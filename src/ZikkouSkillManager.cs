/*
 * Runs four timed skills through the states listed above skillOn. A skill whose level (skill
 * params 6 to 9) is 0 is locked; otherwise a press in state 3 applies its effect and starts the
 * active timer. When that timer ends, Update removes the effect and starts the recovery countdown
 * (state 2), or in state 4 makes the skill ready at once. Durations are base lengths scaled by
 * multipliers from updateItem. skillTime and skillOn are loaded in Start and stored by save, and
 * settingActiveSkill rebuilds buttons and reapplies effects from them.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZikkouSkillManager : MonoBehaviour
{
    public MainGame mainC;
    public MyManager myManaC;
    public EnemyFloorManager enemyFloorManaC;
    public ParameMane parameManeC;
    public ListShopContentMane listShopContentManeC;
    public KakeraParameMane kakeraParaMana;

    public Text[] skillText;
    public Button[] skillButton;
    public Image[] skillImage;

    /// <summary>
    /// Seconds elapsed in each skill's current phase; saved and reloaded together with skillOn.
    /// </summary>
    float[] skillTime;
    /// <summary>
    /// Base active length: 30 s for each skill.
    /// </summary>
    float[] skillTimeHatudouMax;
    /// <summary>
    /// Base recovery lengths: 600, 900, 1800 and 2700 s.
    /// </summary>
    float[] skillTimeKaihukuMax;

    //0:買う前
    //1：発動中
    //2：回復中
    //3：無発動
    //4：発動後回復へ
    int[] skillOn;

    /// <summary>
    /// Multipliers on those lengths, 1.0 until updateItem runs.
    /// </summary>
    float[] itemSkillTimeHatudouMax;
    float[] itemSkillTimeKaihukuMax;

    float time;

    void Start()
    {
        // Arrays are sized from skillText, but the first four entries are written directly, so at
        // least four texts are required.
        int skillCount = skillText.Length;

        skillTime = ES2Load.LoadFloatArray(skillCount, "skillTime");
        skillOn = ES2Load.LoadIntArray(skillCount, "skillOn");

        skillTimeHatudouMax = new float[skillCount];
        skillTimeHatudouMax[0] = 30;
        skillTimeHatudouMax[1] = 30;
        skillTimeHatudouMax[2] = 30;
        skillTimeHatudouMax[3] = 30;

        skillTimeKaihukuMax = new float[skillCount];
        skillTimeKaihukuMax[0] = 600;
        skillTimeKaihukuMax[1] = 900;
        skillTimeKaihukuMax[2] = 1800;
        skillTimeKaihukuMax[3] = 2700;
        itemSkillTimeHatudouMax = new float[skillCount];
        itemSkillTimeKaihukuMax = new float[skillCount];
        for(int i=0;i<4;i++)
        {
            itemSkillTimeKaihukuMax[i]=itemSkillTimeHatudouMax[i]=1.0f;
        }

    }

    public void updateItem()
    {
        for (int i = 0; i < 4; i++)
        {
            // Params 10 to 17 alternate active and recovery bonuses in percent. Example:
            // getPara(10) of 20 makes skill 0 last 36 s; getPara(11) of 25 cuts its recovery to
            // 600 × 0.75 = 450 s.
            itemSkillTimeHatudouMax[i] = 1.0f + (kakeraParaMana.getPara(10 + i * 2) * 0.01f);
            itemSkillTimeKaihukuMax[i] = 1.0f - (kakeraParaMana.getPara(11 + i * 2) * 0.01f);
        }
    }

    public void save()
    {
        ES2.Save(skillTime, "skillTime");
        ES2.Save(skillOn, "skillOn");
    }

    public void gameStart()
    {
        settingActiveSkill();
    }

    /// <summary>
    /// Clears every timer and state, removes all four effects, then settingActiveSkill makes each
    /// unlocked skill ready.
    /// </summary>
    public void gameReset()
    {
        for (int i = 0; i < 4; i++)
        {
            skillTime[i] = 0;
            skillOn[i] = 0;
            skillText[i].text = string.Empty;
            skillText[i].enabled = false;
        }

        skill1OffFunc();
        skill2OffFunc();
        skill3OffFunc();
        skill4OffFunc();
        settingActiveSkill();
    }

    /// <summary>
    /// Rebuilds button state from skillOn after loading. A skill that was active when saved (state 1,
    /// or 4 when a recovery is pending) has its effect applied again. Skills at level 0 are locked and reset to state 0.
    /// </summary>
    public void settingActiveSkill()
    {
        for (int i = 0; i < 4; i++)
        {
            if (parameManeC.getSkillParame(6 + i, 0).lv == 0)
            {
                skillText[i].text = string.Empty;
                skillImage[i].color = Color.black;
                skillButton[i].targetGraphic.color = a50;
                skillButton[i].interactable = false;
                skillOn[i] = 0;
            }
            else
            {
                skillText[i].text = string.Empty;
                if (skillOn[i] == 0)
                {
                    // An unlocked skill that has never been used becomes ready.
                    skillOn[i] = 3;
                }
                if (skillOn[i] == 1 || skillOn[i] == 4)
                {
                    skillButton[i].interactable = true;
                     Color a=a100;
                     skillImage[i].color = a;
                     skillButton[i].targetGraphic.color = a;
                    if (i == 0)
                    {
                        skill1OnFunc();
                    }
                    else if (i == 1)
                    {
                        skill2OnFunc();
                    }
                    else if (i == 2)
                    {
                        skill3OnFunc();
                    }
                    else if (i == 3)
                    {
                        skill4OnFunc();
                    }
                }
                else if (skillOn[i] == 3)
                {
                    skillButton[i].interactable = true;
                    Color a = a100;
                    skillImage[i].color = a;
                    skillButton[i].targetGraphic.color = a;
                }
                else
                {
                    // The remaining case, state 2: the button is disabled and its countdown text
                    // shown; the text is refreshed on the next Update tick.
                    skillText[i].enabled = true;
                    skillButton[i].interactable = false;
                    Color a = a50;
                    skillImage[i].color = a;
                    skillButton[i].targetGraphic.color = a;
                }
            }
        }
    }

    /// <summary>
    /// Finishes recovery at once for recovering skills and gives active ones state 4, so they
    /// become ready when their active time ends instead of recovering; locked, ready and unbought
    /// skills are left alone.
    /// </summary>
    public void allSkillKaihuku()
    {
        int len = skillOn.Length;
        for(int i=0;i<len;i++)
        {
            //レベル0なら回復させなくていい
            if (parameManeC.getSkillParame(6 + i, 0).lv == 0)
            {
                continue;
            }
            //回復中なら即回復
            if (skillOn[i]==2)
            {
                skillOn[i]=3;
                skillTime[i]=0.0f;
                skillButton[i].interactable = true;
                 Color a=a100;
                 skillImage[i].color = a;
                 skillButton[i].targetGraphic.color = a;
                 skillText[i].enabled = false;
                 updateSkill();
                continue;
            }

            //発動中なら、発動後に回復する
            if (skillOn[i] == 1)
            {
                skillOn[i] = 4;
            }

        }

    }

    /// <summary>
    /// Counts unlocked skills that are active or recovering; state 4 is not counted.
    /// </summary>
    public int useSkillTimes()
    {
        int count=0;
        int len = skillOn.Length;
        for (int i = 0; i < len; i++)
        {
            //レベル0なら数えない
            if (parameManeC.getSkillParame(6 + i, 0).lv == 0)
            {
                continue;
            }

            //発動中または回復中
            if (skillOn[i] == 1 || skillOn[i] == 2)
            {
                count++;
            }
            
        }
        return count;
    }

    public void updateSkill()
    {
        listShopContentManeC.lvUpButtonUpd();
    }

    /// <summary>
    /// Adds 90 percent of the given time to all four timers, locked or not; a negative value adds
    /// nothing. Example: 1000 adds 900 s, and the next Update tick ends any phase that is now over.
    /// </summary>
    public void kidouziParentTimeSkillKaihuku(double parentTimeSa)
    {
        float skk = (float)parentTimeSa;
        skk *= 0.9f;
        if (skk < 0) skk = 0.0f;
        for (int i = 0; i < 4; i++)
        {
            skillTime[i] += skk;
        }
    }

    /// <summary>
    /// a100 (light grey, opaque) marks usable skills; a50 (white, half transparent) marks locked or
    /// recovering ones.
    /// </summary>
    Color a100 = new Color(0.9f, 0.9f, 0.9f, 1);
    Color a50 = new Color(1, 1, 1, 0.5f);

    void Update()
    {
        time += Time.deltaTime;
        // Time accumulates until it passes 0.45 s and is then added in one step, so countdowns
        // refresh about twice a second.
        if (time > 0.45f)
        {
            for (int i = 0; i < 4; i++)
            {
                //レベル0なら回復させなくていい
                if (parameManeC.getSkillParame(6 + i, 0).lv == 0)
                {
                    continue;
                }

                // Timers also grow in state 3; pressing the button resets them before they are
                // used.
                skillTime[i] += time;
                if ((skillOn[i] == 1) || (skillOn[i]==4))
                {
                    // Active length times its multiplier, e.g. 30 × 1.2 = 36 s.
                    if (skillTime[i] >= skillTimeHatudouMax[i] * itemSkillTimeHatudouMax[i])
                    {
                        skillButton[i].interactable = false;
                        skillTime[i] = 0.0f;
                        Color a = a50;
                        skillImage[i].color = a;
                        skillButton[i].targetGraphic.color = a;

                        if (i == 0)
                        {
                            skill1OffFunc();
                        }
                        else if (i == 1)
                        {
                            skill2OffFunc();
                        }
                        else if (i == 2)
                        {
                            skill3OffFunc();
                        }
                        else if (i == 3)
                        {
                            skill4OffFunc();
                        }

                        // skillTime was just reset, so this shows the full recovery time, e.g. 450
                        // s as 7:30.
                        skillText[i].text = timeStr(skillTimeKaihukuMax[i] * itemSkillTimeKaihukuMax[i] - skillTime[i]);
                        // State 4 skips recovery: the skill is ready again at once.
                        if (skillOn[i] == 4)
                        {
                            skillTime[i] = 0.0f;
                            skillButton[i].interactable = true;
                             a = a100;
                             skillImage[i].color = a;
                            skillButton[i].targetGraphic.color = a;
                            skillText[i].enabled = false;
                            updateSkill();
                            skillOn[i] = 3;
                        }
                        else
                        {
                            skillOn[i] = 2;
                        }
                    }
                    else
                    {
                        skillText[i].text = timeStr(skillTimeHatudouMax[i] * itemSkillTimeHatudouMax[i] - skillTime[i]);
                    }
                }
                else if (skillOn[i] == 2)
                {
                    // Recovery ends when skillTime reaches the scaled length; updateSkill then
                    // calls listShopContentManeC.lvUpButtonUpd.
                    if (skillTime[i] >= skillTimeKaihukuMax[i] * itemSkillTimeKaihukuMax[i])
                    {
                        skillTime[i] = 0.0f;
                        skillButton[i].interactable = true;
                        Color a = a100;
                        skillImage[i].color = a;
                        skillButton[i].targetGraphic.color = a;
                        skillText[i].enabled = false;
                        updateSkill();
                        skillOn[i] = 3;
                    }
                    else
                    {
                        skillText[i].text = timeStr(skillTimeKaihukuMax[i] * itemSkillTimeKaihukuMax[i] - skillTime[i]);
                    }
                }
            }
            time = 0.0f;
        }
    }

    /// <summary>
    /// Minutes and seconds without zero padding, e.g. 65.4 gives 1:5; fractions of a second are
    /// dropped.
    /// </summary>
    string timeStr(float t)
    {
        int seconds = (int)(t % 60);
        int minutes = (int)t / 60;
        return (minutes + ":" + seconds);
    }

    /// <summary>
    /// Presses count only in state 3; the other three OnButton methods follow the same pattern.
    /// </summary>
    public void skill1OnButton()
    {
        int i = 0;
        if(skillOn[i]==3)
        {
            skillTime[i]=0.0f;
            skillOn[i]=1;
            skillText[i].enabled = true;
            skill1OnFunc();
        }
    }

    void skill1OnFunc()
    {
        SkillParame sp = parameManeC.getSkillParame(6);
        // Percent params become factors, e.g. i1 of 50 and i2 of 20 give 1.5 and 1.2.
        myManaC.skillDopingOn((1.0f + sp.i1 * 0.01f),1.0f + sp.i2 * 0.01f);
        updateSkill();
    }
   
    void skill1OffFunc()
    {
        myManaC.skillDopingOff();
    }

    public void skill2OnButton()
    {
        int i = 1;
        if (skillOn[i] == 3)
        {
            skillTime[i] = 0.0f;
            skillOn[i] = 1;
            skillText[i].enabled = true;
            skill2OnFunc();
        }
    }

    void skill2OnFunc()
    {
        // i1 is treated as a percentage bonus, e.g. 25 gives 1.25.
        enemyFloorManaC.skillOugonkaOnFunc((1.0f + (parameManeC.getSkillParame(7).i1 * 0.01f)));
        updateSkill();
    }

    void skill2OffFunc()
    {
        enemyFloorManaC.skillOugonkaOffFunc();
    }

    public void skill3OnButton()
    {
        int i = 2;
        if (skillOn[i] == 3)
        {
            skillTime[i] = 0.0f;
            skillOn[i] = 1;
            skillText[i].enabled = true;
            skill3OnFunc();
        }
    }

    void skill3OnFunc()
    {
        SkillParame sp = parameManeC.getSkillParame(8);
        // Passes i1 as a fraction, e.g. 30 gives 0.3.
        myManaC.skillWapuOnFunc(sp.i1*0.01f);
        updateSkill();
    }

    void skill3OffFunc()
    {
        myManaC.skillWapuOffFunc();
    }

    public void skill4OnButton()
    {
        int i = 3;
        if (skillOn[i] == 3)
        {
            skillTime[i] = 0.0f;
            skillOn[i] = 1;
            skillText[i].enabled = true;
            skill4OnFunc();
        }
    }

    void skill4OnFunc()
    {
        SkillParame sp = parameManeC.getSkillParame(9);
        // Passes i1 truncated to int and the reciprocal of i2, e.g. 4 gives 0.25; the division is
        // floating-point, so an i2 of 0 gives infinity rather than an exception.
        myManaC.skillHeroMutekiOnFunc((int)(sp.i1),(1.0f/sp.i2));
        updateSkill();
    }

    void skill4OffFunc()
    {
        myManaC.skillHeroMutekiOffFunc();
    }

}
