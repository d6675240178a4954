/*
 * Fills a hero-fragment detail panel and turns fragments into heroes. IDs at or above the count of
 * HeroesPiecesInfo are fragments of one specific hero, read through DataTools.GetAboutHeroDes and
 * the SureHeroesPieces store. Lower IDs are generic fragments, described by HeroesPiecesInfo and
 * stored in HeroesPieces. OnLineInit previews a reward, Init shows owned fragments and binds the
 * summon button, and OnClickZhaoHuan spends fragments, draws heroes through Saver.RandomHero,
 * saves them with InsertHero and shows the result. The close delegate must be set before a summon,
 * because both outcomes that spend fragments or report a shortage call it.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;

public class UIHeroPieParticulars : MonoBehaviour
{
    public UIComItem item;
    public Text TypeName;
    public Text Type;
    public Text CallHindeed;
    public Image Line;
    public Button CallBtn;
    public Delegate.FuncClose close;
     

    /// <summary>
    /// Preview of a reward entry, with the summon button hidden; num is the amount offered. A
    /// specific hero's fragments show num as a plain count, while generic fragments show num over
    /// the amount needed for that star.
    /// </summary>
    public void OnLineInit(SQLBackPack_HeroesPiecesArgs args,int num)
    {
        UIComItemArgs item = new UIComItemArgs();
        CallBtn.gameObject.SetActive(false);
        Line.gameObject.SetActive(true);
        // Same ID split as in OnClickZhaoHuan: IDs past the static fragment table belong to a
        // specific hero.
        if (args.ID >= Game.Instance.StaticData.HeroesPiecesInfo.Count)
        {
            AboutHeroArgs hero = DataTools.GetAboutHeroDes(args.ID);
            item.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + hero.imagePic, typeof(Sprite)) as Sprite;
            item.star = hero.m_star;
            item.camp = hero.m_camp;
            TypeName.text = hero.m_heroName;
            item.btnNum = num.ToString();
            CallHindeed.text = "收集后可召唤英雄";
                    
        }
        else
        {
            if (Game.Instance.StaticData.HeroesPiecesInfo.ContainsKey(args.ID+1))
            {
                HeroesPiecesInfo info = Game.Instance.StaticData.HeroesPiecesInfo[args.ID];
                item.icon = Resources.Load("Atals_new/" + info.picture, typeof(Sprite)) as Sprite;
                item.btnNum=num+"/"+Util.CountHeroPieNum(info.star);
                TypeName.text = info.name;
                CallHindeed.text = info.introduce;
            }
        }
        this.item.Init(item);
        this.Type.text = "英雄碎片";
    }

    /// <summary>
    /// With type 0, owned progress shows as args.num over the count needed for the star, and the
    /// button stays visible. With type 1, the summon button and line are hidden, and generic
    /// fragments show the text "1".
    /// </summary>
    public void Init(SQLBackPack_HeroesPiecesArgs args,int type=0)
    {
        UIComItemArgs item = new UIComItemArgs();
        if (type == 1)
        {
            CallBtn.gameObject.SetActive(false);
            Line.gameObject.SetActive(false);
        }
        if (args.ID >= Game.Instance.StaticData.HeroesPiecesInfo.Count)
        {
            AboutHeroArgs hero = DataTools.GetAboutHeroDes(args.ID);
            item.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + hero.imagePic, typeof(Sprite)) as Sprite;
            item.star = hero.m_star;
            if (type == 0)
            {
                item.btnNum = args.num + "/" + Util.CountHeroPieNum(hero.m_star);
            }
            TypeName.text = hero.m_heroName;
            CallHindeed.text = "凑齐后可召唤英雄";
        }
        else
        {
            if (Game.Instance.StaticData.HeroesPiecesInfo.ContainsKey(args.ID + 1))
            {
                HeroesPiecesInfo info = Game.Instance.StaticData.HeroesPiecesInfo[args.ID];
                item.icon = Resources.Load("Atals_new/"+info.picture, typeof(Sprite)) as Sprite;
                int star= Game.Instance.StaticData.HeroesPiecesInfo[args.ID].star;
                if (type == 0)
                {
                    item.btnNum = args.num + "/" + Util.CountHeroPieNum(star);
                }
                else
                {
                    item.btnNum = type.ToString();
                }
                TypeName.text = info.name;
                CallHindeed.text = info.introduce;
            }
        } 
        this.item.Init(item);
        this.Type.text = "英雄碎片";
        // Earlier listeners are cleared on every Init, so reusing the panel keeps one summon call
        // per click.
        CallBtn.onClick.RemoveAllListeners();
        CallBtn.onClick.AddListener(() => { OnClickZhaoHuan(args.ID); });
    }

    /// <summary>
    /// 召唤英雄
    /// </summary>
    public void OnClickZhaoHuan(int id)
    {
        int star = 0;
        int nums = 0;
        int needNum = 0;
        // f records which fragment store is used: true for specific-hero fragments, false for
        // generic ones.
        bool f = true;
        AboutHeroArgs herDes = null;
        // For specific-hero fragments the star comes from the hero description; for generic ones
        // it comes from the static entry of the stored record's ID.
        if (id >= Game.Instance.StaticData.HeroesPiecesInfo.Count)
        {
            f = true;
            herDes = DataTools.GetAboutHeroDes(id);
            star = herDes.m_star;
            nums = Game.Instance.Create.SQLSureHeroesPieces[id - 1].num;
        }
        else
        {
            f = false;
            nums = Game.Instance.Create.SQLHeroesPieces[id - 1].num;
            star = Game.Instance.StaticData.HeroesPiecesInfo[Game.Instance.Create.SQLHeroesPieces[id - 1].ID].star;
        }
        // Required fragments per hero: 3 star 20, 4 star 30, 5 star 50. Any other star leaves
        // needNum 0, which the check below refuses.
        switch (star)
        {
            case 3:
                needNum = 20;
                break;
            case 4:
                needNum = 30;
                break;
            case 5:
                needNum = 50;
                break;
        }
        if (needNum > 0 && nums >= needNum)
        {
            int num = 0;
            int allNum = nums;
            int t = 0;
            // One click summons as many heroes as the fragments pay for, at most 9, and no more
            // than Saver.FreeSpace() allows. Example: 4 stars need 30, so 75 fragments give t = 75
            // / 30 = 2, and with 1 free slot t drops to 1. Above 270 fragments t stays 9.
            if (allNum > needNum * 9)
            {
                t = 9;
            }
            else
            {
                t = nums / needNum;
            }
            if (Saver.FreeSpace()<t)
                t=Saver.FreeSpace();
            // A full hero list ends the attempt here with a tip, before any fragment is spent and
            // without calling close.
            if (Saver.FreeSpace() <= 0)
            {
                Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
                ToastArgs tArgs = new ToastArgs();
                tArgs.text = "英雄列表已满,您可以提升VIP等级或购买英雄携带数量!";
                MVC.SendEvent("EB_NEWTips", tArgs);
                return;
            }
                // num becomes the negative cost, so the nums + num written below is what remains:
                // 75 - 30 * 1 = 45 in the example above.
                num -= needNum * t;
             string name=null;
             // For generic fragments the draw key is star_star_camp, taken from the static entry;
             // for a specific hero it is that hero's m_id.
             if (!f)
             {
                 name = Game.Instance.StaticData.HeroesPiecesInfo[Game.Instance.Create.SQLHeroesPieces[id - 1].ID].star + "_" + Game.Instance.StaticData.HeroesPiecesInfo[Game.Instance.Create.SQLHeroesPieces[id - 1].ID].star + "_" + Game.Instance.StaticData.HeroesPiecesInfo[Game.Instance.Create.SQLHeroesPieces[id - 1].ID].camp;
                 allNum = Game.Instance.Create.SQLHeroesPieces[id - 1].num;
                 Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { (nums + num) + "" }, "ID", "=", Game.Instance.Create.SQLHeroesPieces[id - 1].ID + "");
             }
             else
             {
                 name = DataTools.GetAboutHeroDes(id).m_id.ToString();
                 allNum = Game.Instance.Create.SQLSureHeroesPieces[herDes.m_id - 1].num;
                 Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { (nums + num) + "" }, "ID", "=", Game.Instance.Create.SQLSureHeroesPieces[herDes.m_id - 1].ID + "");
             }

			Game.Instance.Sound.PlayMusic(SoundKey.sfx_Charge);
            // Saver.RandomHero gets the key and the count t, and each value it returns is used
            // below as a hero table ID.
            int[] rand =Saver.RandomHero(name,t);
          ToastArgs eArgs = new ToastArgs();
          eArgs.text = "恭喜获得英雄";
          eArgs.args = new System.Collections.Generic.List<UIComItemArgs>();
          for (int i = 0; i < rand.Length; i++)
            {
                herDes = DataTools.GetAboutHeroDes(rand[i]);
                GameObject obj = Resources.Load(PrefabsKey.UIComItem, typeof(GameObject)) as GameObject;
                UIComItemArgs args = new UIComItemArgs();
                args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + herDes.imagePic, typeof(Sprite)) as Sprite;
                args.star = herDes.m_star;
                obj.GetComponent<UIComItem>().Init(args);
                eArgs.args.Add(args);
            }
            InsertHero(rand);
            MVC.SendEvent("EB_BackPack_type", 3);
            MVC.SendEvent("EB_PackRedTips", null);
            GameObject window = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
            GameObject ui = PrefabsKey.Load(PrefabsKey.UIHeroDialog);
            ui.GetComponent<UIHeroDialog>().Init(eArgs);
            ui.GetComponent<UIHeroDialog>().Close = window.GetComponent<UIAlertDialog>().Close;
            window.GetComponent<UIAlertDialog>().ShowWindow(590f, 330f, "获得英雄", ui, 0);
            if (!window.activeSelf)
                window.SetActive(true);
            if (!ui.activeSelf)
                ui.SetActive(true);
            close();

            MVC.SendEvent("E_RefreshCangKu");

        }
        else
        {
			// Too few fragments, or a star outside 3 to 5, only shows a tip and closes the panel;
			// nothing is written.
			Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            ToastArgs args = new ToastArgs();
            args.text = "没有足够的碎片";
            MVC.SendEvent("EB_NEWTips", args);
            close.Invoke();
        }
    }
    /// <summary>
    /// 插入英雄
    /// </summary>
    /// <param name="rand">英雄ID</param>
    private void InsertHero(int[] rand)
    {
        //星级为4的英雄数量
        int num4 = 0;
        //星级为5的英雄数量
        int num5 = 0;
        //星级为6的英雄数量
        int num6 = 0;
        // Column order, which each value array built below follows: table ID, star, then the four
        // entries of m_heroProperty.
        string[] heroKeys = new string[] { "tableID", "star", "hp", "attract", "def", "speed" };
        //所有插入的值：英雄1的属性map，英雄2的属性map等
        Dictionary<int, string[]> heroValues = new Dictionary<int, string[]>();
        // Descriptions are kept in the same order as the heroValues keys 0 to n - 1 and are passed
        // along with them to InsertIntoSQL2.
        AboutHeroArgs[] heroDesArgs = new AboutHeroArgs[rand.Length];
        for (int i = 0; i < rand.Length; i++)
        {
            AboutHeroArgs heroDes = DataTools.GetAboutHeroDes(rand[i]);
            heroDesArgs[i] = heroDes;
            string[] arr = new string[6];
            arr[0] = rand[i] + "";
            arr[1] = heroDes.m_star + "";
            // Only 4, 5 and 6 stars are counted; other stars add no achievement progress.
            if (heroDes.m_star == 4)
            {
                num4++;
            }
            if (heroDes.m_star == 5)
            {
                num5++;
            }
            if (heroDes.m_star == 6)
            {
                num6++;
            }
            arr[2] = heroDes.m_heroProperty[0] + "";
            arr[3] = heroDes.m_heroProperty[1] + "";
            arr[4] = heroDes.m_heroProperty[2] + "";
            arr[5] = heroDes.m_heroProperty[3] + "";
            heroValues.Add(i, arr);
        }
        //执行成就更新sql语句
        if (num4 != 0)
            Game.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Game.Instance.Create.SQLAchi[3].num + num4) + "" }, "ID", "=", "4");
        // Achievement rows with ID 4, 5 and 6 are read from SQLAchi at positions 3, 4 and 5. Each
        // row gains the number of new heroes of that star and is written only when that number is
        // not zero.
        if (num5 != 0)
            Game.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Game.Instance.Create.SQLAchi[4].num + num5) + "" }, "ID", "=", "5");
        if (num6 != 0)
            Game.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { (Game.Instance.Create.SQLAchi[5].num + num6) + "" }, "ID", "=", "6");
        //插入英雄sql语句
        Game.Instance.Create.InsertIntoSQL2("Hero",heroKeys,heroValues,heroDesArgs);
    }
}
