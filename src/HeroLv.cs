/*
 * Drives a hero's level-up panel: four stone slots that feed experience, a level and experience
 * readout, and a rank-up button. ShowExp stores the hero type, id and AboutHeroArgs and refreshes
 * the stone counts. The Exp setter and then the Lv setter fill the readout, since Lv reads cur_exp
 * and about. A stone click runs StartExp, which deducts stones and walks the level table to find
 * the new level and the leftover exp. It hands both to UpdHeroLvExp, which saves them through
 * Util.UpdHeroProperty and redraws the same readout in its callback; cur_lv and cur_exp are the
 * state all of these read and write.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using static Delegate;
using UnityEngine;
using UnityEngine.UI;

public class HeroLv : View
{
    /// <summary>
    /// 英雄评级
    /// </summary>
    public HeroClass hclass;

    /// <summary>
    /// 英魂石图片
    /// </summary>
    public UIComItem[] expStone;

    /// <summary>
    /// 经验条
    /// </summary>
    public Slider expLoading;

    /// <summary>
    /// 英雄等级
    /// </summary>
    public Text lv;

    public GameObject ascendingOrderBtn;
    public Text ascendingOrderNum;

    /// <summary>
    /// 升级经验
    /// </summary>
    public Text exp;

    /// <summary>
    /// Hero type and key into Game.Instance.Create.SQLhero. Only type 1 lets stone clicks and the
    /// rank-up button act; other types just display.
    /// </summary>
    private int id;
    private int type;

    /// <summary>
    /// 英雄的特殊属性
    /// </summary>
    private AboutHeroArgs about;

    /// <summary>
    /// 长按控制
    /// </summary>
    private float LastTime = 0;

    /// <summary>
    /// 短按禁用长按
    /// </summary>
    private bool isDown = false;

    private int selectexpNum;

    /// <summary>
    /// 英魂石次数
    /// </summary>
    public Text[] useNumTxt;

    /// <summary>
    /// 英雄培养入场值
    /// </summary>
    public int ComeIn = 1;

    /// <summary>
    /// Stones spent per click for each of the four slots; OnClickUseNum cycles each entry through
    /// 1, 10 and 100, then back to 1.
    /// </summary>
    [HideInInspector] public int[] useExpNum = new int[4] {1, 1, 1, 1};
    /// <summary>
    /// Effects indexed like expStone. The array may be shorter, in which case slots past its end
    /// play no effect, because Awake and StartExp only touch indices that exist here.
    /// </summary>
    public ParticleSystem[] particles;

    /// <summary>
    /// 升级中转临时值
    /// </summary>
    private int cur_exp;

    /// <summary>
    /// 升级中转临时值
    /// </summary>
    private int cur_lv;

    /// <summary>
    /// Registers with MVC so HandleEvent receives the refresh event, attaches one click listener
    /// per stone slot, and hides the matching effect where one exists.
    /// </summary>
    public void Awake()
    {
        MVC.RegisterView(this);
        for (var i = 0; i < expStone.Length; i++)
        {
            OnClickExpStone(i);
            if (particles.Length > i)
            {
                particles[i].gameObject.SetActive(false);
            }
        }
    }

    private void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    /// <summary>
    /// Hides every slot effect each time the panel is shown, so an effect left active by StartExp
    /// on an earlier visit doesn't reappear.
    /// </summary>
    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
            for (var i = 0; i < particles.Length; i++)
            {
                particles[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 英雄评级
    /// </summary>
    /// <value>The hero class.</value>
    public int HeroClass
    {
        set { hclass.CurStar = value; }
    }

    public int MaxHeroClass
    {
        set { hclass.MaxStars = value; }
    }


    public int Exp
    {
        set { cur_exp = value; }
    }

    /// <summary>
    /// Redraws the level, exp and rank-up state from cur_exp and about, so ShowExp and the Exp
    /// setter must run first. For type 1 the advance and star come from SQLhero; otherwise advance
    /// is 0 and star is about.m_star.
    /// </summary>
    public int Lv
    {
        set
        {
            cur_lv = value;
            int star = about.m_star;
            int advance = 0;
            if (type == 1)
            {
                advance = Game.Instance.Create.SQLhero[id].advance;
                star = Game.Instance.Create.SQLhero[id].star;
            }

            lv.text = value + "/" + about.lv[advance];
            // value + 1 is added as ints before the string join, so level 5 looks up key "6", the
            // exp needed to reach the next level; the "!" keys below use the current level
            // instead.
            int curupexp = DataTools.getHeroUpResGhost(value + 1 + string.Empty);
            exp.text = cur_exp + "/" + curupexp;
            // Multiplying by 1f makes this a float division: 50 of 200 gives 0.25, not 0.
            expLoading.value = cur_exp * 1f / curupexp;
            // The button stays hidden unless the level has an entry under its "!" key, equals the
            // cap for the current advance, has enough exp for the next level, and is below the
            // star's maximum level.
            if (DataTools.GetHeroUpRes(cur_lv + "!") == null || about.lv[advance] != cur_lv || cur_exp < curupexp ||
                cur_lv == about.maxLv[star])
            {
                ascendingOrderBtn.SetActive(false);
                //英雄最高等级的时候 显示exp的时候需要特殊处理
                if (cur_lv == about.maxLv[star])
                {
                    expLoading.value = 1;
                    // At the star's maximum level there is no next level to show, so both sides
                    // show the current level's own threshold and the bar is full.
                    int curexp = DataTools.getHeroUpResGhost(value + string.Empty);
                    exp.text = curexp + "/" + curexp;
                }
            }
            else
            {
                // Ready to rank up: the bar is shown full, and the text shows the stone amount the
                // table gives for this level.
                ascendingOrderBtn.SetActive(true);
                expLoading.value = 1;
                ascendingOrderNum.text = DataTools.getHeroUpResStone(cur_lv + "!") + string.Empty;
            }
        }
    }

    /// <summary>
    /// The view name is the same string as the one event it listens for.
    /// </summary>
    public override string Name
    {
        get { return "E_RefreshYingHun"; }
    }

    public void ShowExp(int type, int id, AboutHeroArgs about)
    {
        this.type = type;
        this.id = id;
        this.about = about;
        loadExpItem();
    }

    /// <summary>
    /// Rebuilds each stone slot from the saved counts of S_War1, S_War3, S_War4 and S_War5, in slot
    /// order; a slot whose count is 0 is drawn disabled. It runs again after every stone use and on
    /// the refresh event, so the counts stay current.
    /// </summary>
    public void loadExpItem()
    {
        var soul1 = Saver.GetRes("S_War1");
        var soul2 = Saver.GetRes("S_War3");
        var soul3 = Saver.GetRes("S_War4");
        var soul4 = Saver.GetRes("S_War5");

        for (int index = 0; index < expStone.Length; index++)
        {
            var args = new UIComItemArgs();
            switch (index)
            {
                case 0:
                    args.icon =
                        Resources.Load("Atlas/Icon/Resources/icon_soul_1", typeof(Sprite)) as Sprite;
                    args.btnNum = Saver.scienceNum(soul1);
                    if (soul1 == 0)
                    {
                        args.iconDisabled = true;
                    }
                    else
                    {
                        args.iconDisabled = false;
                    }
                    break;
                case 1:
                    args.icon =
                        Resources.Load("Atlas/Icon/Resources/icon_soul_2", typeof(Sprite)) as Sprite;
                    args.btnNum = Saver.scienceNum(soul2);
                    if (soul2 == 0)
                    {
                        args.iconDisabled = true;
                    }
                    else
                    {
                        args.iconDisabled = false;
                    }
                    break;
                case 2:
                    args.icon =
                        Resources.Load("Atlas/Icon/Resources/icon_soul_3", typeof(Sprite)) as Sprite;
                    args.btnNum = Saver.scienceNum(soul3);
                    if (soul3 == 0)
                    {
                        args.iconDisabled = true;
                    }
                    else
                    {
                        args.iconDisabled = false;
                    }
                    break;
                case 3:
                    args.icon =
                        Resources.Load("Atlas/Icon/Resources/icon_soul_4", typeof(Sprite)) as Sprite;
                    args.btnNum = Saver.scienceNum(soul4);
                    if (soul4 == 0)
                    {
                        args.iconDisabled = true;
                    }
                    else
                    {
                        args.iconDisabled = false;
                    }
                    break;
            }

            expStone[index].Init(args);
        }
    }

    /// <summary>
    /// Cycles a slot's per-click amount 1 → 10 → 100 → 1: at 100 the &lt; 100 test fails and the
    /// amount resets. While the beginner guide flag is set, the click also advances the guide.
    /// </summary>
    public void OnClickUseNum(int num)
    {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide");
        }

        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);

        if (useExpNum[num] < 100)
        {
            useExpNum[num] = useExpNum[num] * 10;
        }
        else
        {
            useExpNum[num] = 1;
        }

        useNumTxt[num].text = useExpNum[num] + "个/次";
    }

    /// <summary>
    /// Only type 1 opens the rank-up window. The RiseOrder panel gets the hero id, about, and the
    /// dialog's Close as its close callback. It is then shown inside a 620 by 810 dialog with
    /// ComeIn as its entry value, and both objects are forced active afterwards.
    /// </summary>
    public void OnClickAscendingOrder()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        if (type == 1)
        {
            if (PlayerPrefs.GetString("BeginnerGuide") == "true")
            {
                MVC.SendEvent("E_NextGuide");
            }

            var dialog = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
            var panel = PrefabsKey.Load(PrefabsKey.P_RiseOder);

            // 注册关闭事件
            panel.GetComponent<RiseOrder>().Init(id, about, dialog.GetComponent<UIAlertDialog>().Close);
            dialog.GetComponent<UIAlertDialog>().ShowWindow(620f, 810f, "英雄属性", panel, ComeIn);
            if (!dialog.activeSelf)
            {
                dialog.SetActive(true);
            }

            if (!panel.activeSelf)
            {
                panel.SetActive(true);
            }
        }
    }

    /// <summary>
    /// num is a parameter, so each listener keeps its own slot index. type is read at click time,
    /// so a slot wired in Awake starts working once ShowExp sets type 1.
    /// </summary>
    public void OnClickExpStone(int num)
    {
        expStone[num].gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            if (type == 1)
            {
                StartExp(num);
            }
        });
    }

    /// <summary>
    /// Waits until the end of the frame, then saves the new level and exp through
    /// Util.UpdHeroProperty. The callback adopts them as cur_lv and cur_exp and redraws with the
    /// same rules as the Lv setter, but always takes advance and star from SQLhero.
    /// </summary>
    IEnumerator UpdHeroLvExp(int lv, int exp, int[] lvup)
    {
        yield return new WaitForEndOfFrame();

        Util.UpdHeroProperty(id, lv, exp, lvup, 0, () =>
        {
            cur_exp = exp;
            cur_lv = lv;
            int advance = Game.Instance.Create.SQLhero[id].advance;
            this.lv.text = lv + "/" + about.lv[advance];
            int curupexp = DataTools.getHeroUpResGhost(cur_lv + 1 + string.Empty);
            this.exp.text = cur_exp + "/" + curupexp;
            expLoading.value = cur_exp * 1f / curupexp;
            if (DataTools.GetHeroUpRes(cur_lv + "!") == null || about.lv[advance] != cur_lv ||
                cur_exp < curupexp || cur_lv == about.maxLv[Game.Instance.Create.SQLhero[id].star])
            {
                ascendingOrderBtn.SetActive(false);
                //英雄最高等级的时候 显示exp的时候需要特殊处理
                if (cur_lv == about.maxLv[Game.Instance.Create.SQLhero[id].star])
                {
                    expLoading.value = 1;
                    int curexp = DataTools.getHeroUpResGhost(cur_lv + string.Empty);
                    this.exp.text = curexp + "/" + curexp;
                }
            }
            else
            {
                ascendingOrderBtn.SetActive(true);
                expLoading.value = 1;
                ascendingOrderNum.text = DataTools.getHeroUpResStone(cur_lv + "!") + string.Empty;
            }

            // Level-up sound, effect and refresh events fire only if any of the first four gains
            // summed by StartExp is non-zero.
            if (lvup[0] != 0 || lvup[1] != 0 || lvup[2] != 0 || lvup[3] != 0)
            {
                Game.Instance.Sound.PlayMusic(SoundKey.hero_levelup);
                Game.Instance.Sound.PlayEffect("hero_levelup");
                MVC.SendEvent("E_HeroUPLvEffect", lvup);
                MVC.SendEvent("E_UpdateHeroDescLv"); //更新详细页英雄战力
                MVC.SendEvent("EB_HeroUpdMsg", new[] {type, id});
            }
        });
    }

    private void StartExp(int num)
    {
        // Plays the clicked slot's effect and hides all the others.
        for (int i = 0; i < particles.Length; i++)
        {
            if (num == i)
            {
                particles[num].gameObject.SetActive(true);
                particles[num].Play();
            }
            else
                particles[i].gameObject.SetActive(false);
        }

        int advance = Game.Instance.Create.SQLhero[id].advance;
        int curupexp = DataTools.getHeroUpResGhost(cur_lv + 1 + string.Empty);
        // && binds tighter than ||, so the click is refused in two cases. One is when the hero
        // sits at the current advance's cap with a full bar, and the level has a "!" entry or is
        // 200 or more. The other is when the hero is at the star's maximum level.
        if ((DataTools.GetHeroUpRes(cur_lv + "!") != null || cur_lv >= 200 || type != 1) &&
            (advance >= about.lv.Length || cur_lv == about.lv[advance]) && cur_exp >= curupexp ||
            cur_lv == about.maxLv[Game.Instance.Create.SQLhero[id].star])
        {
            Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            var tipsArgs = new ToastArgs {text = "英雄等级已到上限！"};
            MVC.SendEvent("EB_NEWTips", tipsArgs);
            if (PlayerPrefs.GetString("BeginnerGuide") == "true")
            {
                MVC.SendEvent("E_NextGuide");
            }

            return;
        }

        int stone_exp = 0;
        switch (num)
        {
            case 0:
                // Each stone here is worth 100 exp; the later slots give 1000, 10000 and 100000.
                // If the chosen amount can't be deducted, all remaining stones are used instead:
                // with 10 selected but 3 owned, 3 stones give 300 exp. With none owned, a toast is
                // shown and stone_exp stays 0.
                if (!Saver.DeductRes("S_War1", useExpNum[num]))
                {
                    if (Saver.GetRes("S_War1") > 0)
                    {
                        stone_exp = 100 * Saver.GetRes("S_War1");
                        Saver.DeductRes("S_War1", Saver.GetRes("S_War1"));
                    }
                    else
                    {
                        var tipsArgs = new ToastArgs {text = "初级英魂石不足！"};
                        MVC.SendEvent("EB_NEWTips", tipsArgs);
                    }

                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                }
                else
                {
                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    stone_exp = 100 * useExpNum[num];
                }

                if (PlayerPrefs.GetString("BeginnerGuide") == "true")
                {
                    MVC.SendEvent("E_NextGuide");
                }

                break;
            case 1:
                if (!Saver.DeductRes("S_War3", useExpNum[num]))
                {
                    if (Saver.GetRes("S_War3") > 0)
                    {
                        stone_exp = 1000 * Saver.GetRes("S_War3");
                        Saver.DeductRes("S_War3", Saver.GetRes("S_War3"));
                    }
                    else
                    {
                        var tipsArgs = new ToastArgs {text = "中级英魂石不足！"};
                        MVC.SendEvent("EB_NEWTips", tipsArgs);
                    }

                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                }
                else
                {
                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    stone_exp = 1000 * useExpNum[num];
                }

                break;
            case 2:
                if (!Saver.DeductRes("S_War4", useExpNum[num]))
                {
                    if (Saver.GetRes("S_War4") > 0)
                    {
                        stone_exp = 10000 * Saver.GetRes("S_War4");
                        Saver.DeductRes("S_War4", Saver.GetRes("S_War4"));
                    }
                    else
                    {
                        var tipsArgs = new ToastArgs {text = "高级英魂石不足！"};
                        MVC.SendEvent("EB_NEWTips", tipsArgs);
                    }

                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                }
                else
                {
                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    stone_exp = 10000 * useExpNum[num];
                }

                if (PlayerPrefs.GetString("BeginnerGuide") == "true")
                {
                    MVC.SendEvent("E_NextGuide");
                }

                break;
            case 3:
                if (!Saver.DeductRes("S_War5", useExpNum[num]))
                {
                    if (Saver.GetRes("S_War5") > 0)
                    {
                        stone_exp = 100000 * Saver.GetRes("S_War5");
                        Saver.DeductRes("S_War5", Saver.GetRes("S_War5"));
                    }
                    else
                    {
                        var tipsArgs = new ToastArgs {text = "超级英魂石不足！"};
                        MVC.SendEvent("EB_NEWTips", tipsArgs);
                    }

                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                }
                else
                {
                    Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                    stone_exp = 100000 * useExpNum[num];
                }

                break;
        }

        // Nothing was spent, so there is no save and no redraw.
        if (stone_exp <= 0)
        {
            return;
        }

        int new_exp = cur_exp + stone_exp;
        int new_lv = cur_lv;

        // Per-stat gains summed over every level gained; entries from HeroLvUp past the fifth are
        // dropped.
        var lvup = new int[5] {0, 0, 0, 0, 0};

        // Levels up while the exp strictly exceeds the next level's threshold, so exp exactly
        // equal to it stays at the current level. Say cur_lv is 5 with 50 exp, 1000 is gained, and
        // level 6 needs 200: the level becomes 6 and 850 exp carries into the next test.
        while (DataTools.getHeroUpResGhost(new_lv + 1 + string.Empty) < new_exp)
        {
            // Stops at an advance cap that needs rank-up, or at the star's max level; surplus exp
            // stays banked so the bar reads full.
            if (((DataTools.GetHeroUpRes(new_lv + "!") != null || new_lv >= 200) &&
                 (about.lv.Length > advance && about.lv[advance] == new_lv)) ||
                new_lv >= about.maxLv[Game.Instance.Create.SQLhero[id].star])
            {
                break;
            }

            // After the increment, new_lv is the level just reached, so the next line subtracts
            // the same threshold the loop test used.
            new_lv++;
            new_exp = new_exp - DataTools.getHeroUpResGhost(new_lv + string.Empty);
            var temp = Util.HeroLvUp(new_lv, about);
            for (int i = 0; i < temp.Length; i++)
            {
                if (lvup.Length > i)
                {
                    lvup[i] = lvup[i] + temp[i];
                }
            }
        }

        // Refreshes the slot counts after the deduction, then saves and redraws at the end of the
        // frame.
        loadExpItem();
        StartCoroutine(UpdHeroLvExp(new_lv, new_exp, lvup));
    }

    /// <summary>
    /// Subscribes to the single event HandleEvent handles.
    /// </summary>
    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_RefreshYingHun");
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_RefreshYingHun");
    }

    /// <summary>
    /// The refresh event only reloads the stone counts; the level and exp display are left
    /// untouched.
    /// </summary>
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_RefreshYingHun":
                loadExpItem();
                break;
        }
    }
}
