/*
 * Drives one plot's worker-assignment item. It shows the building, the placed count against the
 * level's ceiling, output with any college bonus, and a red dot while spare workers could still be
 * placed. Init fills the display from the plot's saved worker history. addWorkers applies a plus
 * or minus step, appends a history segment through Saver and reports the change to the UITerritory
 * component on the Territory object. addmapwar appends a segment at a given time without changing
 * the count. Init and addWorkers both read RemainingWorkers, so it must be set before they run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 地块分配人员 item脚本
/// </summary>
public class Territory_workersArgs : MonoBehaviour
{
    public Text txt_buildingNam;						//地块建筑物名称
    public Image img_building;						//地块建筑物图片
    public Text txt_introduce;						//地块建筑物简介
    public Text txt_workers;							//待分配工人名称
    public Text txt_workersNum;						//待分配工人数量
    public GameObject btn_workersAdd;					//加号 按钮
    public GameObject btn_workersReduction;			//减号 按钮
    public GameObject Territory;						//领地界面
    public GameObject redTips;							//待分配工人数量不为0 显示红点
    /// <summary>
    /// Spare workers not yet placed; addWorkers refuses any step that would make this negative.
    /// </summary>
    public int RemainingWorkers;						//剩余工人人数
    public int LV;									//领地等级
    public int ID;//领地 地块ID

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="_ID"></param>
    /// <param name="_LV"></param>
    public void Init(int _ID, int _LV)
    {
        LV = _LV;
        ID = _ID;
        // ID 0 only records the arguments and leaves the display untouched.
        if (_ID == 0)
        {
            return;
        }
        List<int> Workersworkers = Saver.GetWorkersworkers(Convert.ToString(_ID));
        TerritoryInfo mes = Singleton<Game>.Instance.StaticData.territoryInfo[_ID];
        img_building.sprite = Resources.Load("Atals_new/" + mes.picture, typeof(Sprite)) as Sprite;
        txt_introduce.text = "分配工人";

        txt_buildingNam.text = string.Format("{0} <color=#FFFFFFFF> {1}级</color>", mes.name, _LV);

        // The count comes from the latest segment and turns green exactly when it equals this
        // level's ceiling.
        if (Workersworkers[Workersworkers.Count - 1] != (mes.workerSceiling[LV - 1]))
        {
            txt_workersNum.text = string.Format("<color=#FFFFFFFF>{0}/{1}</color>", Workersworkers[Workersworkers.Count - 1], mes.workerSceiling[LV - 1]);
        }
        else
        {
            txt_workersNum.text = string.Format("<color=#00FF17FF>{0}/{1}</color>", Workersworkers[Workersworkers.Count - 1], mes.workerSceiling[LV - 1]);
        }


        int skillID = 0;

        switch (_ID)
        {
            case 1:
                skillID = 6;
                break;
            case 2:
                skillID = 7;
                break;
            case 3:
                skillID = 8;
                break;
            case 4:
                skillID = 9;
                break;
            case 5:
                skillID = 10;
                break;
            default:
                break;
        }
        // The bonus is (CollegeData's boosted production − base production) × current workers.
        // Only a nonzero value is written to PlayerPrefs under "addition" plus ID, so a zero bonus
        // leaves any earlier saved value in place.
        int AdditionNum = (Saver.CollegeData(mes.production[_LV - 1], skillID) - mes.production[_LV - 1]) * Workersworkers[Workersworkers.Count - 1];
        if (AdditionNum != 0)
        {
            PlayerPrefs.SetInt("addition" + ID, AdditionNum);
        }
        // The (+bonus) form is used only when the bonus is positive.
        if ((Saver.CollegeData(mes.production[_LV - 1], skillID) - mes.production[_LV - 1]) * Workersworkers[Workersworkers.Count - 1] > 0)
        {
            txt_introduce.text = string.Format("当前产量：<color=#0FA51CFF>{0}(+{1})</color>\n生产时间：<color=#0FA51CFF>{2}秒</color>", mes.production[_LV - 1] * Workersworkers[Workersworkers.Count - 1], AdditionNum, Saver.GetVipResTime(mes.productionTime));
        }
        else
        {
            txt_introduce.text = string.Format("当前产量：<color=#0FA51CFF>{0}</color>\n生产时间：<color=#0FA51CFF>{1}秒</color>", mes.production[_LV - 1] * Workersworkers[Workersworkers.Count - 1], Saver.GetVipResTime(mes.productionTime));
        }
        // Passes the RemainingWorkers field, so it must already hold the spare count.
        red(ID, LV, RemainingWorkers);
    }

    /// <summary>
    /// 红点
    /// </summary>
    public void red(int ID, int LV, int RemainingWorkers)
    {
        TerritoryInfo mes = Singleton<Game>.Instance.StaticData.territoryInfo[ID];
        List<int> Workersworkers = Saver.GetWorkersworkers(Convert.ToString(ID));
        // With no saved segments or level 0, the red dot is left as it was.
        if (Workersworkers.Count == 0 || LV == 0)
        {
            return;
        }

        // The dot is hidden when the plot is full or no spare workers remain; otherwise E_RedTips
        // is sent with "lingdi" and the dot is shown.
        if (Workersworkers[Workersworkers.Count - 1] == mes.workerSceiling[LV - 1] || RemainingWorkers == 0)
        {
            redTips.SetActive(false);
        }
        else
        {
            MVC.SendEvent("E_RedTips", "lingdi");
            redTips.SetActive(true);
        }
    }

    /// <summary>
    /// 加工人
    /// </summary>
    public void addWorkers(int num)			// 头上的小加减号的回调
    {
        // The sound and guide step come before any check, so they happen even when the step is
        // then refused.
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
        // num is the step, positive to add and negative to remove. Adding more than the spare
        // workers is refused, while removals always pass this check.
        if (RemainingWorkers - num < 0) return;
        int skillID = 0;
        if (ID <= 0) return;
        switch (ID)
        {
            case 1:
                skillID = 6;
                break;
            case 2:
                skillID = 7;
                break;
            case 3:
                skillID = 8;
                break;
            case 4:
                skillID = 9;
                break;
            case 5:
                skillID = 10;
                break;
            default:
                break;
        }
        TerritoryInfo mes = Singleton<Game>.Instance.StaticData.territoryInfo[ID];
        List<int> Workersworkers = Saver.GetWorkersworkers(Convert.ToString(ID));
        List<int> WorkersTime = Saver.GetWorkersTime(Convert.ToString(ID));
        List<int> WorkersLV = Saver.GetWorkersLV(Convert.ToString(ID));
        // The new count must stay between 0 and this level's ceiling. Example: 3 placed, ceiling
        // 5, 1 spare and num 1 pass, leaving 4 placed and 0 spare.
        if (Workersworkers[Workersworkers.Count - 1] + num >= 0 && (Workersworkers[Workersworkers.Count - 1] + num <= Singleton<Game>.Instance.StaticData.territoryInfo[ID].workerSceiling[LV - 1]))
        {
            Territory.GetComponent<UITerritory>().RemainingWorkers(RemainingWorkers - num);
            // Value from UITerritory.startTime, subtracted from the current time when workers were
            // already placed.
            int resoucesWaitTime = Territory.GetComponent<UITerritory>().startTime(ID);
            string workerString = Saver.GetWorkersString(Convert.ToString(ID));
            if (Workersworkers[Workersworkers.Count - 1] == 0) //第一次上班，需要在多增加  显示当前时间
            {
                Workersworkers[Workersworkers.Count - 1] += num;
                // Segment text is start-level+count,income*, where count is the updated one and
                // income is CollegeData applied to this level's base production. It is appended to
                // the saved string and written back by SetWorkers.
                workerString += Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + "-" +
                    LV + "+" +
                    Workersworkers[Workersworkers.Count - 1] + ","
                    + Saver.CollegeData(Singleton<Game>.Instance.StaticData.territoryInfo[ID].production[LV - 1], skillID) + "*";
            }
            else
            {
                // Otherwise the new segment's start is moved back by resoucesWaitTime.
                Workersworkers[Workersworkers.Count - 1] += num;
                workerString += (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - resoucesWaitTime) + "-" +
                    LV + "+" +
                    Workersworkers[Workersworkers.Count - 1] + ","
                    + Saver.CollegeData(Singleton<Game>.Instance.StaticData.territoryInfo[ID].production[LV - 1], skillID) + "*";
            }
            Saver.SetWorkers(Convert.ToString(ID), workerString);
            if (Workersworkers[Workersworkers.Count - 1] != (mes.workerSceiling[LV - 1]))
            {
                txt_workersNum.text = string.Format("<color=#FFFFFFFF>{0}/{1}</color>", Workersworkers[Workersworkers.Count - 1], mes.workerSceiling[LV - 1]);
            }
            else
            {
                txt_workersNum.text = string.Format("<color=#00FF17FF>{0}/{1}</color>", Workersworkers[Workersworkers.Count - 1], mes.workerSceiling[LV - 1]);
            }
            if ((Saver.CollegeData(mes.production[LV - 1], skillID) - mes.production[LV - 1]) * Workersworkers[Workersworkers.Count - 1] > 0)
            {
                txt_introduce.text = string.Format("当前产量：<color=#0FA51CFF>{0}(+{1})</color>\n生产时间：<color=#0FA51CFF>{2}秒</color>", mes.production[LV - 1] * Workersworkers[Workersworkers.Count - 1], (Saver.CollegeData(mes.production[LV - 1], skillID) - mes.production[LV - 1]) * Workersworkers[Workersworkers.Count - 1], Saver.GetVipResTime(mes.productionTime));
            }
            else
            {
                txt_introduce.text = string.Format("当前产量：<color=#0FA51CFF>{0}</color>\n生产时间：<color=#0FA51CFF>{1}秒</color>", mes.production[LV - 1] * Workersworkers[Workersworkers.Count - 1], Saver.GetVipResTime(mes.productionTime));
            }
            // Reports the new count and plot ID to UITerritory.
            Territory.GetComponent<UITerritory>().changeWorkers(Workersworkers[Workersworkers.Count - 1], ID);
        }
        // Sent after any step that got past the two early returns, including one refused by the
        // range check.
        MVC.SendEvent("EB_Territory_red", null);
    }

    /// <summary>
    /// Appends a segment starting at the given time with the unchanged worker count and current
    /// level, then refreshes the texts. Unlike addWorkers, it sends no red-dot event and passes
    /// RemainingWorkers on unchanged; it returns early only when RemainingWorkers is negative or ID
    /// is not positive.
    /// </summary>
    public void addmapwar(int time)
    {
        if (RemainingWorkers < 0) return;
        int skillID = 0;
        if (ID <= 0) return;
        switch (ID)
        {
            case 1:
                skillID = 6;
                break;
            case 2:
                skillID = 7;
                break;
            case 3:
                skillID = 8;
                break;
            case 4:
                skillID = 9;
                break;
            case 5:
                skillID = 10;
                break;
            default:
                break;
        }
        TerritoryInfo mes = Singleton<Game>.Instance.StaticData.territoryInfo[ID];
        List<int> Workersworkers = Saver.GetWorkersworkers(Convert.ToString(ID));
        List<int> WorkersTime = Saver.GetWorkersTime(Convert.ToString(ID));
        List<int> WorkersLV = Saver.GetWorkersLV(Convert.ToString(ID));
        // Checks that the stored count already lies between 0 and the ceiling; the count itself is
        // not changed.
        if (Workersworkers[Workersworkers.Count - 1] >= 0 && (Workersworkers[Workersworkers.Count - 1] <= Singleton<Game>.Instance.StaticData.territoryInfo[ID].workerSceiling[LV - 1]))
        {
            Territory.GetComponent<UITerritory>().RemainingWorkers(RemainingWorkers);
            int resoucesWaitTime = Territory.GetComponent<UITerritory>().startTime(ID);
            string workerString = Saver.GetWorkersString(Convert.ToString(ID));
            workerString += time + "-" +
                    LV + "+" +
                    Workersworkers[Workersworkers.Count - 1] + ","
                    + Saver.CollegeData(Singleton<Game>.Instance.StaticData.territoryInfo[ID].production[LV - 1], skillID) + "*";
            Saver.SetWorkers(Convert.ToString(ID), workerString);
            if (Workersworkers[Workersworkers.Count - 1] != (mes.workerSceiling[LV - 1]))
            {
                txt_workersNum.text = string.Format("<color=#FFFFFFFF>{0}/{1}</color>", Workersworkers[Workersworkers.Count - 1], mes.workerSceiling[LV - 1]);
            }
            else
            {
                txt_workersNum.text = string.Format("<color=#00FF17FF>{0}/{1}</color>", Workersworkers[Workersworkers.Count - 1], mes.workerSceiling[LV - 1]);
            }
            if ((Saver.CollegeData(mes.production[LV - 1], skillID) - mes.production[LV - 1]) * Workersworkers[Workersworkers.Count - 1] > 0)
            {
                txt_introduce.text = string.Format("当前产量：<color=#0FA51CFF>{0}(+{1})</color>\n生产时间：<color=#0FA51CFF>{2}秒</color>", mes.production[LV - 1] * Workersworkers[Workersworkers.Count - 1], (Saver.CollegeData(mes.production[LV - 1], skillID) - mes.production[LV - 1]) * Workersworkers[Workersworkers.Count - 1], Saver.GetVipResTime(mes.productionTime));
            }
            else
            {
                txt_introduce.text = string.Format("当前产量：<color=#0FA51CFF>{0}</color>\n生产时间：<color=#0FA51CFF>{1}秒</color>", mes.production[LV - 1] * Workersworkers[Workersworkers.Count - 1], Saver.GetVipResTime(mes.productionTime));
            }
            Territory.GetComponent<UITerritory>().changeWorkers(Workersworkers[Workersworkers.Count - 1], ID);
        }
    }

}
