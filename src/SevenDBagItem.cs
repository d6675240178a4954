/*
 * Builds one row of a seven-day purchase activity from an ActivityInfo and runs its buy-then-claim
 * flow. Init turns each reward array into preview items through Type and the Init* builders, draws
 * two numbers as digit sprites, and wires the button by the stored state: 0 opens a buy window, 1
 * claims, 2 is finished. Init also fills the parallel ID/TYPE/NUM lists, which GetAward later
 * walks through the OnClickGet overload. That overload grants each reward and collects an icon
 * into a shared list, and a toast goes out only once the list holds one entry per reward. A
 * purchase writes state 1 and a claim writes state 2 to the SevenActivityState table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SevenDBagItem : MonoBehaviour
{
    /// <summary>
    /// Parent for hero and piece previews (reward types 3 and 5); resources and equipment go under
    /// TabViewPoint_Down.
    /// </summary>
    public Transform TabViewPoint_Up;
    public Transform TabViewPoint_Down;
    public Button Btn;
    public Text BtnTex;
    public Image redImg;
    /// <summary>
    /// Digit images for activity.requirement; Init indexes 0 to 3, so at least four entries must be
    /// assigned.
    /// </summary>
    public Image[] NumImg_Y;
    /// <summary>
    /// Digit images for activity.requirement1, the diamond price passed to the buy flow; also needs
    /// at least four entries.
    /// </summary>
    public Image[] NumImg_X;

    /// <summary>
    /// Parallel lists: index i in ID, TYPE and NUM describes the same reward, in reward_1 to
    /// reward_4 order. GetAward relies on that alignment and on ID.Count as the reward total.
    /// </summary>
    List<int> ID = new List<int>();
    List<int> TYPE = new List<int>();
    List<int> NUM = new List<int>();

    public void Init(ActivityInfo activity) //注冊event
    {
        // Each reward array is read as [type, id, count]; arrays with fewer than three entries are
        // skipped, so a row can have zero to four rewards.
        if (activity.reward_1.Length > 2)
        {
            // Builds the preview item now; the three Add calls below record the same reward so
            // GetAward can grant it later.
            Type(activity.reward_1[0], activity.reward_1[1], activity.reward_1[2]);
            NUM.Add(activity.reward_1[2]);
            ID.Add(activity.reward_1[1]);
            TYPE.Add(activity.reward_1[0]);
        }
        if (activity.reward_2.Length > 2)
        {
            Type(activity.reward_2[0], activity.reward_2[1], activity.reward_2[2]);
            NUM.Add(activity.reward_2[2]);
            ID.Add(activity.reward_2[1]);
            TYPE.Add(activity.reward_2[0]);
        }
        if (activity.reward_3.Length > 2)
        {
            Type(activity.reward_3[0], activity.reward_3[1], activity.reward_3[2]);
            NUM.Add(activity.reward_3[2]);
            ID.Add(activity.reward_3[1]);
            TYPE.Add(activity.reward_3[0]);
        }
        if (activity.reward_4.Length > 2)
        {
            Type(activity.reward_4[0], activity.reward_4[1], activity.reward_4[2]);
            NUM.Add(activity.reward_4[2]);
            ID.Add(activity.reward_4[1]);
            TYPE.Add(activity.reward_4[0]);
        }
        //積分相關
        string Str_Integral = activity.requirement.ToString();
        // Each number is drawn one sprite per decimal digit, the character appended to the sprite
        // path; e.g. 1250 gives "1250", length 4, so four images are set and the fourth is shown.
        string Str_Cost = activity.requirement1.ToString();
        // Only 3- and 4-digit values are handled; any other length leaves the images as they were.
        if (Str_Integral.Length == 3) // 3  
        {
            // A 3-digit value hides the fourth slot so no leftover sprite shows.
            NumImg_Y[3].gameObject.SetActive(false);
            NumImg_Y[0].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Integral[0], typeof(Sprite)) as Sprite;
            NumImg_Y[1].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Integral[1], typeof(Sprite)) as Sprite;
            NumImg_Y[2].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Integral[2], typeof(Sprite)) as Sprite;
        }
        if (Str_Integral.Length == 4)  //4
        {
            // Re-enabled here because a prior 3-digit value may have hidden it.
            NumImg_Y[3].gameObject.SetActive(true);
            NumImg_Y[0].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Integral[0], typeof(Sprite)) as Sprite;
            NumImg_Y[1].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Integral[1], typeof(Sprite)) as Sprite;
            NumImg_Y[2].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Integral[2], typeof(Sprite)) as Sprite;
            NumImg_Y[3].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Integral[3], typeof(Sprite)) as Sprite;
        }
        // Same 3/4-digit layout as above, applied to the price images.
        if (Str_Cost.Length == 3) // 3  
        {
            NumImg_X[3].gameObject.SetActive(false);
            NumImg_X[0].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Cost[0], typeof(Sprite)) as Sprite;
            NumImg_X[1].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Cost[1], typeof(Sprite)) as Sprite;
            NumImg_X[2].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Cost[2], typeof(Sprite)) as Sprite;
        }
        if (Str_Cost.Length == 4)  //4
        {
            NumImg_X[3].gameObject.SetActive(true);
            NumImg_X[0].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Cost[0], typeof(Sprite)) as Sprite;
            NumImg_X[1].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Cost[1], typeof(Sprite)) as Sprite;
            NumImg_X[2].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Cost[2], typeof(Sprite)) as Sprite;
            NumImg_X[3].sprite = Resources.Load("Atlas/HeroDetail/num_zhanli_" + Str_Cost[3], typeof(Sprite)) as Sprite;
        }
        //按鈕狀態相關
        if (Singleton<Game>.Instance.Create.SQLSevenActivityState[activity.id].state == 0) //0未購買也不可領取
        {
            // Listeners are cleared first so repeated wiring leaves one handler; the price
            // requirement1 is captured for the buy window.
            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() =>
            {
                OnBuyWindow(activity, activity.requirement1);
            });
        }
        // Bought but unclaimed: the label changes and the red marker turns on as a pending-claim
        // cue.
        if (Singleton<Game>.Instance.Create.SQLSevenActivityState[activity.id].state == 1) //1已購買但是未領取
        {
            BtnTex.text = "领取";
            redImg.gameObject.SetActive(true);

            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() =>
            {
                GetAward(activity);
            });
        }
        // Claimed: the button is disabled and gets no listener.
        if (Singleton<Game>.Instance.Create.SQLSevenActivityState[activity.id].state == 2)//已經領取獎勵
        {
            Btn.interactable = false;
            BtnTex.text = "已领取";
            redImg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Opens the purchase confirmation: UIBuyWindow content inside a UIAlertDialog shell, with the
    /// buy window's Close delegate pointing at the dialog's Close.
    /// </summary>
    public void OnBuyWindow(ActivityInfo activity,int count) //點擊購買窗口出現
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject parFriend = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject parFriend_recaive = PrefabsKey.Load(PrefabsKey.UIBuyWindow);
        parFriend_recaive.GetComponent<UIBuyWidow>().Close = parFriend.GetComponent<UIAlertDialog>().Close;
        // The confirm button runs the diamond check and purchase with the price captured from
        // Init.
        parFriend_recaive.GetComponent<UIBuyWidow>().Btn.onClick.AddListener(() =>
        {
            OnClickGet(activity, count);
        });
        // ShowWindow gets a 500x250 frame, the title and the content object; both objects are
        // activated afterwards only if inactive.
        parFriend.GetComponent<UIAlertDialog>().ShowWindow(500f, 250f, "购买提示", parFriend_recaive, 0);
        if (parFriend.activeSelf != true)
            parFriend.SetActive(true);
        if (parFriend_recaive.activeSelf != true)
            parFriend_recaive.SetActive(true);
    }
    /// <summary>
    /// Purchase step: compares the S_Diamond balance to count. If it is short, only a toast is
    /// shown and nothing changes. Otherwise it deducts, stores state 1, and rewires the row for
    /// claiming without calling Init again.
    /// </summary>
    public void OnClickGet(ActivityInfo activity, int count) //點击購買
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Strict less-than: a balance equal to the price is enough.
        if (Saver.GetRes("S_Diamond") < count)
        {
            ToastArgs args = new ToastArgs();
            args.text = "钻石不足！";
            MVC.SendEvent("EB_NEWTips", args);
        }
        else
        {
            Saver.DeductRes("S_Diamond", count);
            ToastArgs args = new ToastArgs();
            args.text = "购买成功！";
            MVC.SendEvent("EB_NEWTips", args);
            // Writes State = "1" to the SevenActivityState row whose ID is activity.id.
            Singleton<Game>.Instance.Create.ModifySQL("SevenActivityState", new string[] { "State" }, new string[] { "1" }, "ID", "=", "" + activity.id);
            BtnTex.text = "领取";
            redImg.gameObject.SetActive(true);

            // Replaces the buy listener so the next tap claims instead of buying again.
            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() =>
            {
                GetAward(activity);
            });

            // Event with null args after the deduction.
            MVC.SendEvent("EB_ResAndMoneyUpd", null);
        }
    }
    //點击領取
    public void GetAward(ActivityInfo activity)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        // Shared accumulator; each OnClickGet call below adds exactly one entry, and the last one
        // triggers the summary toast.
        List<UIComItemArgs> boxList = new List<UIComItemArgs>();//弹框的列表;
        //在循環內
        for (int i = 0; i < ID.Count; i++)
        {
            OnClickGet(ID[i], TYPE[i], NUM[i], boxList);//加到弹出框的列表中
        }
        // Marks the activity claimed (State = "2") after all rewards are granted.
        Singleton<Game>.Instance.Create.ModifySQL("SevenActivityState", new string[] { "State" }, new string[] { "2" }, "ID", "=", "" + activity.id);
        //按鈕狀態
        Btn.interactable = false;
        redImg.gameObject.SetActive(false);
        BtnTex.text = "已领取";
        MVC.SendEvent("EVENT_UPdActivityState", null);
    }
    /// <summary>
    /// Dispatches preview building by reward type: 1 resource, 2 equipment, 3 and 5 through the
    /// piece builder, 4 VIP experience; other types build nothing.
    /// </summary>
    public void Type(int type, int id, int count)
    {
        switch (type)
        {
            case 1://资源
                InitRes(id, count);
                break;
            case 2://装备
                InitEq(id, count);
                break;
            case 3://武将
                InitHeoPice(id, count);//方法同碎片
                break;
            case 4:////VIP经验
                InitVIP(id, count);
                break;
            case 5://碎片
                InitHeoPice(id, count);//方法同碎片
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Builds no item: shows a toast for each VipInfo entry whose id matches, so a missing id shows
    /// nothing.
    /// </summary>
    public void InitVIP(int id,int count) //领取奖励系统提示VIP
    {
        foreach (int key in Singleton<Game>.Instance.StaticData.VipInfo.Keys)
        {
            VipInfo vipInfo = Singleton<Game>.Instance.StaticData.VipInfo[key];
            if (id == vipInfo.id)
            {
                ToastArgs args=new ToastArgs();
                args.text = "增加"+count+"点VIP经验";
                MVC.SendEvent("EB_NEWTips", args);
            }
        }
    }

    /// <summary>
    /// Scans every ResourcesInfo entry and builds one preview item per match. Tapping the item
    /// opens the resource detail window with the same id and count.
    /// </summary>
    public void InitRes(int id, int count)//弹出资源的预制
    {
        foreach (int key in Singleton<Game>.Instance.StaticData.ResourcesInfo.Keys) //創建资源
        {
            ResourcesInfo resourcesInfo = Singleton<Game>.Instance.StaticData.ResourcesInfo[key];
            if (id == resourcesInfo.id)
            {
                UIComItemArgs args = new UIComItemArgs();
                args.icon = Resources.Load("Atlas/" + resourcesInfo.picture, typeof(Sprite)) as Sprite;
                // color is parsed only when present and non-empty; int.Parse throws on non-numeric
                // text.
                if (resourcesInfo.color != null && resourcesInfo.color.Equals(string.Empty) == false)
                {
                    args.color = int.Parse(resourcesInfo.color);
                }
                // The count is formatted with Saver.scienceNum rather than shown as a raw integer.
                args.btnNum = Saver.scienceNum(count);

                GameObject shop = PrefabsKey.Load(PrefabsKey.UIComItem);
                shop.transform.SetParent(TabViewPoint_Down);
                // Placed at local (1,1,1) at 0.8 scale under the lower parent.
                shop.transform.localPosition = Vector3.one;
                shop.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                shop.GetComponent<UIComItem>().Init(args);
                shop.GetComponent<Button>().onClick.AddListener(()=>
                {
                    OnClickItemRes(id, count);
                });
                if (shop.activeSelf != true)
                {
                    shop.SetActive(true);
                }
            }
        }
    }
    /// <summary>
    /// Like InitRes, but copies star and color from EquipmentInfo and opens the equipment detail on
    /// click.
    /// </summary>
    public void InitEq(int id, int count)
    {
        foreach (int key in Singleton<Game>.Instance.StaticData.EquipmentInfo.Keys) //創建装备
        {
            EquipmentInfo equipmentInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[key];
            if (id == equipmentInfo.id)
            {
                UIComItemArgs args = new UIComItemArgs();
                args.icon = Resources.Load("Atlas/" + equipmentInfo.picture, typeof(Sprite)) as Sprite;
                args.btnNum = Saver.scienceNum(count);
                args.star = equipmentInfo.star;
                args.color = equipmentInfo.color;

                GameObject shop = PrefabsKey.Load(PrefabsKey.UIComItem);
                shop.transform.SetParent(TabViewPoint_Down);
                shop.transform.localPosition = Vector3.one;
                shop.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                shop.GetComponent<UIComItem>().Init(args);
                shop.GetComponent<Button>().onClick.AddListener(()=> 
                {
                    OnClickItemEq(id, count);
                });
                if (shop.activeSelf != true)
                {
                    shop.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Used for both heroes (type 3) and pieces (type 5); looks up HeroesPiecesInfo in both cases,
    /// loads from the Atals_new folder and parents under TabViewPoint_Up.
    /// </summary>
    public void InitHeoPice(int id, int count)
    {
        foreach (int key in Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Keys) //創建游戏碎片
        {
            HeroesPiecesInfo HeroesPiecesInfo = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[key];
            if (id == HeroesPiecesInfo.id)
            {
                UIComItemArgs args = new UIComItemArgs();
                args.icon = Resources.Load("Atals_new/" + HeroesPiecesInfo.picture, typeof(Sprite)) as Sprite;
                args.btnNum = Saver.scienceNum(count);

                GameObject shop = PrefabsKey.Load(PrefabsKey.UIComItem);
                shop.transform.SetParent(TabViewPoint_Up);
                shop.transform.localPosition = Vector3.one;
                shop.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);

                shop.GetComponent<UIComItem>().Init(args);
                shop.GetComponent<Button>().onClick.AddListener(()=> 
                {
                    OnClickItemHeroPie(id, count);
                });
                if (shop.activeSelf != true)
                {
                    shop.SetActive(true);
                }
            }
        }
    }

    /// <summary>
    /// Detail popup for a resource: UICenterRes content in a 590x250 dialog, initialised with mode
    /// 0.
    /// </summary>
    public void OnClickItemRes(int id, int num)//点击回调 资源
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject parFriend = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject parFriend_recaive = PrefabsKey.Load(PrefabsKey.UICenterRes);
        parFriend_recaive.GetComponent<UIResParticulars>().Init(id, num, 0);
        parFriend.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", parFriend_recaive, 0);
        if (parFriend.activeSelf != true)
        {
            parFriend.SetActive(true);
        }
        if (parFriend_recaive.activeSelf != true)
        {
            parFriend_recaive.SetActive(true);
        }
    }
    /// <summary>
    /// Same popup and prefab as the resource version; the only difference is mode -1 passed to
    /// UIResParticulars.Init.
    /// </summary>
    public void OnClickItemEq(int id, int num)//点击回调 装备
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject parFriend = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject parFriend_recaive = PrefabsKey.Load(PrefabsKey.UICenterRes);
        parFriend_recaive.GetComponent<UIResParticulars>().Init(id, num, -1);
        parFriend.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", parFriend_recaive, 0);
        if (parFriend.activeSelf != true)
        {
            parFriend.SetActive(true);
        }
        if (parFriend_recaive.activeSelf != true)
        {
            parFriend_recaive.SetActive(true);
        }
    }
    /// <summary>
    /// Detail popup for a hero piece: the id and count are wrapped in SQLBackPack_HeroesPiecesArgs
    /// and shown in a taller 590x350 dialog.
    /// </summary>
    public void OnClickItemHeroPie(int id, int num)//点击回调 游戏碎片
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SQLBackPack_HeroesPiecesArgs args = new SQLBackPack_HeroesPiecesArgs();
        args.ID = id;
        args.num = num;

        GameObject parFriend = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject parFriend_recaive = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        parFriend_recaive.GetComponent<UIHeroPieParticulars>().OnLineInit(args, num);
        parFriend.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", parFriend_recaive, 0);
        if (parFriend.activeSelf != true)
        {
            parFriend.SetActive(true);
        }
        if (parFriend_recaive.activeSelf != true)
        {
            parFriend_recaive.SetActive(true);
        }
    }

    /// <summary>
    /// Grants one reward and appends its display entry to boxList. Unknown types still append an
    /// empty entry, so the count check below still fires.
    /// </summary>
    public void OnClickGet(int resId, int type, int resNum, List<UIComItemArgs> boxList)
    {
        UIComItemArgs boxNum = new UIComItemArgs();
        switch (type)
        {
            // Hero reward: icon and star come from DataTools, and the SureHeroesPieces num is
            // increased.
            case 3://游戏武将
                boxNum.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                boxNum.btnNum = resNum.ToString();
                boxNum.star = DataTools.GetAboutHeroDes(resId).m_star;

                //武将数量增加
                Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces",
                    new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[resId - 1].num + resNum) }, "ID", "=", "" + resId);
                break;
            case 5://武将碎片
                boxNum.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[resId].picture, typeof(Sprite)) as Sprite;
                boxNum.btnNum = resNum.ToString();

                // Same resId - 1 indexing against SQLHeroesPieces.
                Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces",
                    new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[resId - 1].num + resNum) }, "ID", "=", "" + resId);
                break;
            case 2://装备
                boxNum.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                boxNum.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].color;
                boxNum.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].star;
                boxNum.btnNum = resNum.ToString();

                // Equipment reads SQLequipment by resId directly, not resId - 1, and takes the
                // row's own ID as the update key.
                int dbId = Singleton<Game>.Instance.Create.SQLequipment[resId].ID;
                Singleton<Game>.Instance.Create.ModifySQL("equipment",
                   new string[] { "Num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[resId].num + resNum) }, "ID", "=", "" + dbId);
                break;
            case 1:
                boxNum.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                boxNum.btnNum = Saver.scienceNum(resNum);

                ReduceResourceArgs rArgs = new ReduceResourceArgs();
                rArgs.id = -1;
                rArgs.eventName = string.Empty;
                rArgs.resNum = new Dictionary<string, int>();
                // The amount is negated before sending, keyed by the resource's englishName; e.g.
                // resNum 500 is sent as -500.
                rArgs.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].englishName, -resNum);
                MVC.SendEvent("E_ReduceResource", rArgs);
                break;
            case 4:
                boxNum.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                boxNum.btnNum = Saver.scienceNum(resNum);

                // VIP experience is added through Util instead of a table update.
                Util.AddVipExp(resNum);

                break;
            default:
                break;
        }

        boxList.Add(boxNum);
        // Fires once, when the last reward's entry is added; e.g. with three rewards, the third
        // call sends the toast carrying all three icons.
        if (boxList.Count == ID.Count)
        {
            //弹出类似获得背包物品的提示框;
            ToastArgs videoGainBox = new ToastArgs { text = "领取成功", args = boxList };
            MVC.SendEvent("EB_NEWTips", videoGainBox);
        }
    }
}
