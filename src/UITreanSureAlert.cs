/*
 * Builds the treasure and arena dialogs: Init and Init_Abattoir list a stage's enemies and rewards
 * before a fight, and Init_Awart grants treasure rewards after a win. Each entry point sets the
 * texts, binds the button to OnClickOK, opens an alert dialog holding this object, and keeps that
 * dialog's Close delegate for OnClickOK. GetAward draws its reward icons from the stored
 * DoubtfulArgs, so it must follow a call that set e. OnClickOK branches on the public type field,
 * which none of these methods set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;
using System.Linq;

/// <summary>
/// 宝藏确认界面
/// </summary>
public class UITreanSureAlert : MonoBehaviour {

    public Text TxtTitle;
    public GameObject Panel_3;//地图奖励
    public Text Txt;//地图敌人
    public Transform PanelPoint, AwardPoint;
    public Button Btn;
    public Text BtnTxt;
    public int type;//1:宝藏出战,2:宝藏开启奖励,3:角斗场出战
    public Delegate.FuncClose Close;
    public Dictionary<int, int> heroIds = new Dictionary<int, int>();
    DoubtfulArgs e;
    public Delegate.Func func;

    public void Init(DoubtfulArgs e, Delegate.Func func)
    {
        this.e = e;
        this.func = func;

        this.Txt.text = "关卡敌人";
        this.Panel_3.SetActive(true);
        this.BtnTxt.text = "出战";
        this.Btn.onClick.RemoveAllListeners();
        this.Btn.onClick.AddListener(delegate ()
        {
            this.OnClickOK();
        });
        GameObject go_Main = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        go_Main.GetComponent<UIAlertDialog>().ShowWindow(660, 600, "宝藏关卡", this.gameObject);
        // Close is assigned only by the three entry points, so OnClickOK must follow one of them.
        Close = go_Main.GetComponent<UIAlertDialog>().Close;

        // 防止出现遮挡Bug
        if (!go_Main.activeSelf)
            go_Main.SetActive(true);

        int lv = 0;
        // The levels of this save's heroes are averaged over the top six to scale the enemies.
        Dictionary<int, int[]> dic = Saver.LoadWitch("mapAllHero");
        List<SQLHero> list = new List<SQLHero>();
        foreach (var id in dic.Keys)
        {
            var hero = Singleton<Game>.Instance.Create.SQLhero[id];
            list.Add(hero);
        }
        // Sorting by level in descending order makes the first six summed the strongest heroes.
        list = list.OrderByDescending(hero => hero.lv).ToList();
        for (int a = 0; a < list.Count; a++)
        {
            if (a < 6)
                lv += list[a].lv;
            else
                break;
        }

        // Integer division runs before CeilToInt, so the average is floored; levels 10, 9 and 8
        // give 27 / 3 = 9. An empty hero list leaves lv at 0.
        if (list.Count >= 6)
            lv = Mathf.CeilToInt(lv / 6);
        else if (list.Count > 0)
            lv = Mathf.CeilToInt(lv / list.Count);
        for (int a = 0; a < e.MonsterComb.Count; a++)
        {
            for (int i = 0; i < e.MonsterComb[a].Count; i++)
            {
                // Below, an average of 1 is kept as 1; otherwise it is scaled by the wave's rate
                // and truncated, so 9 with rate 1.5 gives 13. With no heroes, lv is 0 and every
                // enemy level becomes 0.
                AboutHeroArgs Hero_Char = DataTools.GetAboutHeroDes(e.MonsterComb[a][i][0]);
                // 加载等级
                if (lv == 1)
                    e.MonsterComb[a][i][1] = 1;
                else
                    e.MonsterComb[a][i][1] = (int)(lv * e.lvRate[a]);

                // The levels are written back into e.MonsterComb, so the EB_Doubtful event sent
                // from OnClickOK carries them.
                int lvnum = e.MonsterComb[a][i][1];
                int starnum = e.MonsterComb[a][i][2];

                UIComItemArgs args = new UIComItemArgs();
                args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + Hero_Char.imagePic, typeof(Sprite)) as Sprite;
                args.star = starnum;
                args.lv = "" + lvnum;
                args.camp = Hero_Char.m_camp;
                GameObject gameob = PrefabsKey.Load(PrefabsKey.UIComItem);
                gameob.GetComponent<UIComItem>().Init(args);
                gameob.transform.SetParent(PanelPoint);
                gameob.transform.localScale = new Vector3(0.8f, 0.8f);

                // 防止出现遮挡Bug
                if (!gameob.activeSelf)
                    gameob.SetActive(true);
            }
        }
        GetAward();
    }
    //奖励
    void GetAward()
    {
        AwardPoint.gameObject.SetActive(true);
        List<List<fAward>> _reward = e.reward;
        // Each entry from getKindDes is read as kind, id and count.
        List<int[]> total = Saver.getKindDes(_reward, -1);
        for (int i = 0; i < total.Count; i++)
        {
            int kind = total[i][0];
            int star = total[i][1];
            int num = total[i][2];
            UIComItemArgs args = new UIComItemArgs();
            // Kind 9 takes its picture from HeroesPiecesInfo and kind 1 from ResourcesInfo; any
            // other kind still gets an item, with neither an icon nor a count set.
            switch (kind)
            {
                case 9:
                    args.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[star].picture, typeof(Sprite)) as Sprite;
                    args.btnNum = num.ToString();
                    break;
                case 1:
                    args.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[star].picture, typeof(Sprite)) as Sprite;
                    args.btnNum = num.ToString();
                    break;
            }
            GameObject gameob = PrefabsKey.Load(PrefabsKey.UIComItem);
            gameob.GetComponent<UIComItem>().Init(args);
            gameob.transform.SetParent(AwardPoint);
            gameob.transform.localScale = new Vector3(0.8f, 0.8f);

            // 防止出现遮挡Bug
            if (!gameob.activeSelf)
                gameob.SetActive(true);
        }
    }

    //宝藏通关
    public void Init_Awart(List<List<fAward>> reward)
    {
        SQLSevenActivity sevenActivity = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
        Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[1] { "TreasureMap" },
                new string[1] { "" + (sevenActivity.treasureMap + 1) }, "ID", "=", "" + 1);
        //体力扣除
        int lv = PlayerPrefs.GetInt("treasureLv");
        // Treasure levels 1 to 3 each charge one unit of resource 14, 15 or 16; any other level
        // sends the event with an empty dictionary.
        ReduceResourceArgs args = new ReduceResourceArgs { id = -1, eventName = string.Empty };
        args.resNum = new Dictionary<string, int>();
        //扣除对应体力
        switch (lv)
        {
            case 1:
                args.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[14].englishName, 1);
                break;
            case 2:
                args.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[15].englishName, 1);
                break;
            case 3:
                args.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[16].englishName, 1);
                break;
        }
        MVC.SendEvent("E_ReduceResource", args);
        PlayerPrefs.SetInt("GetAward", 0);//领取标志

        this.TxtTitle.text = "经过不懈的努力，你终于找到了隐藏的宝藏。";
        this.Txt.text = string.Empty;
        this.Panel_3.SetActive(false);
        this.BtnTxt.text = "确定";
        this.Btn.onClick.RemoveAllListeners();
        this.Btn.onClick.AddListener(delegate ()
        {
            this.OnClickOK();
        });
        GameObject go_Main = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        go_Main.GetComponent<UIAlertDialog>().ShowWindow(650, 410, "获得宝藏", this.gameObject);
        Close = go_Main.GetComponent<UIAlertDialog>().Close;
        // 防止出现遮挡Bug
        if (!go_Main.activeSelf)
            go_Main.SetActive(true);

        // Unlike GetAward, this method grants each entry with getKindAdd before building its icon,
        // and the icons go under PanelPoint.
        List<int[]> total = Saver.getKindDes(reward, -1);
        for (int i = 0; i < total.Count; i++)
        {
            Saver.getKindAdd(total[i][0], total[i][1], total[i][2],false,false);
            int kind = total[i][0];
            int star = total[i][1];
            int num = total[i][2];
            UIComItemArgs args1 = new UIComItemArgs();
            switch (kind)
            {
                case 9:
                    // For kind 9, the count for piece id star is read at list index star - 1 and
                    // raised by num, so id 3 with num 5 updates row 3 using the entry at index 2.
                    args1.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[star].picture, typeof(Sprite)) as Sprite;
                    args1.btnNum = num.ToString();
                    //存id和num到数据库
                    Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[1] { "num" },
                      new string[1] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[star - 1].num + num) }, "ID", "=", "" + star);
                    break;
                case 1:
                    args1.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[star].picture, typeof(Sprite)) as Sprite;
                    args1.btnNum = num.ToString();

                    // The resource event carries the negated count.
                    ReduceResourceArgs args_reduce = new ReduceResourceArgs { id = -1, eventName = string.Empty };
                    args_reduce.resNum = new Dictionary<string, int>();
                    //扣除对应资源 
                    args_reduce.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[star].englishName, -num);
                    MVC.SendEvent("E_ReduceResource", args_reduce);
                    break;
            }
            GameObject gameob = PrefabsKey.Load(PrefabsKey.UIComItem);
            gameob.GetComponent<UIComItem>().Init(args1);
            gameob.transform.SetParent(PanelPoint);
            gameob.transform.localScale = new Vector3(0.8f, 0.8f);

            // 防止出现遮挡Bug
            if (!gameob.activeSelf)
                gameob.SetActive(true);
        }
    }

    /// <summary>
    /// 角斗场
    /// </summary>
    public void Init_Abattoir(DoubtfulArgs e, Delegate.Func func)
    {
        this.e = e;
        this.func = func;

        this.TxtTitle.text = "发现了一座古老的角斗场，是否要进去挑战一番？";
        // ArenaNum counts from zero, so wave 0 is shown as the first.
        this.Txt.text = "第" + (FightUtil.ArenaNum + 1) + "波敌人";
        this.Panel_3.SetActive(true);
        this.BtnTxt.text = "出战";
        this.Btn.onClick.RemoveAllListeners();
        this.Btn.onClick.AddListener(delegate ()
        {
            this.OnClickOK();
        });

        GameObject go_Main = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        go_Main.GetComponent<UIAlertDialog>().ShowWindow(660, 600, "角斗场", this.gameObject);
        Close = go_Main.GetComponent<UIAlertDialog>().Close;

        // 防止出现遮挡Bug
        if (!go_Main.activeSelf)
            go_Main.SetActive(true);

        var abattoirNum = FightUtil.ArenaNum;
        // Arena levels are shown as stored in e; only Init rescales them.
        for (int i = 0; i < e.MonsterComb[abattoirNum].Count; i++)
        {
            AboutHeroArgs Hero_Char = DataTools.GetAboutHeroDes(e.MonsterComb[abattoirNum][i][0]);
            int lvnum = e.MonsterComb[abattoirNum][i][1];
            int starnum = e.MonsterComb[abattoirNum][i][2];
            UIComItemArgs args = new UIComItemArgs();
            args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + Hero_Char.imagePic, typeof(Sprite)) as Sprite;
            args.star = starnum;
            args.lv = "" + lvnum;
            args.camp = Hero_Char.m_camp;
            GameObject gameob = PrefabsKey.Load(PrefabsKey.UIComItem);
            gameob.GetComponent<UIComItem>().Init(args);
            gameob.transform.SetParent(PanelPoint);
            gameob.transform.localScale = new Vector3(0.8f, 0.8f);

            // 防止出现遮挡Bug
            if (!gameob.activeSelf)
                gameob.SetActive(true);
        }
        GetAward();
    }

    /// <summary>
    /// Types 1 and 3 run the callback, send e and close, and type 3 also flags the arena map. Type
    /// 2 only plays the award sound and closes. Any other value does nothing.
    /// </summary>
    public void OnClickOK()
    {
        if (type == 1)
        {
            // func is set only by Init and Init_Abattoir, so types 1 and 3 need one of those to
            // have run first.
            func();
            MVC.SendEvent("EB_Doubtful", this.e);
            Close();
        }
        if (type == 2)
        {
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
            Close();
        }
        if (type == 3)
        {
            func();
            MVC.SendEvent("EB_Doubtful", this.e);
            Close();
            DataTools.custom2 = Consts.fight_mapAbattoir;//角斗场打开
        }
    }
}
