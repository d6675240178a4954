/*
 * Fills the equipment detail panel. Init stores the slot type, the equipment key and the button
 * callbacks, shows a button for each non-empty label, and lists the set bonuses. Each button
 * handler calls its callback with the slot type and key, then calls the close delegate, which must
 * be set before any tap.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.UI;

public class UIWearEq : MonoBehaviour {

    public UIComItem item;
    public Text name;
    public Text type;
    public Text clothInfo;
    public Text desc;
    public GameObject[] btnObjs;
    public Text[] btnTexts;

    private Delegate.Function[] funcs;

    private int typeNum;

    private int eqId;
    public GameObject lvUpTip;  //红色提示UI
    public Delegate.FuncClose close;
    public void Init(string[] btns, Delegate.Function[] funcs,int type, int eqId)
    {
        typeNum = type;
        this.eqId = eqId;
        this.funcs = funcs;
        // Label i drives btnObjs[i] and btnTexts[i], so both arrays need at least btns.Length
        // entries; a null or empty label hides its button.
        for (int i = 0; i < btns.Length; i++)
        {
            if (btns[i] != null && !btns[i].Equals(string.Empty))
            {
                btnTexts[i].text = btns[i];
                btnObjs[i].SetActive(true);
            }
            else
            {
                btnObjs[i].SetActive(false);
            }
        }
        ShowClothInfo(eqId);
    }

    public void ShowClothInfo(int id)
    {
        EquipmentInfo eqInfo;
        // eqId is a key into the player's equipment list, and that entry's ID then selects the
        // static equipment entry.
        eqInfo = Singleton<Game>.Instance.StaticData.EquipmentInfo[Singleton<Game>.Instance.Create.SQLequipment[id].ID];

        int suitID = eqInfo.suitID;
        // The worn count comes from PlayerPrefs under "Suit" plus the set id and is 0 when absent;
        // a set id of 0 leaves clothInfo unchanged.
        int num = PlayerPrefs.GetInt("Suit" + eqInfo.suitID);
        if (suitID != 0)
        {
            for (int i = 1; i <= 4; i++)
            {
                if (i == 1)
                {
                    // The first pass replaces the text, so bonus lines from earlier calls are
                    // dropped.
                    clothInfo.text = string.Format("{0}({1}/4)\n", Singleton<Game>.Instance.StaticData.SuitInfo[suitID].name, num);
                }
                else
                {
                    string strReal;
                    switch (i)
                    {
                        case 2:
                            strReal = Singleton<Game>.Instance.StaticData.SuitInfo[suitID].pieces2;
                            break;
                        case 3:
                            strReal = Singleton<Game>.Instance.StaticData.SuitInfo[suitID].pieces3;
                            break;
                        default:
                            strReal = Singleton<Game>.Instance.StaticData.SuitInfo[suitID].pieces4;
                            break;
                    }
                    string str="";
                    List<long> llt = new List<long>();

                    // Each run of digits in the tier text becomes a number; tiers 3 and 4 read
                    // llt[1], so text with fewer runs makes those tiers throw.
                    foreach (Match Mat in Regex.Matches(strReal, "[0-9]+"))
                    {
                        llt.Add(Convert.ToInt32(Mat.Value));
                    }

                    switch (i)
                    {
                        case 2:
                            // Tier 2 shows only the first number and tiers 3 and 4 show both; tier
                            // 3 appears when the second number is positive, tier 4 when the first
                            // is.
                            if (Convert.ToInt32(llt[0]) > 0)
                                str += "+" + llt[0] + "%生命\n";

                            break;
                        case 3:
                            if (Convert.ToInt32(llt[1]) > 0)
                                str += "+" + llt[0] + "%生命；" + "+" + llt[1] + "%攻击\n"; 
                            break;
                        case 4:
                            if (Convert.ToInt32(llt[0]) > 0)
                                str += "+" + llt[0] + "%生命；" + "+" + llt[1] + "%攻击\n";
                            break;
                    }
                    // Tiers up to the worn count are colored green. Example: a count of 2 colors
                    // tier 2, while tiers 3 and 4 stay plain.
                    if (i <= num && num != 0)
                    {
                        clothInfo.text += string.Format("<color=#02FF6CFF>{0}件：{1}</color>", i, str);
                    }
                    else
                    {
                        clothInfo.text += string.Format("{0}件：{1}", i, str);

                    }
                }
            }
        }
    }

    public void OnClickPutOn()
    {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
        // Each handler uses a fixed index (take off 0, replace 1, put on 2); a shorter array skips
        // the callback but still closes.
        if (funcs.Length > 2)
        {
            funcs[2](typeNum, eqId);
        }
        close();
    }


    /// <summary>
    /// 1:卸下 2：替换 3：装备
    /// </summary>
    public void OnClickTakeOff()
    {
        if (funcs.Length > 0)
        {
            funcs[0](typeNum, eqId);
        }
        close();
    }

    public void OnClickReplace()
    {
        if (funcs.Length > 1)
        {
            funcs[1](typeNum, eqId);
        }
        close();
    }
}
