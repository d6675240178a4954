/*
 * Builds one activity reward row. Init turns up to four three-number rewards (type, id, count)
 * into item icons and records them in three parallel lists. It then sets the claim button from the
 * row's stored state and the isFirstTopUp flag. Tapping an icon opens a detail dialog. The button
 * either opens the shop or, through OnclickGet, marks the row claimed in the database and grants
 * each recorded reward with OnClickGet. The shared ID, TYPE and NUM lists must keep the same
 * length and order, because OnClickGet walks them by index and shows its toast once its box list
 * reaches ID.Count.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIActiviBagItem : MonoBehaviour {

    public Transform TabViewPoint_Up;
    public Transform TabViewPoint_Down;

    public Button Btn;
    public Text BtnTxt;
    public Image redImg;

      /// <summary>
      /// Parallel lists filled by Init and read by OnclickGet; entry i of each describes one
      /// reward. They are only appended to, so a second Init on the same component records the
      /// rewards again.
      /// </summary>
      List<int> ID = new List<int> ();
      List<int> TYPE = new List<int> ();
      List<int> NUM = new List<int> ();

    public void Init(GeneralActivitiesInfo General) {

        // The first three rewards are always displayed, so reward_1 to reward_3 each need at least
        // three elements; reward_4 is optional and used only when it has them.
        Type(General.reward_1[0], General.reward_1[1], General.reward_1[2]);
        Type(General.reward_2[0], General.reward_2[1], General.reward_2[2]);
        Type(General.reward_3[0], General.reward_3[1], General.reward_3[2]);

        if (General.reward_4.Length > 2) {
            Type(General.reward_4[0], General.reward_4[1], General.reward_4[2]);
            // The grant lists are filled in the order reward_4, reward_3, reward_2, reward_1, so
            // claiming processes rewards in that reverse order, while the icons were created in
            // forward order.
            TYPE.Add(General.reward_4[0]);
ID.Add(General.reward_4[1]);
NUM.Add(General.reward_4[2]);
        }

        if (General.reward_3.Length > 2) {
            NUM.Add(General.reward_3[2]);
            ID.Add(General.reward_3[1]);
            TYPE.Add(General.reward_3[0]);
        }
        if (General.reward_2.Length > 2) {
            NUM.Add(General.reward_2[2]);
            ID.Add(General.reward_2[1]);
            TYPE.Add(General.reward_2[0]);
        }
        if (General.reward_1.Length > 2) {
            NUM.Add(General.reward_1[2]);
            ID.Add(General.reward_1[1]);
            TYPE.Add(General.reward_1[0]);
        }

        // OnClick sets the button first, and the checks below apply the same states again when the
        // flag is exactly 0 or 1. Example: state 0 with flag 1 gets the claim text, red dot and
        // OnclickGet listener; state 1 with flag 1 gets a disabled button.
        OnClick(General);

        if (Singleton<Game>.Instance.Create.SQLAtivittyState[General.id].state == 0
            && Singleton<Game>.Instance.Create.SQLActivity[1].isFirstTopUp == 1
            ) {
   
            redImg.gameObject.SetActive(true);
            BtnTxt.text = "领取";

            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(()=> {
                OnclickGet(General);
            });
        }

        // State 0 with flag 0 sets the button text and the shop listener but leaves the red dot as
        // it was.
        if (Singleton<Game>.Instance.Create.SQLAtivittyState[General.id].state == 0
            && Singleton<Game>.Instance.Create.SQLActivity[1].isFirstTopUp == 0
            ) {
            BtnTxt.text = "充值";

            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() => {
                GoToShop();
            });
        }

        if (Singleton<Game>.Instance.Create.SQLAtivittyState[General.id].state == 1
            && Singleton<Game>.Instance.Create.SQLActivity[1].isFirstTopUp == 1
            ) {
            redImg.gameObject.SetActive(false);
            BtnTxt.text = "已领取";
            Btn.interactable = false;
        }
    }



    /// <summary>
    /// Routes a reward to its icon builder: 1 resources, 2 equipment, 3 and 5 hero pieces. Type 4
    /// and unknown types create no icon, but Init still records them for granting.
    /// </summary>
    public void Type(int type,int id,int count) {

        switch (type) {
            case 1://资源
                InitRes(id,count);
                break;
            case 2://装备
                InitEq(id,count);
                break;
            case 3://英雄碎片
                InitHeoPice(id,count);
                break;
            case 4://VIP经验
                break;
            case 5://通用英雄碎片
                InitHeoPice(id,count);
                break;
        }
    }

    public void InitRes(int id, int count) {
        // Scans every resource entry instead of indexing by id, so each entry whose id equals the
        // argument creates an icon, and no match creates nothing.
        foreach (int ss in Singleton<Game>.Instance.StaticData.ResourcesInfo.Keys) {
            ResourcesInfo rs = Singleton<Game>.Instance.StaticData.ResourcesInfo[ss];
            if (id == rs.id) {
                UIComItemArgs item = new UIComItemArgs();
                item.icon = Resources.Load("Atlas/" + rs.picture, typeof(Sprite)) as Sprite;
                // The color is stored as text: null or empty keeps the default color, and a
                // non-numeric value makes int.Parse throw.
                if (rs.color != null && !rs.color.Equals(string.Empty))
                {
                    item.color = int.Parse(rs.color);
                }
                item.btnNum = Saver.scienceNum(count);
                GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
                obj.transform.SetParent(TabViewPoint_Down);
                obj.transform.localPosition = Vector3.one;
                obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                obj.GetComponent<UIComItem>().Init(item);
                // The lambda captures this reward's id and count, so each icon opens its own
                // detail dialog.
                obj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItemRes(id, count);
                });
                if (!obj.activeSelf)
                {
                    obj.SetActive(true);
                }
            }
        }
    }

    public void InitEq(int id, int count) {

        foreach (int ss in Singleton<Game>.Instance.StaticData.EquipmentInfo.Keys) {
            EquipmentInfo eq = Singleton<Game>.Instance.StaticData.EquipmentInfo[ss];
            if (id == eq.id) {

                UIComItemArgs item = new UIComItemArgs();
                item.icon = Resources.Load("Atlas/" + eq.picture, typeof(Sprite)) as Sprite;
                item.btnNum = Saver.scienceNum(count); ;
                item.star = eq.star;
                item.color = eq.color;
                
                GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
                obj.transform.SetParent(TabViewPoint_Down);
                obj.transform.localPosition = Vector3.one;
                obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                obj.GetComponent<UIComItem>().Init(item);
                obj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItemEq(id, count);
                });
                if (!obj.activeSelf)
                {
                    obj.SetActive(true);
                }
            }
        }
    }

    public void InitHeoPice(int id, int count) {

        foreach (int ss in Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Keys) {
            HeroesPiecesInfo h = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[ss];
            if (id == h.id) {

                UIComItemArgs item = new UIComItemArgs();
                item.icon = Resources.Load("Atals_new/" + h.picture, typeof(Sprite)) as Sprite;
                item.btnNum = Saver.scienceNum(count); ;
                item.camp = h.camp;
                item.star = h.star;

                GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
                // Hero-piece icons go under TabViewPoint_Up, while resource and equipment icons go
                // under TabViewPoint_Down.
                obj.transform.SetParent(TabViewPoint_Up);
                obj.transform.localPosition = Vector3.one;
                obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                obj.GetComponent<UIComItem>().Init(item);
                obj.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItemHeroPie(id, count);
                });
                if (!obj.activeSelf)
                {
                    obj.SetActive(true);
                }
            }
        }

        // Ids above the hero-piece table's entry count are treated as specific heroes. Example:
        // with 20 entries, id 21 builds an icon through InitSureHeroPice.
        if (id > Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Count) {
            InitSureHeroPice(id,count);
        }
    }


    /// <summary>
    /// Builds the icon straight from the hero description without a table scan, so each call
    /// creates exactly one icon.
    /// </summary>
    public void InitSureHeroPice(int id, int count) {
        AboutHeroArgs HeroData = DataTools.GetAboutHeroDes(id);
        UIComItemArgs item = new UIComItemArgs();
        item.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + HeroData.imagePic, typeof(Sprite)) as Sprite;
        item.btnNum = Saver.scienceNum(count);
        item.star = HeroData.m_star;
        item.camp = HeroData.m_camp;
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
        obj.transform.SetParent(TabViewPoint_Up);
        obj.transform.localPosition = Vector3.one;
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        obj.GetComponent<UIComItem>().Init(item);
        obj.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickItemHeroPie(id, count);
        });
        if (!obj.activeSelf)
            obj.SetActive(true);
    }

    public void OnClickItemRes(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject parent = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject child = PrefabsKey.Load(PrefabsKey.UICenterRes);
        // The only difference from OnClickItemEq is this third argument, 0 here and -1 there.
        child.GetComponent<UIResParticulars>().Init(id,num, 0);
        parent.GetComponent<UIAlertDialog>().ShowWindow(590f, 250f, "物品信息", child, 0);
        if (!parent.activeSelf)
        {
            parent.SetActive(true);
        }
        if (!child.activeSelf)
        {
            child.SetActive(true);
        }

    }

    public void OnClickItemEq(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject parent = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject child = PrefabsKey.Load(PrefabsKey.UICenterRes);
        child.GetComponent<UIResParticulars>().Init(id, num, -1);
        parent.GetComponent<UIAlertDialog>().ShowWindow(590f, 250f, "物品信息", child, 0);
        if (!parent.activeSelf)
        {
            parent.SetActive(true);
        }
        if (!child.activeSelf)
        {
            child.SetActive(true);
        }

    }

    public void OnClickItemHeroPie(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);

        // The detail dialog gets an args object built from the reward id and count rather than a
        // backpack row, and uses a taller 350-unit window.
        SQLBackPack_HeroesPiecesArgs res = new SQLBackPack_HeroesPiecesArgs();
        res.ID = id;
        res.num = num;
        GameObject parent = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject child = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        child.GetComponent<UIHeroPieParticulars>().OnLineInit(res, num);
        parent.GetComponent<UIAlertDialog>().ShowWindow(590f, 350f, "物品信息", child, 0);

        if (!child.activeSelf)
        {
            child.SetActive(true);
        }
        if (!parent.activeSelf)
        {
            parent.SetActive(true);
        }



    }

    public void OnClick(GeneralActivitiesInfo General) {
        // Any flag of 1 or more counts here, while Init's later checks compare to exactly 0 or 1.
        // Claimed rows (state 1) get a disabled button with no red dot; others get the claim
        // handler.
        if (Singleton<Game>.Instance.Create.SQLActivity[1].isFirstTopUp >= 1) {
            if (Singleton<Game>.Instance.Create.SQLAtivittyState[General.id].state == 1)
            {
                BtnTxt.text = "已领取";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            else {
                BtnTxt.text = "领取";
                redImg.gameObject.SetActive(true);
                Btn.onClick.RemoveAllListeners();
                Btn.onClick.AddListener(()=> {
                    OnclickGet(General);
                });
            }
        }
        else {

            // Without a top-up, the button opens the shop; its text is left for Init's later check
            // to set.
            Btn.onClick.RemoveAllListeners();
            Btn.onClick.AddListener(() => {
                GoToShop();
            });

        }
    }

    public void GoToShop() {
         GameObject OBJ = PrefabsKey.Load(PrefabsKey.UIShop);
        OBJ.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
        OBJ.GetComponent<UIShop>().FristBag = true;
        OBJ.transform.localScale = Vector2.one;
        OBJ.transform.localPosition = Vector3.zero;
        // Util.Adapt gives an inset applied on both sides, so the shop stretches across its parent
        // minus indentX at the left and right.
        int indentX = Util.Adapt();
        OBJ.GetComponent<RectTransform>().offsetMax = new Vector2(-indentX, 0);
        OBJ.GetComponent<RectTransform>().offsetMin = new Vector2(indentX, 0);
        if (!OBJ.activeSelf)
            OBJ.SetActive(true);
    }

    public void OnclickGet(GeneralActivitiesInfo General) {
        SQLAtivittyState res = Singleton<Game>.Instance.Create.SQLAtivittyState[General.id];
        // The row is written as claimed before any reward is granted, and the button is disabled
        // right after.
        Singleton<Game>.Instance.Create.ModifySQL("AtivittyState", new string[] {
             "state" }, new string[] { "1" }, "ID", "=", "" + General.id);

        BtnTxt.text = "已领取";
        Btn.interactable = false;
        redImg.gameObject.SetActive(false);

        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);

        List<UIComItemArgs> boxList = new List<UIComItemArgs>();
        // Rewards are granted in list order, and boxList collects their icons so the last
        // OnClickGet call can show them together.
        for (int i = 0; i < ID.Count; i++)
        {
            OnClickGet(ID[i], TYPE[i], NUM[i], boxList);
        }
        MVC.SendEvent("E_UpdateActivityFirst", null);
    }

    public void OnClickGet(int resId, int type, int resNum, List<UIComItemArgs> boxList)
    {
        // The award sound plays once per reward, so a four-reward claim plays it four times.
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_getAward");
        UIComItemArgs item = new UIComItemArgs();
        switch (type)
        {
            //英雄碎片
            case 3:
                item.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                item.btnNum = resNum.ToString();
                item.star = DataTools.GetAboutHeroDes(resId).m_star;
                // The cached list is read at resId - 1 while the update matches ID = resId, so
                // position k holds the row with ID k + 1. Example: resId 4 reads entry 3 and
                // writes its num plus resNum into row ID 4.
                Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" },
                    new string[] { "" + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[resId - 1].num + resNum) }, "ID", "=", "" + resId);
                break;
            case 5:
                // Type 5 uses the general hero-piece table in the same way, with the static table
                // indexed by resId directly.
                item.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[resId].picture, typeof(Sprite)) as Sprite;
                item.btnNum = resNum.ToString();
                Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" },
                    new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[resId - 1].num + resNum) }, "ID", "=", "" + resId);
                break;
            //装备
            case 2:
                item.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                item.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].color;
                item.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].star;
                item.btnNum = resNum.ToString();
                // For equipment, the cached list is indexed by resId itself, and the update
                // targets that entry's own ID.
                var eq = Singleton<Game>.Instance.Create.SQLequipment[resId].ID;
                Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "Num" },
                    new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[resId].num + resNum) }, "ID", "=", "" + eq);
                break;
            //资源
            case 1:
                item.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                item.btnNum = Saver.scienceNum(resNum);
                // The grant goes through the reduce-resource event with a negated amount. Example:
                // 500 of a resource is sent as -500 under its englishName key.
                ReduceResourceArgs args1 = new ReduceResourceArgs () { id = -1, eventName = string.Empty };
               args1.resNum = new Dictionary<string, int>();
                args1.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].englishName, -resNum);
                MVC.SendEvent("E_ReduceResource", args1);
                break;
          

            case 4:
                item.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                item.btnNum = Saver.scienceNum(resNum);
                Util.AddVipExp(resNum);
                break;
        }


        // Unknown types still add an icon-less item, which keeps boxList in step with ID.Count.
        boxList.Add(item);

        // The toast fires once, when the last reward is added; this relies on boxList starting
        // empty and on ID holding exactly the rewards being granted.
        if (boxList.Count == ID.Count) {
            ToastArgs args = new ToastArgs();
            args.text = "领取成功";
            args.args = boxList;
            MVC.SendEvent("EB_NEWTips", args);
        }



    }
}
