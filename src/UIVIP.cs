/*
 * Shows the VIP screen. Start reads the player's VIP level and experience from PlayerPrefs,
 * promotes the level whenever stored experience reaches the next threshold, and fills the progress
 * bar and text. PageUp and PageDown move the shared id field between levels 1 and 13 and redraw
 * through LoadVIPText. LoadVIPText renders the privileges and gift items for one level and wires
 * the claim button to GetGiftBag. Clicking a gift item opens a detail dialog. Claiming writes the
 * rewards to the database or the resource event, then stores 3 under VipGiftBag plus the level to
 * mark that bag claimed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIVIP : MonoBehaviour
{
    public Image Icon;
    public Image SliderImg;
    public Text ExpNum;
    public Text Indroduce;
    public Text VIPExpLainTitle;  //VIP特权说明标题
    public Text VIPGiftbagTitle;  //VIP特权礼包标题
    public Text VIPExpLain;      //VIP体验信息
    public Button LeftBtn;       //向左换页按钮
    public Button RightBtn;     //向右换页按钮
    public Transform ItemParent;
    public Button Btn;
    public Text TxtBtn;
    public Transform redImg;

    /// <summary>
    /// Level whose privileges and gift bag are displayed. Start sets it from the stored level,
    /// using at least 1, and PageUp and PageDown step it within 1 to 13.
    /// </summary>
    private int id;
    /// <summary>
    /// Scratch holder for the on or off word written while building the privilege text; only
    /// LoadVIPText uses it.
    /// </summary>
    private string open;

    // Use this for initialization
    void Start()
    {
        // Icon names are zero-padded below 10, so level 7 loads VIP-07 and level 12 loads VIP-12.
        // This uses the stored level as it was before any promotion in the loop below.
        if (PlayerPrefs.GetInt("VipLv",0) < 10)
        {
            Icon.sprite = Resources.Load("Atlas/VIP/VIP-0" + (PlayerPrefs.GetInt("VipLv",0)), typeof(Sprite)) as Sprite;

        }
        else
        {
            Icon.sprite = Resources.Load("Atlas/VIP/VIP-" + (PlayerPrefs.GetInt("VipLv", 0)), typeof(Sprite)) as Sprite;
        }
        // Level 0 has no page of its own, so the viewer opens at level 1 instead.
        if (PlayerPrefs.GetInt("VipLv", 0) > 0){
            id = PlayerPrefs.GetInt("VipLv", 0);
        }else{
            id = 1;
        }
        LoadVIPText(id);

        int VipInfoCount = Singleton<Game>.Instance.StaticData.VipInfo.Count;
        // Only the iteration whose index equals the current level acts. A promotion raises the
        // stored level to i+1, so the next iteration can promote again, and several levels can be
        // gained in one Start.
        for (int i = 0; i < VipInfoCount; i++)
        {
            if (PlayerPrefs.GetInt("VipLv", 0) == i && PlayerPrefs.GetInt("VipLv", 0) < 13)
            {
                // Example: level 2 with 500 stored experience and VipInfo[3].vipExp of 300 becomes
                // level 3 with 200 left; iteration 3 then compares 200 against VipInfo[4].vipExp.
                int NextLvVipExp = Singleton<Game>.Instance.StaticData.VipInfo[(i + 1)].vipExp;
                if (PlayerPrefs.GetInt("CurrentVipExp", 0) >= NextLvVipExp)
                {
                    PlayerPrefs.SetInt("VipLv", (PlayerPrefs.GetInt("VipLv", 0)) + 1);
                    PlayerPrefs.SetInt("CurrentVipExp", (PlayerPrefs.GetInt("CurrentVipExp", 0)) - NextLvVipExp);
                }

                // The bar and text use the possibly promoted level, showing experience toward
                // VipInfo[level+1].vipExp and the diamonds still needed to reach the next level.
                SliderImg.fillAmount = (float)PlayerPrefs.GetInt("CurrentVipExp", 0) / (float)Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].vipExp;
                ExpNum.text = (PlayerPrefs.GetInt("CurrentVipExp", 0)).ToString() + "/" + Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].vipExp;
                Indroduce.text = "再购买";
                Indroduce.text += "<color=#09C8D0FF>" + (Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].vipExp - PlayerPrefs.GetInt("CurrentVipExp", 0)) + "钻石</color>";
                Indroduce.text += "即可成为";
                Indroduce.text += "<color=#FF2848FF>VIP" + ((PlayerPrefs.GetInt("VipLv", 0) + 1)) + "</color>";
            }
            else if (PlayerPrefs.GetInt("VipLv", 0) == 13)
            {
                ExpNum.text = Singleton<Game>.Instance.StaticData.VipInfo[13].vipExp + "/" + Singleton<Game>.Instance.StaticData.VipInfo[13].vipExp;
                Indroduce.text = "已满级";
                SliderImg.fillAmount = 1;

            }
            // This runs for every reached level from 1 upward, so the last assignment decides the
            // red dot. That is the highest reached level within the table, and a value of 3 under
            // VipGiftBag plus the level means its bag is claimed.
            if (i > 0 && PlayerPrefs.GetInt("VipLv", 0) >= i)
            {
                if (PlayerPrefs.GetInt("VipGiftBag" + i, 0) != 3)
				{
					redImg.gameObject.SetActive (true);
				} else {
					redImg.gameObject.SetActive (false);
				}
            }
        }
  
    }

    //规则的说明
    public void OnClickHelpInfo()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Creates the help panel and places it under the object tagged UITop at unit scale and
        // centred. It then sends E_Help with 14 and makes sure the panel is active.
        GameObject helployObj = PrefabsKey.Load(PrefabsKey.UIHelp);
        helployObj.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        helployObj.transform.localScale = Vector2.one;
        helployObj.transform.localPosition = Vector2.zero;
        
        MVC.SendEvent("E_Help", 14);
        
        if (!helployObj.activeSelf)
        {
            helployObj.SetActive(true);
        }
    }

    //VIP体验界面向左翻页
    public void PageUp(){
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Paging stops at level 1, where the left button is hidden. Otherwise the right button is
        // shown again and the icon follows the same zero-padding rule as Start.
        if (id > 1)
        {
            id--;
            if(id <= 1){
                LeftBtn.gameObject.SetActive(false);
                Icon.sprite = Resources.Load("Atlas/VIP/VIP-0" + 1, typeof(Sprite)) as Sprite;
            }else{
                
                if (id < 10)
                {
                    Icon.sprite = Resources.Load("Atlas/VIP/VIP-0" + id, typeof(Sprite)) as Sprite;
                }
                else
                {
                    Icon.sprite = Resources.Load("Atlas/VIP/VIP-" + id, typeof(Sprite)) as Sprite;
                }
                
                RightBtn.gameObject.SetActive(true);

            }
        }
        // Redraws the page even when id did not change.
        LoadVIPText(id);
    }

    //VIP体验界面向右翻页
    public void PageDown(){
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Mirrors PageUp with level 13 as the upper bound, where the right button is hidden.
        if (id < 13)
        {
            id++;
            if (id >= 13)
            {
                RightBtn.gameObject.SetActive(false);
                Icon.sprite = Resources.Load("Atlas/VIP/VIP-" + 13, typeof(Sprite)) as Sprite;
            }
            else
            {
                LeftBtn.gameObject.SetActive(true);
                if (id < 10)
                {
                    Icon.sprite = Resources.Load("Atlas/VIP/VIP-0" + id, typeof(Sprite)) as Sprite;
                }
                else
                {
                    Icon.sprite = Resources.Load("Atlas/VIP/VIP-" + id, typeof(Sprite)) as Sprite;
                }
                
            }
        }
        LoadVIPText(id);
    }

    //加载VIP特权说明
    public void LoadVIPText(int i){

        // Privileges for displayed level i are read from VipInfo[i+1], so the caller must keep i+1
        // inside the table.
        float tm = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].resTime;               //资源时间
        int n = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].GoldClickCount;           //点金次数
        float q = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].AddGold;                //点金倍率
        int d = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].DoubleSpeed;              //战斗双倍速度
        int w = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].TenEven;                  //许愿池十连抽
        int qs = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].SkipTheBattle;           //跳过战斗
        float xy = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].CollegeTime;           //学院时间缩短
        int tl = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].PowreUpperLimit;         //体力上限增加
        int max = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].HeroSpace;              //英雄背包上限
        int min = Singleton<Game>.Instance.StaticData.VipInfo[i].HeroSpace;                //英雄背包上限
        // The bag line shows the increase over the previous entry; for example, i=3 gives
        // VipInfo[4].HeroSpace minus VipInfo[3].HeroSpace.
        int b = max - min;
        int z = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].AddFreeChallengCount;    //寻宝挑战免费次数
        int xb = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].AddChallengBuyCount;    //寻宝挑战购买次数
        int hr = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].mapPeopleLimit;          //人数增加
        
        VIPExpLainTitle.text = "VIP" + i + "特权说明";
        VIPGiftbagTitle.text = "VIP" + i + "特权礼包";

        VIPExpLain.text = "1.资源生产时间减少" + tm+"秒\n";
        VIPExpLain.text += "2.点金次数增加" + n + "次\n";
        VIPExpLain.text += "3.点金倍率增加" + q + "倍\n";
        // Each switch flag equal to 1 reads as on. Any other value reads as off, followed by a
        // fixed red note naming the level that unlocks it.
        if (d == 1){
            open = "开启";
            VIPExpLain.text += "4.双倍战斗速度" + open + "\n";
        }
        else
        {
            open = "关闭";
            VIPExpLain.text += "4.双倍战斗速度" + open;
            VIPExpLain.text += "<color=#FB2929FF> [Vip2开启]</color>\n";
        }
        if (w == 1){
            open = "开启";
            VIPExpLain.text += "5.许愿池十连抽" + open + "\n";
        }
        else
        {
            open = "关闭";
            VIPExpLain.text += "5.许愿池十连抽" + open;
			VIPExpLain.text += "<color=#FB2929FF> [Vip3开启]</color>\n";
        }
        if (qs == 1){
            open = "开启";
            VIPExpLain.text += "6.跳过战斗" + open + "\n";
        }
        else
        {
            open = "关闭";
            VIPExpLain.text += "6.跳过战斗" + open;
			VIPExpLain.text += "<color=#FB2929FF> [Vip4开启]</color>\n";
        }
        // CollegeTime is a fraction printed as a percentage, so 0.8 shows 80%.
        VIPExpLain.text += "7.学院研究时间缩短至" + xy * 100 + "%\n";
        // A zero value gets a red note naming the level where the increase begins; a nonzero value
        // prints plainly.
        if (tl == 0)
        {
            VIPExpLain.text += "8.体力上限增加" + tl;
			VIPExpLain.text += "<color=#FB2929FF> [Vip5开始增加]</color>\n";
        }
        else
        {
            VIPExpLain.text += "8.体力上限增加" + tl + "\n";
        }
        VIPExpLain.text += "9.英雄背包上限增加" + b + "\n";
        if (z == 0)
        {
            VIPExpLain.text += "10.寻宝挑战免费次数增加" + z;
			VIPExpLain.text += "<color=#FB2929FF> [Vip8开始增加]</color>\n";
        }
        else
        {
            VIPExpLain.text += "10.寻宝挑战免费次数增加" + z + "\n";
        }
        VIPExpLain.text += "11.寻宝挑战购买次数增加" + xb + "\n";
        VIPExpLain.text += "12.出阵人数上限" + hr;

        // Destroy is deferred until the end of the frame, so childCount and the child indexes stay
        // stable while this loop clears the previous page's items.
        for (int k = 0; k < ItemParent.transform.childCount; k++)
        {
            Destroy(ItemParent.transform.GetChild(k).gameObject);
        }

        // Gift bag format is entries split by '_', each written as 'type|id|count'. For example,
        // '2|5|100_3|12|1' yields resource 5 ×100 and equipment 12 ×1. A missing field or a
        // non-numeric part throws.
        string giftbags = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].giftBag;
        string[] giftbag = giftbags.Split('_');
        for (int j = 0; j < giftbag.Length; j++)
        {
            string[] arr = giftbag[j].Split('|');
            int t = int.Parse(arr[0]);    //物品类型
            int m = int.Parse(arr[1]);    //物品ID
            int n1 = int.Parse(arr[2]);    //物品数量

            GameObject UiComItem = (GameObject)Instantiate(Resources.Load(PrefabsKey.UIComItem, typeof(GameObject)));
            UIComItemArgs tmp = new UIComItemArgs();
            int resId = m;
            // Type 1 uses hero piece data, type 2 resource data, and type 3 equipment data with
            // colour and star. Other types get no icon or click handler but still get a count and
            // a slot.
            switch (t)
            {
                case 1:
                    tmp.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[m].picture, typeof(Sprite)) as Sprite;
                    int cuid1 = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[m].camp;
                    if (cuid1 > 0)
                    {
                        tmp.camp = cuid1;
                    }
                    // Runtime listeners are cleared before adding, so each item carries only the
                    // handler for its own entry's id and count.
                    UiComItem.GetComponent<Button>().onClick.RemoveAllListeners();
                    UiComItem.GetComponent<Button>().onClick.AddListener(() => { OnClick_HeroDebris(resId, n1); });
                    break;
                case 2:
                    tmp.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[m].picture, typeof(Sprite)) as Sprite;
                    UiComItem.GetComponent<Button>().onClick.RemoveAllListeners();
                    UiComItem.GetComponent<Button>().onClick.AddListener(() => { OnClick_resources(resId, n1); });
                    break;
                case 3:
                    tmp.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[m].picture, typeof(Sprite)) as Sprite;
                    tmp.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[m].color;
                    tmp.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[m].star;
                    UiComItem.GetComponent<Button>().onClick.RemoveAllListeners();
                    UiComItem.GetComponent<Button>().onClick.AddListener(() => { OnClick_items(resId, n1); });
                    break;
            }
            tmp.bnum = Saver.scienceNum(n1);
            UiComItem.GetComponent<UIComItem>().Init(tmp);
            // The item is parented with its world position kept, then its local scale and position
            // are reset so the prefab's transform does not carry over.
            UiComItem.GetComponent<Transform>().SetParent(ItemParent, true);
            UiComItem.transform.localScale = Vector3.one;
            UiComItem.transform.localPosition = Vector3.zero;
        }

        // The claim button opens for any level at or below the stored level. The old listener is
        // removed first, so one click claims only level i.
        if (PlayerPrefs.GetInt("VipLv", 0) >= i)
        {
            Btn.interactable = true;
            TxtBtn.text = "领取";
            Btn.onClick.RemoveAllListeners();
			redImg.gameObject.SetActive (true);
            Btn.onClick.AddListener(() => { GetGiftBag(i); });
        }
        else
        {
            Btn.interactable = false;
            TxtBtn.text = "领取";
			redImg.gameObject.SetActive (false);
        }
       
        // This check runs last, so a claimed bag (flag 3) overrides the open state set above.
        if(PlayerPrefs.GetInt("VipGiftBag" + i, 0) == 3)
        {
            Btn.interactable = false;
			redImg.gameObject.SetActive (false);
            TxtBtn.text = "已领取";
        }
    }

    /// <summary>
    /// Shows resource details in a 590×260 alert dialog with the item's bottom count hidden. The
    /// hero piece and equipment handlers follow the same pattern with their own detail panels and
    /// heights.
    /// </summary>
    public void OnClick_resources(int id, int count)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject UIShowObj = PrefabsKey.Load(PrefabsKey.UICenterRes);
        GameObject UIShow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        UIShowObj.GetComponent<UIResParticulars>().Init(id, count, 1);
        UIShowObj.GetComponent<UIResParticulars>().item.GetComponent<UIComItem>().bottomNum.enabled = false;
        UIShow.GetComponent<UIAlertDialog>().ShowWindow(590, 260, "物品信息", UIShowObj);
        if (!UIShow.activeSelf)
        {
            UIShow.SetActive(true);
        }
        if (!UIShowObj.activeSelf)
        {
            UIShowObj.SetActive(true);
        }
    }

    public void OnClick_HeroDebris(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Wraps id and count in a backpack record because the hero piece panel is initialised from
        // one; its call button is hidden below.
        SQLBackPack_HeroesPiecesArgs tmp = new SQLBackPack_HeroesPiecesArgs();
        tmp.ID = id;
        tmp.num = num;

        GameObject UIShowObj = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        GameObject UIShow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        UIShowObj.GetComponent<UIHeroPieParticulars>().Init(tmp, 0);
        UIShowObj.GetComponent<UIHeroPieParticulars>().CallBtn.gameObject.SetActive(false);
        UIShowObj.GetComponent<UIHeroPieParticulars>().item.GetComponent<UIComItem>().bottomNum.enabled = false;
        UIShow.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", UIShowObj);
        if (!UIShow.activeSelf)
        {
            UIShow.SetActive(true);
        }
        if (!UIShowObj.activeSelf)
        {
            UIShowObj.SetActive(true);
        }
    }

    public void OnClick_items(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject UIShowObj = PrefabsKey.Load(PrefabsKey.UICenterEq);
        GameObject UIShow = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        UIShowObj.GetComponent<UIEqParticulars>().Init(id, 0, 1, 1, num);
        UIShow.GetComponent<UIAlertDialog>().ShowWindow(590, 300, "物品信息", UIShowObj);
        if (!UIShowObj.activeSelf)
        {
            UIShowObj.SetActive(true);
        }
        if (!UIShow.activeSelf)
        {
            UIShow.SetActive(true);
        }
    }

    //领取VIP礼包
    private void GetGiftBag(int i)
    {
        // Parses the same gift string as LoadVIPText and grants each entry. It collects icons and
        // counts for the reward toast.
        Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_getAward);
        List<UIComItemArgs> args = new List<UIComItemArgs>();
        string giftbags = Singleton<Game>.Instance.StaticData.VipInfo[i + 1].giftBag;
        string[] giftbag = giftbags.Split('_');
        for (int j = 0; j < giftbag.Length; j++)
        {
            string[] arr = giftbag[j].Split('|');
            int t = int.Parse(arr[0]);    //物品类型
            int m = int.Parse(arr[1]);    //物品ID
            int n = int.Parse(arr[2]);    //物品数量

            List<int> NumValue = new List<int>();
            UIComItemArgs tmp = new UIComItemArgs();
            switch (t)
            {
                case 1:
                    tmp.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[m].picture, typeof(Sprite)) as Sprite;
                    // Reads the current piece count for ID m and writes back that count plus n.
                    // NumValue[0] requires the query to return at least one row, otherwise
                    // indexing throws.
                    foreach (int item in Singleton<Game>.Instance.Create.query2("HeroesPieces", new string[] { "num" }, new string[] { "ID" }, new string[] { "=" }, new string[] { string.Empty + m }))
                    {
                        NumValue.Add(item);
                    }
                    Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { string.Empty + (NumValue[0] + n) }, "ID", "=", string.Empty + m);
                    NumValue.Clear();
                    break;
                case 2:
                    tmp.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[m].picture, typeof(Sprite)) as Sprite;
                    // Resources go through the E_ReduceResource event with the count negated,
                    // keyed by the resource's englishName.
                    ReduceResourceArgs resChange = new ReduceResourceArgs() { id = -1, eventName = string.Empty };
                    resChange.resNum = new Dictionary<string, int>();
                    resChange.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[m].englishName, -n);
                    MVC.SendEvent("E_ReduceResource", resChange);
                    break;
                case 3:
                    tmp.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[m].picture, typeof(Sprite)) as Sprite;
                    tmp.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[m].color;
                    tmp.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[m].star;
                    // The equipment row is looked up by m in SQLequipment and updated by that
                    // row's ID, with its num plus n.
                    int ids = Singleton<Game>.Instance.Create.SQLequipment[m].ID;
                    Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { string.Empty + (Singleton<Game>.Instance.Create.SQLequipment[m].num + n) }, "ID", "=", string.Empty + ids);
                    break;
            }
            tmp.btnNum = n.ToString();
            args.Add(tmp);
        }
        // Marks level i as claimed; both LoadVIPText and Start compare against this value 3.
        PlayerPrefs.SetInt("VipGiftBag" + i, 3); 
        ToastArgs toastArgs = new ToastArgs() { text = "领取成功，获得物品!", args = args };
        // Shows the toast with the collected items, then clears the red dot and the VIP red tip
        // and disables the button.
        MVC.SendEvent("EB_NEWTips", toastArgs);
        redImg.gameObject.SetActive (false);
        MVC.SendEvent("E_RedTips", "VIP");
        TxtBtn.text = "已领取";
        Btn.interactable = false;

    }
}
