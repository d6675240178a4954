/*
 * Drives the castle screen. It reads the office level and experience from PlayerPrefs, shows them
 * in the texts and the slider, and builds one item for each building type unlocked at that level.
 * The items are sorted and placed under GroupItem. An upgrade goes from EB_BuildUpgrade to
 * BuildUpgrade, which opens UIOfficeUpdAlert with UpgradeOk as its callback. UpgradeOk checks the
 * unlock level and the resources, deducts the cost, raises BuildLV<type> and adds experience.
 * UpdateOffice then may raise the office level and reloads the screen after half a second.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;


public class UIOffice : View {
    public GameObject GroupItem; 
    /// <summary>
    /// Keyed by building type, not by OfficeInfo1 row. Add throws if two unlocked rows share a
    /// type. After Building_sorting, the order of its entries sets the order in which items are
    /// parented.
    /// </summary>
    private Dictionary<int, GameObject> buildMap = new Dictionary<int, GameObject>();
    public Text OfficeLvTXT;
    public Text ExpTXT;
    public Slider Slider;
    /// <summary>
    /// Set by UpgradeOk when a building goes from level 0 and reset by Show. When it is set,
    /// closing sends EB_OfficeUpgrade.
    /// </summary>
    bool isNewBuild;

    void Start() {
        MVC.SendEvent("EB_ResAndMoneyUpd", null);
    }

    void Awake() {
        MVC.RegisterView(this);
    }

    public override string Name {
        get { return "V_UIOffice"; }
    }

    public void OnClickBuild_Up(int type) {
        SendEvent("EB_BuildUpgrade", type);
    }


    ///
    /// <summary>
    /// 开始加载
    /// </summary>
    /// 
    private void UpLoading()
    {
        int officeLv = PlayerPrefs.GetInt("OfficeLv", 1);
        // The bar's maximum is the experience needed to leave the current level. ExpTXT reads
        // "exp/max", for example "30/100".
        Slider.maxValue = Game.Instance.StaticData.OfficeInfo[officeLv].exp_OfficeUp;
        OfficeLvTXT.text = PlayerPrefs.GetInt("OfficeLv", 1).ToString();
        ExpTXT.text = PlayerPrefs.GetInt("OfficeExp", 0).ToString() + "/" + Slider.maxValue;
        Slider.value = PlayerPrefs.GetInt("OfficeExp", 0);
        Loom.QueueOnMainThread(() =>
        {
            buildMap.Clear();
            ClearBuild();
            // Visits OfficeInfo1 keys 1 through Count inclusive and skips index 0, so the rows are
            // expected to be numbered from 1.
            for (int i = Game.Instance.StaticData.OfficeInfo1.Count, index = 0; index <= i; index++)
            {
                if (index == 0)
                {
                    continue;
                }
                OfficeInfo1 OfficeInfo1 = Game.Instance.StaticData.OfficeInfo1[index];
                // A row gets an item only once the office level reaches its unlock value.
                if (officeLv >= OfficeInfo1.unlock)
                {
                    CreateBuild(index);
                    int lv = PlayerPrefs.GetInt("BuildLV" + index.ToString(), 0);
                    int unlock = Game.Instance.StaticData.BuildingInfo1[index + "_" + lv].unlock;
                }
            };
            // Sorting before parenting makes the sibling order follow the sorted order.
            Building_sorting();
            foreach (int key in buildMap.Keys)
            {
                // SetParent with true keeps the world position, so the scale is reset to one
                // afterwards.
                buildMap[key].transform.SetParent(GroupItem.transform, true);
                buildMap[key].transform.localScale = Vector3.one;
            }
        });
    }


    //清除建筑
    private void ClearBuild() {
        // This loop ends only if each DelGameObject call removes the child from GroupItem.
        while (GroupItem.transform.childCount > 0) {
            Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIBuildingItem, GroupItem.transform.GetChild(0).gameObject);
        }
    }

    private void CreateBuild(int i) {
        // maxlv and the saved level come from the row's type, not from i. A type with maxlv 1 is
        // skipped once it is built at level 1 or higher, so one-time buildings disappear after
        // they are built.
        int buildType = Game.Instance.StaticData.OfficeInfo1[i].type;
        int maxlv = Game.Instance.StaticData.OfficeInfo1[buildType].maxlv;
        int lv = PlayerPrefs.GetInt("BuildLV" + buildType.ToString(), 0);
        if (lv >= maxlv && maxlv == 1) {
            return;
        }

        GameObject obj = PrefabsKey.Load(PrefabsKey.UIBuildingItem);
        obj.transform.localScale = Vector3.one;
        obj.GetComponent<BuildTtem>().Init(i);

        buildMap.Add(buildType, obj);
        if (!obj.activeSelf) {
            obj.SetActive(true);
        }
    }

    /// <summary>
    /// 判断是否可以升级
    /// </summary>
    bool CanUpgrade(int buildType) {
        // The cost of the next level sits under "type_lv" in BuildingInfo1, for example "8_2" for
        // type 8 at level 2. All three resources must be covered.
        int lv = PlayerPrefs.GetInt("BuildLV" + Game.Instance.StaticData.OfficeInfo1[buildType].type.ToString(), 0);
        int food = Game.Instance.StaticData.BuildingInfo1[buildType + "_" + lv].food;
        int iron = Game.Instance.StaticData.BuildingInfo1[buildType + "_" + lv].iron;
        int gold = Game.Instance.StaticData.BuildingInfo1[buildType + "_" + lv].golds;
        if (ResourcesGold(gold) && ResourcesIron(iron) && ResourcesFood(food)) {
            return true;
        }
        return false;
    }

    bool ResourcesGold(int gold) {
        // The comparison is >=, so holding exactly the cost is enough.
        if (Saver.GetRes("S_Coins") >= gold) {
            return true;
        }
        return false;
    }

    bool ResourcesIron(int iron) {
        if (Saver.GetRes("S_Iron") >= iron) {
            return true;
        }
        return false;
    }

    bool ResourcesFood(int food) {
        if (Saver.GetRes("S_Food") >= food) {
            return true;
        }
        return false;
    }


    #region 状态更新
    public void UpdateOffice() {
        int maxLvl = Game.Instance.StaticData.OfficeInfo.Count;    //大本营的最高等级 
        int officeLv = PlayerPrefs.GetInt("OfficeLv", 1);           //大本营的当前等级
        int officeExp = PlayerPrefs.GetInt("OfficeExp", 0);         //大本营的升级经验值
        int levelUpNeedExp = Game.Instance.StaticData.OfficeInfo[officeLv].exp_OfficeUp;     //升级需要的经验值 
        // Raises the level by at most one per call and carries the rest. For example, level 3
        // needing 100 with 250 exp becomes level 4 with 150. At the top level, exp is set to the
        // previous level's requirement.
        if (officeLv < maxLvl && officeExp >= levelUpNeedExp) {
            PlayerPrefs.SetInt("OfficeLv", officeLv + 1); //大本营等级加一
            PlayerPrefs.SetInt("OfficeExp", officeExp - levelUpNeedExp);    //当前等级增加的经验
            Game.Instance.lorrofenUtil.PlayerLevel(officeLv + 1);
        } else if (officeLv == maxLvl) {
            levelUpNeedExp = Game.Instance.StaticData.OfficeInfo[officeLv - 1].exp_OfficeUp;
            PlayerPrefs.SetInt("OfficeExp", levelUpNeedExp);
        }
        Loom.RunAsync(() =>
        {
            // The achievement row with ID 1 gets officeLv, which is the level read before this
            // call's increment.
            Game.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { officeLv.ToString() }, "ID", "=", string.Empty + 1);
        });
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuideClose",null);
        }
        MVC.SendEvent("EB_SchoolUpdLeaderRed", null);
        // Reloads half a second later, and only then advances the guide.
        Loom.QueueOnMainThread(() =>
        {
            UpLoading();
            if (PlayerPrefs.GetString("BeginnerGuide") == "true")
            {
                MVC.SendEvent("E_NextGuide", null);
            }
        }, 0.5f);
        
    }

 


    #endregion

    public void UpgradeOk(int type) {

        //获取当前建筑最大等级
        int maxlv = Game.Instance.StaticData.OfficeInfo1[type].maxlv;
        // Here the saved level is read from BuildLV plus the type argument itself.
        int lv = PlayerPrefs.GetInt("BuildLV" + type.ToString(), 0);
        int exp = PlayerPrefs.GetInt("OfficeExp", 0);    //每次建筑的升级都会增加大本营的经验

        //大本营只要有提升的建筑都会增加经验
        int bexp = Game.Instance.StaticData.BuildingInfo1[type + "_" + lv].exp;

        int unlock = Game.Instance.StaticData.BuildingInfo1[type + "_" + lv].unlock;
        // The office level is checked before the resources, so a locked building shows a toast and
        // nothing is deducted.
        if (unlock > PlayerPrefs.GetInt("OfficeLv", 1)) {
            ToastArgs args = new ToastArgs { text = "城堡等级不足，请先提升城堡等级!" };
            MVC.SendEvent("EB_NEWTips", args);
            return;
        }

        if (CanUpgrade(type)) {

            int food = Game.Instance.StaticData.BuildingInfo1[type + "_" + lv].food;
            int iron = Game.Instance.StaticData.BuildingInfo1[type + "_" + lv].iron;
            int gold = Game.Instance.StaticData.BuildingInfo1[type + "_" + lv].golds;
            // At maxlv nothing is deducted and no message is shown.
            if (lv < maxlv) {
                Game.Instance.Sound.PlayEffect("building_upgrade");
                Saver.DeductRes("S_Coins", gold);
                Saver.DeductRes("S_Iron", iron);
                Saver.DeductRes("S_Food", food);
                PlayerPrefs.SetInt("BuildLV" + type.ToString(), PlayerPrefs.GetInt("BuildLV" + type.ToString(), 0) + 1);
                PlayerPrefs.SetInt("OfficeExp", PlayerPrefs.GetInt("OfficeExp", 0) + bexp);

                // Only these five types send EB_Territory_Unlocked, with the pref key name as the
                // data.
                if (type == 2 || type == 13 || type == 11 || type == 12 || type == 15) {
                    SendEvent("EB_Territory_Unlocked", "BuildLV" + type.ToString());
                }

                #region 新建建筑赠送等级
                // Only the first build, from level 0, sets the per-building flags. Type 8 also
                // adds 3 to the num of equipment [1] and adds 2000 to the S_Coins pref directly.
                if (lv == 0) {
                    switch (type) {
                        case 14:
                            PlayerPrefs.SetInt("B_Sch", 1);
                            break;
                        case 8://铁匠铺
                            int equipID = Game.Instance.Create.SQLequipment[1].ID;
                            Game.Instance.Create.ModifySQL("equipment", new string[] { "num" }, new string[] { string.Empty + (Game.Instance.Create.SQLequipment[1].num + 3) }, "ID", "=", string.Empty + equipID);
                            PlayerPrefs.SetInt("S_Coins", PlayerPrefs.GetInt("S_Coins") + 2000);
                            PlayerPrefs.SetInt("B_Tie", 1);
                            break;
                        case 6:
                            PlayerPrefs.SetInt("B_Ship", 1);
                            break;
                        case 9:
                            PlayerPrefs.SetInt("B_JiTan", 1);
                            break;
                        case 10:
                            PlayerPrefs.SetInt("B_ShiLian", 1);
                            break;
                        case 7:
                            PlayerPrefs.SetInt("B_XuYuan", 1);
                            break;
                    }
                    isNewBuild = true;
                } else {
                    ToastArgs args = new ToastArgs { text = "升级成功" };
                    MVC.SendEvent("EB_NEWTips", args);
                }
                #endregion

                MVC.SendEvent("EB_ResAndMoneyUpd", null);

                // The item plays an animation only if it is on screen. UpdateOffice runs in both
                // branches.
                if (buildMap.ContainsKey(Game.Instance.StaticData.OfficeInfo1[type].type)) {
                    GameObject obj = buildMap[Game.Instance.StaticData.OfficeInfo1[type].type];
                    obj.GetComponent<BuildTtem>().PlayAnimation();
                    UpdateOffice();
                }
                else {
                    UpdateOffice();
                }
            }
        }
        else {
            ToastArgs args = new ToastArgs { text = "资源不足!" };
            MVC.SendEvent("EB_NEWTips", args);
        }
    }

    public void BuildUpgrade(int type) {
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIOfficeUpdAlert);
        // UpgradeOk runs only through the alert's callback.
        obj.GetComponent<UIOfficeUpdAlert>().Init(type, UpgradeOk);
        if (!obj.activeSelf) {
            obj.SetActive(true);
        }
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide", null);
        }
    }

    public void Show() {
        // Each opening starts with no new building recorded. The item reload is queued to the main
        // thread, and the object is activated right away.
        isNewBuild = false;
        Loom.QueueOnMainThread(() =>
        {
            UpLoading();
            GroupItem.transform.localPosition = Vector2.zero;
        });
        this.gameObject.SetActive(true);
    }

    void OnDestroy() {
        MVC.UnRegisterView(this);
    }

    #region 事件注册处理
    public override void UnRegisterEvents() {
        AttentionEvents.Remove("E_UIOffice");
        AttentionEvents.Remove("EB_BuildUpgrade");
        AttentionEvents.Remove("EB_OfficeLoading");
        AttentionEvents.Remove("E_OfficeRefresh");
    }

    public override void RegisterEvents() {
        AttentionEvents.Add("E_UIOffice");
        AttentionEvents.Add("EB_BuildUpgrade");
        AttentionEvents.Add("EB_OfficeLoading");
        AttentionEvents.Add("E_OfficeRefresh");
    }
    #endregion

    public void OnClickGoldPointing() {
        SendEvent("E_UIGoldPointing", null);
    }
    public void OnClickShopVip() {
        SendEvent("E_UIShopVip", null);
    }

    public void onClickHide() {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")//当为新手引导 开启全局触屏事件
        {
            SendEvent("E_NextGuide", null);
        }
        // The items are returned to the cache before the view itself is returned, under the
        // UIOffic key.
        buildMap.Clear();
        ClearBuild();
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        if (isNewBuild) {
            SendEvent("EB_OfficeUpgrade", null);
        }
        SendEvent("E_OpenLeader", null);
        Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIOffic, this.gameObject);
    }

    /// <summary>
    /// 跳转到地图补给
    /// </summary>
    public void GoToMapBazaar() {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIHelp);
        // The help panel is placed under the object tagged "UITop" and reset to the local origin
        // at unit scale.
        obj.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        obj.transform.localScale = Vector2.one;
        obj.transform.localPosition = Vector2.zero;
        SendEvent("E_Help", 1);
        if (!obj.activeSelf) {
            obj.SetActive(true);
        }
    }

    public override void HandleEvent(string eventName, object data) {
        switch (eventName) {
            case "E_UIOffice":
                SendEvent("E_CloseLeader", null);
                Game.Instance.Sound.PlayEffect("town_entry_castle");
                Show();
            break;
            case "EB_BuildUpgrade":
                BuildUpgrade((int)data);
            break;
            case "EB_OfficeLoading":
                // EB_OfficeLoading reloads only while the screen is visible, but E_OfficeRefresh
                // always reloads.
                if (gameObject.activeSelf) {
                    UpLoading();
                }
            break;
            case "E_OfficeRefresh":
                UpLoading();
                break;
        }
    }

    /// <summary>
    /// 排序 // 根据可解锁等级降序排序，若等级相等，则根据建筑等级从小到大排序，如果建筑等级相等则按照从小到大排序
    /// </summary>
    public void Building_sorting() {
        // Sorts by rank, highest first, then by lv, lowest first, then by type key. For example,
        // ranks 3, 3 and 1 with lv 2, 1 and 5 give the order (3,1), (3,2), (1,5). A new dictionary
        // is built from the sorted pairs.
        buildMap = buildMap.OrderByDescending(bt => bt.Value.GetComponent<BuildTtem>().rank).ThenBy(bt => bt.Value.GetComponent<BuildTtem>().lv).ThenBy(k => k.Key).ToDictionary(k => k.Key, v => v.Value);
    }
}
