/*
 * Shows one territory plot's resource point: a fill bar for the current production cycle, a
 * resource icon and the income gathered so far. Every figure is rebuilt from the plot's worker
 * history read through Saver, where each segment holds a start time, level, worker count and
 * per-cycle income. setDate must run first to set the plot, cycle length and accumulation cap.
 * After that, UpdResource advances the bar on each call and refreshes the income at each cycle
 * end. changeWorkers and Charged start or stop the running state, and TimeConsuming and NowIncome
 * hold production to the cap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 领地资源点进度条
/// </summary>
public class Territory_resourcesArgs : MonoBehaviour
{
    public Image img_progressbBar_mask;		//进度条
    public Image img_type;					//资源类型
    public Text txt_typeNum;					//资源量
    public int ID;								//该地块ID
    public int LV;							//该资源点等级
    /// <summary>
    /// Length of one production cycle in game-time units, set by setDate and used as the divisor
    /// for the bar fill.
    /// </summary>
    private float OutputTime;					//资源生产用时
    /// <summary>
    /// Sub-second fraction added by UpdResource and reset whenever game time reaches _oneSec.
    /// </summary>
    private float NowElapsedTime;             //当前进度时间
    [HideInInspector]
    public int totalResources;                //总资源量

    /// <summary>
    /// 资源点运行 true：运行 false：停止
    /// </summary> 
    bool AssociationState;

    /// <summary>
    /// 资源点积累上限期限
    /// </summary>
    int IncomeCapTime;

    /// <summary>
    /// 开始计算资源点累计收入起始时间
    /// </summary>
    int _strarTime;

    /// <summary>
    /// 添加委派工人时 记录当前时间
    /// </summary>
    int _oneSec;

    /// <summary>
    /// 设置数据
    /// </summary>
    /// <param name="id"></param>
    /// <param name="lv"></param>
    /// <param name="_resourcesOutput"></param>
    /// <param name="_OutputTime"></param>
    public void setDate(int id, int lv, int _resourcesOutput, int _OutputTime)
    {
        // This is the accumulation cap: worked time beyond it earns nothing and stops the point.
        // It comes from the territoryInfo entry keyed by the collection's Count, not from this
        // plot's ID, and is passed through Saver.GetVipResTime.
        IncomeCapTime = Saver.GetVipResTime(Singleton<Game>.Instance.StaticData.territoryInfo[Singleton<Game>.Instance.StaticData.territoryInfo.Count].productionTime);    //资源点积累上限期限
        LV = lv;
        ID = id;
        totalResources = _resourcesOutput;
        OutputTime = _OutputTime;
        // Game time at which the current cycle ends. Example: now 1000, 30 already elapsed in the
        // cycle per startTime(), and OutputTime 60 give 1030.
        _strarTime = (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - startTime() + (int)OutputTime;
        // Next whole-second mark; UpdResource clears its sub-second counter when game time reaches
        // it.
        _oneSec = (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 1;
        int ResourcesInfoId = Singleton<Game>.Instance.StaticData.territoryInfo[id].resourcesID;
        img_type.overrideSprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[ResourcesInfoId].picture, typeof(Sprite)) as Sprite;

        // The point runs only while worked time is under the cap; otherwise it stays stopped.
        if (TimeConsuming() < IncomeCapTime)
        {
            AssociationState = true;
        }

        if (_resourcesOutput != 0)
        {
            if (TimeConsuming() < IncomeCapTime)
            {
                List<int> test = Saver.GetWorkersTime(Convert.ToString(ID));
            }
            else
            {
                img_progressbBar_mask.fillAmount = 0;
            }
        }
        else
        {
            // Zero output means nothing to produce, so the bar is emptied and the point stopped
            // even when under the cap.
            img_progressbBar_mask.fillAmount = 0;
            AssociationState = false;
        }
        // The income text is rebuilt from the saved history whatever the running state.
        txt_typeNum.text = Saver.scienceNum(NowIncome());
    }

    /// <summary>
    /// 赋值ID
    /// </summary>
    /// <param name="_id"></param>
    public void assignmentID(int _id)
    {
        ID = _id;
    }

    /// <summary>
    /// 得到初始计时时间
    /// </summary>
    /// <returns></returns>
    public int startTime()
    {

        List<int> WorkersLV = Saver.GetWorkersLV(Convert.ToString(ID));
        List<int> Workersworkers = Saver.GetWorkersworkers(Convert.ToString(ID));
        List<int> Workerstime = Saver.GetWorkersTime(Convert.ToString(ID));
        int ric = 0;
        // Walks back from the last segment, so ric becomes the start of the segment just after the
        // nearest zero-worker one. With several segments that all have workers, it ends at the
        // second segment's start. With one segment it is that segment's start. If the last of
        // several segments has zero workers, it stays 0, and with no segments it also stays 0.
        for (int i = Workerstime.Count; i > 0; i--)
        {
            if (i - 1 <= 0)
            {
                ric = Workerstime[i - 1];
            }
            if (i != Workerstime.Count)
            {
                ric = Workerstime[i];
            }
            // Workersworkers is indexed alongside Workerstime, so both lists must have the same
            // length.
            if (Workersworkers[i - 1] == 0)
            {
                break;
            }
        }
        // Time elapsed within the current cycle. Example: now 1000, ric 910 and cycle 60 give 90 %
        // 60 = 30.
        int resoucesWaitTime = ((int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - ric) % Saver.GetVipResTime(Singleton<Game>.Instance.StaticData.territoryInfo[ID].productionTime);
        return resoucesWaitTime;
    }

    /// <summary>
    /// 更新资源显示
    /// </summary>
    public void UpdResource()
    {
        if (AssociationState)
        {
            // Sub-second step per call, which lets the bar move between whole-unit changes of
            // startTime().
            NowElapsedTime += 0.1f;

            if (_oneSec <= Singleton<Game>.Instance.ResourcesTime.GameResourcesTime)
            {
                NowElapsedTime = 0;
                _oneSec = (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 1;
            }
            // Equals (startTime() + NowElapsedTime) / OutputTime. Example: 30 into a 60 cycle plus
            // 0.3 gives about 0.505.
            img_progressbBar_mask.fillAmount = 1 - ((OutputTime - (startTime()) - NowElapsedTime) / OutputTime);

            // The cycle has ended: schedule the next end, stop once the cap is reached, and reset
            // the bar and income text.
            if (_strarTime <= Singleton<Game>.Instance.ResourcesTime.GameResourcesTime)
            {
                _strarTime = (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - startTime() + (int)OutputTime;
                List<int> WorkersTime = Saver.GetWorkersTime(Convert.ToString(ID));

                if (TimeConsuming() >= IncomeCapTime)
                {
                    AssociationState = false;
                }
                NowElapsedTime = 0;
                img_progressbBar_mask.fillAmount = 0;
                txt_typeNum.text = Saver.scienceNum(NowIncome());
            }
        }
    }

    /// <summary>
    /// 上下班时更新资源显示
    /// </summary>
    public void changeWorkers(int WorkersNum)
    {
        // Output per cycle is base production at this level times workers. Example: 5 per worker
        // with 3 workers gives 15. LV must be at least 1.
        totalResources = (Singleton<Game>.Instance.StaticData.territoryInfo[ID].production[LV - 1] * WorkersNum);
        // Zero workers or zero production stops the point and empties the bar; otherwise it
        // resumes only while under the cap.
        if (totalResources == 0)
        {
            NowElapsedTime = 0;
            img_progressbBar_mask.fillAmount = 0;
            AssociationState = false;
        }
        else
        {
            if (!AssociationState && TimeConsuming() < IncomeCapTime)
            {
                AssociationState = true;
            }
        }
    }



    /// <summary>
    /// 领取资源点收入
    /// </summary>
    public void Charged(int _lv, int _workers, int _income)
    {
        // Start of the current cycle, so progress already made in it survives collecting.
        int frontTime = (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - startTime();

        // Under the cap, the new segment is backdated to the cycle start; at the cap, it starts
        // now and the partial cycle is dropped. Either way the string written holds a single
        // segment in the time-lv+workers,income* form.
        if (TimeConsuming() < IncomeCapTime)
        {
            Saver.SetWorkers(Convert.ToString(ID), frontTime + "-" + _lv + "+" + _workers + "," + _income + "*");
        }
        else
        {
            Saver.SetWorkers(Convert.ToString(ID), Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + "-" + _lv + "+" + _workers + "," + _income + "*");
        }
        // Cycle end and second mark are recomputed from the rewritten history, and the shown
        // income drops to 0.
        _strarTime = (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - startTime() + (int)OutputTime;
        _oneSec = (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + 1;
        txt_typeNum.text = "0";


        //未运行且有工人时，恢复运行
        if (AssociationState == false && _workers > 0 && TimeConsuming() < IncomeCapTime)
        {
            // This is checked after the rewrite, so TimeConsuming() measures only the new segment,
            // and it resumes only when workers are present.
            AssociationState = true;
        }
    }


    /// <summary>
    /// 该地块已经生产的时间
    /// </summary>
    /// <returns></returns>
    public int TimeConsuming()
    {
        // Plot ID 0 returns 0 without reading saved data.
        if (ID == 0)
        {
            return 0;
        }

        List<int> WorkersTime = Saver.GetWorkersTime(Convert.ToString(ID));
        List<int> WorkersLV = Saver.GetWorkersLV(Convert.ToString(ID));
        List<int> Workersworkers = Saver.GetWorkersworkers(Convert.ToString(ID));
        // At least one saved segment is needed, since the first start time is read directly.
        int preTime = WorkersTime[0];
        int spendTime = 0;

        // Sums how long each segment with nonzero level and workers lasted: until the next
        // segment's start, or until now for the last one. Example: starts 100, 160, 200, workers
        // 2, 0, 3 and now 260 give 60 + 0 + 60 = 120.
        for (int i = 1; i <= WorkersTime.Count; i++)
        {
            if (WorkersTime.Count == i)
            {
                if (WorkersLV[i - 1] != 0 && Workersworkers[i - 1] != 0)
                {
                    spendTime += (int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - preTime;
                }
            }
            else
            {
                if (WorkersLV[i - 1] != 0 && Workersworkers[i - 1] != 0)
                {
                    spendTime += (WorkersTime[i] - preTime);
                }
                preTime = WorkersTime[i];
            }
        }
        return spendTime;
    }

    /// <summary>
    /// 计算当前总收入
    /// </summary>
    /// <returns></returns>
    public int NowIncome()
    {
        // Plot ID 0 yields 0 without reading saved data.
        if (ID == 0)
        {
            return 0;
        }

        List<int> WorkersTime = Saver.GetWorkersTime(Convert.ToString(ID));
        List<int> WorkersLV = Saver.GetWorkersLV(Convert.ToString(ID));
        List<int> Workersworkers = Saver.GetWorkersworkers(Convert.ToString(ID));
        List<int> Workersincome = Saver.GetWorkersIncome(Convert.ToString(ID));


        int allSpendTime = 0;
        int preTime = WorkersTime[0];
        int total = 0;
        int skillID = 0;
        // Plot IDs 1 to 5 map to skill IDs 6 to 10 for the college bonus; any other ID keeps 0.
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

        for (int i = 1; i <= WorkersTime.Count; i++)
        {
            // Segments with no workers or level 0 earn nothing and do not use up the cap.
            if (Workersworkers[i - 1] == 0 || WorkersLV[i - 1] == 0)
            {
                continue;
            }

            int timeProfilt;
            int theSpendTime;

            if (i != WorkersTime.Count)
            {

                //容量上限
                if (allSpendTime + (WorkersTime[i] - WorkersTime[i - 1]) <= IncomeCapTime)
                {
                    allSpendTime += (WorkersTime[i] - WorkersTime[i - 1]);
                    theSpendTime = (WorkersTime[i] - WorkersTime[i - 1]);
                }
                else
                {
                    theSpendTime = IncomeCapTime - allSpendTime;
                    allSpendTime = IncomeCapTime;
                }

                // Whole cycles only, since integer division drops any partial cycle. Example: 150
                // over a 60 cycle gives 2.
                timeProfilt = theSpendTime / Saver.GetVipResTime(Singleton<Game>.Instance.StaticData.territoryInfo[ID].productionTime);
            }
            else
            {
                //容量上限
                if (allSpendTime + (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - WorkersTime[i - 1]) <= IncomeCapTime)
                {
                    theSpendTime = ((int)Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - WorkersTime[i - 1]);
                }
                else
                {
                    theSpendTime = IncomeCapTime - allSpendTime;
                }

                timeProfilt = theSpendTime / Saver.GetVipResTime(Singleton<Game>.Instance.StaticData.territoryInfo[ID].productionTime);
            }

            if (timeProfilt > 0)
            {
                //加成 -- 学院
                List<int> Workersworkers1 = Saver.GetWorkersworkers(Convert.ToString(ID));
                TerritoryInfo mes = Singleton<Game>.Instance.StaticData.territoryInfo[ID];
                // Bonus per cycle is CollegeData's boosted production minus base production for
                // the segment's level, times the worker count of the latest segment rather than
                // this one.
                int addReward = (Saver.CollegeData(mes.production[WorkersLV[i - 1] - 1], skillID) - mes.production[WorkersLV[i - 1] - 1]) * Workersworkers1[Workersworkers1.Count - 1];



                // Example: 2 cycles, income 5, 2 workers and bonus 3 give 2 × (10 + 3) = 26.
                int theIncome = timeProfilt * ((Workersincome[i - 1] * Workersworkers[i - 1]) + addReward);

                total += theIncome;
            }
        }
        return Mathf.Abs(total);
    }

}
