/*
 * Init pops the shared alert dialog and reads the building's saved level from PlayerPrefs. It then
 * fills the header and one comparison panel from static tables keyed by the type index. OnClickOk
 * later passes that same type to the stored callback and closes the dialog, so Init must run
 * first.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// Building-upgrade dialog. With curlv above zero and below maxlv it compares the current and next level in the
/// three-column panel (producers) or the two-column panel (others); at level 0 it shows the single
/// intro panel.
/// </summary>
public class UIOfficeUpdAlert : MonoBehaviour
{   
    public Image icon;

    public Text oname;

    public Text lv;

    public Text desc;

    public GameObject onePanlee;
    public Text oneText;

    public GameObject twoPanle;
    public Text twoTxt1;
    public Text twoTxt2;
    public Text twoTxt3;
    public Text twoTxt4;

    public GameObject threePanle;
    public Text threeTxt1;
    public Text threeTxt2;
    public Text threeTxt3;
    public Text threeTxt4;
    public Text threeTxt5;
    public Text threeTxt6;

    public Delegate.FuncA func;
    private UIAlertDialog dialog;
    /// <summary>
    /// The building type index. It keys OfficeInfo1, the "BuildLV" preference, the BuildingInfo1
    /// keys and the switch below, and OnClickOk returns it to the caller.
    /// </summary>
    private int type;

    public void Init(int type,Delegate.FuncA func) {
        this.func = func;
        this.type = type;
        GameObject dialogPrefabe = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        // When the stored string is exactly "true", the dialog's Btn component is disabled.
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            dialogPrefabe.GetComponent<UIAlertDialog>().Btn.enabled = false;
        }
        dialog = dialogPrefabe.GetComponent<UIAlertDialog>();
        dialog.ShowWindow(590f, 480f, "建筑升级", this.gameObject, 1);
        if (!dialogPrefabe.activeSelf)
        {
            dialogPrefabe.SetActive(true);
        }
        int maxlv = Singleton<Game>.Instance.StaticData.OfficeInfo1[type].maxlv;
        // A missing key reads as level 0, which selects the intro panel below.
        int curlv = PlayerPrefs.GetInt("BuildLV"+type,0);
        OfficeInfo1 stc = Singleton<Game>.Instance.StaticData.OfficeInfo1[type];
        icon.sprite = Resources.Load("Atals_new/" + stc.picture, typeof(Sprite)) as Sprite;
        oname.text = stc.name;
        // Keys have the form type_level, so type 3 at level 2 reads "3_2". Both the type and level
        // entries must exist or the lookup fails.
        desc.text = Singleton<Game>.Instance.StaticData.BuildingInfo1[type + "_" + curlv].currentLvIntro;
        if (curlv > 0)
        {
            lv.text = "LV." + curlv;
        }
        else
        {
            lv.text = string.Empty;
        }

            // At or above maxlv no panel is activated and only the header shows. This also applies
            // to negative levels.
            if (curlv > 0 && curlv < maxlv)
            {
                // Both panels get level labels here, whichever panel the switch ends up showing.
                twoTxt1.text = curlv + "级";
                twoTxt2.text = (curlv + 1) + "级";
                threeTxt1.text = curlv + "级";
                threeTxt2.text = (curlv + 1) + "级";
            // Each producing type reads a fixed territoryInfo row: economic 1, farmer 2, cast iron
            // 3, enhance stone 4, rank stone 5. The current level indexes curlv-1 and the next
            // indexes curlv, so curlv 2 compares production[1] with production[2]. The arrays
            // therefore need at least maxlv entries.
            switch (type){
                    case (int)BuildType.NORMAL_FARMER:
                        threeTxt3.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[2].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[2].production[curlv-1] + "粮食");
                        threeTxt4.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[2].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[2].production[curlv] + "粮食");
                        threeTxt5.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[2].workerSceiling[curlv-1]);
                        threeTxt6.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[2].workerSceiling[curlv]);
                        threePanle.SetActive(true);
                        break;
                    case (int)BuildType.CAST_IRON:
                        threeTxt3.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[3].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[3].production[curlv-1] + "钢铁");
                        threeTxt4.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[3].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[3].production[curlv] + "钢铁");
                        threeTxt5.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[3].workerSceiling[curlv-1]);
                        threeTxt6.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[3].workerSceiling[curlv]);
                        threePanle.SetActive(true);
                        break;
                    case (int)BuildType.ENHANCE_STONE:
                        threeTxt3.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[4].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[4].production[curlv-1] + "强化石");
                        threeTxt4.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[4].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[4].production[curlv] + "强化石");
                        threeTxt5.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[4].workerSceiling[curlv-1]);
                        threeTxt6.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[4].workerSceiling[curlv]);
                        threePanle.SetActive(true);
                        break;
                    case (int)BuildType.RANK_STONE:
                        threeTxt3.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[5].productionTime + "秒生产"+ Singleton<Game>.Instance.StaticData.territoryInfo[5].production[curlv-1] + "升阶石");
                        threeTxt4.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[5].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[5].production[curlv] + "升阶石");
                        threeTxt5.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[5].workerSceiling[curlv-1]);
                        threeTxt6.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[5].workerSceiling[curlv]);
                        threePanle.SetActive(true);
                        break;
                    case (int)BuildType.ECONOMIC:
                        threeTxt3.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[1].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[1].production[curlv-1] + "金币");
                        threeTxt4.text = ("每" + Singleton<Game>.Instance.StaticData.territoryInfo[1].productionTime + "秒生产" + Singleton<Game>.Instance.StaticData.territoryInfo[1].production[curlv] + "金币");
                        threeTxt5.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[1].workerSceiling[curlv-1]);
                        threeTxt6.text = ("最大工人数+" + Singleton<Game>.Instance.StaticData.territoryInfo[1].workerSceiling[curlv]);
                        threePanle.SetActive(true);
                        break;
                    default:
                        // Non-producing buildings compare intro texts; the current level uses key
                        // curlv, consistent with the desc lookup above.
                        twoTxt3.text = Singleton<Game>.Instance.StaticData.BuildingInfo1[type + "_" + curlv].currentLvIntro;
                        // Needs a BuildingInfo1 entry for curlv+1 at every level below maxlv.
                        twoTxt4.text = Singleton<Game>.Instance.StaticData.BuildingInfo1[type + "_" + (curlv + 1)].currentLvIntro;
                        twoPanle.SetActive(true);
                        break;
                }
        }
        else if (curlv == 0)
        {
            // Level 0 shows the single intro panel, with the level-0 intro both as the description
            // and as the panel text.
            onePanlee.SetActive(true);
            desc.text = Singleton<Game>.Instance.StaticData.BuildingInfo1[type + "_" + 0].currentLvIntro;
            string text = Singleton<Game>.Instance.StaticData.BuildingInfo1[type + "_" + 0].currentLvIntro;
            desc.text = text;
            oneText.text = text;
        }
    }

    public void OnClickOk() {
        // The callback is optional. The dialog is still closed when it is null.
        if(func!=null)
            func(type);
        if (dialog)
        {
            dialog.Close();
        }
    }
}
