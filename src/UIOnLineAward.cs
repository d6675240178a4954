/*
 * Shows the next online reward, counts down until it may be claimed, and grants it. Progress lives
 * in PlayerPrefs under GetOR_Num, the number of rewards already claimed. OnlineRewardInfo is read
 * at GetOR_Num + 1 before a claim, so its keys start at 1. Each reward's resType lists items as
 * type|id|num joined by '_', where type 1 is specific-hero fragments, 2 generic fragments, 3
 * equipment and 4 resources. Start builds the item icons once, FixedUpdate drives the timer and
 * button, and OnClickOnLineAward stores the grant, restarts the timer and closes through the Close
 * delegate.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class UIOnLineAward : MonoBehaviour {

    public Button Btn;
    public Text BtnTxt;
    public Text DownTime;

    public Transform tabViewPoint;
    public Delegate.FuncClose Close;
    /// <summary>
    /// Cached copy of the GetOR_Num preference. FixedUpdate uses it to pick the next reward's time,
    /// and a claim refreshes it.
    /// </summary>
    private int GetOR_Num;

	void Start () {
        LoadOnLineAwardPage();
        GetOR_Num = PlayerPrefs.GetInt("GetOR_Num", 0);
        if (GetOR_Num >= 8)
        {
        }
    }

    public void FixedUpdate()
    {
        // After 8 claims the timer stops updating, leaving the last text and button state on
        // screen.
        if (PlayerPrefs.GetInt("GetOR_Num", 0) >= 8)
        {
            return;
        }
        // Passes the entry's time divided by 60. strs[0] is parsed as a number where 0 means the
        // wait is over, and strs[1] is shown as the remaining time.
        string[] strs = Saver.GetTimeFormatAndComplete("E_OnlineReward", (Game.Instance.StaticData.OnlineRewardInfo[GetOR_Num + 1].time) / 60);
      
        if (int.Parse(strs[0]) == 0)
        {
            DownTime.text = "00:00:00";
            BtnTxt.text = "领取";
            Btn.GetComponent<Button>().interactable = true;
        }
        else
        {
            BtnTxt.text = "领取";
            Btn.GetComponent<Button>().interactable = false;
            DownTime.text = strs[1];
        }
    }


    private void LoadOnLineAwardPage()
    {
        int GetOR_Num = PlayerPrefs.GetInt("GetOR_Num", 0);
        string resArr = Game.Instance.StaticData.OnlineRewardInfo[GetOR_Num + 1].resType;
        // Example: "4|2|500_3|7|1" gives two items, 500 of resource 2 and 1 of equipment 7.
        string[] str = resArr.Split('_');
        for (int i = 0; i < str.Length; i++)
        {
            string[] strs = str[i].Split('|');
            int resType = int.Parse(strs[0]);
            int resId = int.Parse(strs[1]);
            int resNum = int.Parse(strs[2]);

            GameObject go = PrefabsKey.Load(PrefabsKey.UIComItem);
            UIComItemArgs args = new UIComItemArgs();

            switch (resType)
            {
                case 1:
                    args.icon= Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite; ;
                    args.star = DataTools.GetAboutHeroDes(resId).m_star;
                    args.camp = DataTools.GetAboutHeroDes(resId).m_camp;
                    // resId and resNum are declared inside the loop, so each listener keeps its
                    // own item's values.
                    go.GetComponent<Button>().onClick.AddListener(()=>{OnClickItemHeroPie(resId, resNum);});
                    break;
                case 2:
                    args.icon = Resources.Load("Atals_new/"+Game.Instance.StaticData.HeroesPiecesInfo[resId].picture, typeof(Sprite)) as Sprite;
                    go.GetComponent<Button>().onClick.AddListener(()=>{OnClickItemHeroPie(resId, resNum);});
                    break;
                case 3:
                    args.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite; ;
                    args.star = Game.Instance.StaticData.EquipmentInfo[resId].star;
                    args.color= Game.Instance.StaticData.EquipmentInfo[resId].color;
                    // AddOnClick maps 2 to the equipment panel and 1 to the resource panel.
                    go.GetComponent<Button>().onClick.AddListener(() => {AddOnClick(2, resId, resNum);});
                    break;
                case 4:
                   args.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite; ;
                   go.GetComponent<Button>().onClick.AddListener(() => {AddOnClick(1, resId, resNum);});
                    break;
            }
            // The count label uses Saver.scienceNum for every type here, while the claim uses it
            // only for resources.
            args.btnNum = Saver.scienceNum(resNum);
            go.GetComponent<UIComItem>().Init(args);
            go.transform.SetParent(tabViewPoint);
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            if (!go.activeSelf)
                go.SetActive(true);
        }
    }
    public void OnClickOnLineAward()
    {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        // The counter is raised first, so OnlineRewardInfo[GetOR_Num] below is the same entry that
        // was displayed as GetOR_Num + 1.
        PlayerPrefs.SetInt("GetOR_Num", PlayerPrefs.GetInt("GetOR_Num", 0) + 1);
        // Restarts the countdown that FixedUpdate reads for the next reward.
        Saver.SetTimerStamp("E_OnlineReward");
        GetOR_Num = PlayerPrefs.GetInt("GetOR_Num", 0);
        string resArr = Game.Instance.StaticData.OnlineRewardInfo[GetOR_Num].resType;
        string[] str = resArr.Split('_');
        System.Collections.Generic.List<UIComItemArgs> args = new System.Collections.Generic.List<UIComItemArgs>();
        for (int i = 0; i < str.Length; i++)
        {
            string[] strs = str[i].Split('|');
            int type = int.Parse(strs[0]);
            int id = int.Parse(strs[1]);
            int num = int.Parse(strs[2]);
            UIComItemArgs temp = new UIComItemArgs();

            switch (type)
            {
                case 1:
                    temp.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(id).imagePic, typeof(Sprite)) as Sprite; ;
                    temp.star = DataTools.GetAboutHeroDes(id).m_star;
                    temp.btnNum = num + "";
                    // Fragment counts are read at id - 1 in the cached list and written to the row
                    // whose ID is id.
                    Game.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { "" + (Game.Instance.Create.SQLSureHeroesPieces[id - 1].num + num) }, "ID", "=", "" + id);
                    break;
                case 2:
                    temp.icon = Resources.Load("Atals_new/" + Game.Instance.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;
                    temp.btnNum = num + "";
                    Game.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { "" + (Game.Instance.Create.SQLHeroesPieces[id - 1].num + num) }, "ID", "=", "" + id);
                    break;
                case 3:
                    temp.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.EquipmentInfo[id].picture, typeof(Sprite)) as Sprite;
                    temp.color = Game.Instance.StaticData.EquipmentInfo[id].color;
                    temp.star = Game.Instance.StaticData.EquipmentInfo[id].star;
                    temp.btnNum = num + "";
                    // Equipment is looked up by id in SQLequipment and written to that record's
                    // own ID.
                    int a = Game.Instance.Create.SQLequipment[id].ID;
                    Game.Instance.Create.ModifySQL("equipment", new string[] { "Num" }, new string[] { "" + (Game.Instance.Create.SQLequipment[id].num + num) }, "ID", "=", "" + a);
                    break;
                case 4:
                    temp.icon = Resources.Load("Atlas/" + Game.Instance.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
                    temp.btnNum = Saver.scienceNum(num);
                    ReduceResourceArgs r = new ReduceResourceArgs();
                    r.id = -1;
                    r.eventName = "";
                    r.resNum = new System.Collections.Generic.Dictionary<string, int>();
                    // Resources are added by sending E_ReduceResource with the amount negated,
                    // keyed by the resource's englishName.
                    r.resNum.Add(Game.Instance.StaticData.ResourcesInfo[id].englishName, -num);
                    MVC.SendEvent("E_ReduceResource", r);
                    break;
            }
            args.Add(temp);
        }
        ToastArgs Eargs = new ToastArgs();
        Eargs.text = "获得物品！";
        Eargs.args = args;
        MVC.SendEvent("EB_NEWTips", Eargs);
        // Once every table entry has been claimed, E_CloseOnline is sent.
        if (GetOR_Num >= Game.Instance.StaticData.OnlineRewardInfo.Count)
        {
            MVC.SendEvent("E_CloseOnline", null);
        }
        Close();
        Debug.Log("在线奖励：：："+PlayerPrefs.GetInt("GetOR_Num", 0));
    }


    public void OnClickItemHeroPie(int id, int num)
    {
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SQLBackPack_HeroesPiecesArgs args=new SQLBackPack_HeroesPiecesArgs();
        args.ID = id;
        args.num = num;
        GameObject window = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject ui = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        // OnLineInit takes the reward amount both in args and as num, and uses num for its label.
        ui.GetComponent<UIHeroPieParticulars>().OnLineInit(args, num);
        window.GetComponent<UIAlertDialog>().ShowWindow(590f, 350f, "物品信息", ui, 0);
        if (!window.activeSelf)
            window.SetActive(true);
        if (!ui.activeSelf)
            ui.SetActive(true);
    }

    public void AddOnClick(int type, int id, int num)
    {
		Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        switch (type)
        {
            case 1:
                OnClickItemRes(id, num);
                break;
            case 2:
                OnClickItemEq(id, num);
                break;
        }

    }


    public void OnClickItemRes(int id, int num)
    {
        GameObject window = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject ui = PrefabsKey.Load(PrefabsKey.UICenterRes);
        // The third argument, 0 here and -1 in OnClickItemEq, is the only difference between the
        // two item panels.
        ui.GetComponent<UIResParticulars>().Init(id, num, 0);
        window.GetComponent<UIAlertDialog>().ShowWindow(590f, 250f, "物品信息", ui, 0);
        if (!window.activeSelf)
            window.SetActive(true);
        if (!ui.activeSelf)
            ui.SetActive(true);

    }
    public void OnClickItemEq(int id, int num)
    {
        GameObject window = PrefabsKey.Load(PrefabsKey.UIAlertDialog);

        GameObject ui = PrefabsKey.Load(PrefabsKey.UICenterRes);
        ui.GetComponent<UIResParticulars>().Init(id, num, -1);
        window.GetComponent<UIAlertDialog>().ShowWindow(590f, 250f, "物品信息", ui, 0);
        if (!window.activeSelf)
            window.SetActive(true);
        if (!ui.activeSelf)
            ui.SetActive(true);

    }
    IEnumerator Upd()
    {
        while (true)
        {
            if (GetOR_Num >=Game.Instance.StaticData.OnlineRewardInfo.Count)
            {
            }
            yield return new WaitForSeconds(1);
        }
    }
}
