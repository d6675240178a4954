/*
 * Plays a story dialogue line by line with a typewriter effect, then hands off to whatever follows
 * it. HandleEvent on EB_Plot stores the lines, the isBefore flag and the map data, fades the
 * dialog in and starts the updateShow coroutine. Clicks in Update either finish the current line
 * or call isNext, which sends EB_Plot_next to type the following line. After the last line, isNext
 * either builds monster groups and opens the UIHeroPlay screen with an EB_Doubtful event, or
 * closes the dialog and may show a map-complete tip. showRoutine, nextNum and isClick are shared
 * across these paths so that only one typing coroutine runs at a time.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UIplot : View
{
    private mapObjDes mpDes;
    public Text showText;
    public Image showDialog;
    private string showString;
    private bool isBefore = false;//代表剧情是否前置剧情

    private List<string> plotString;
    /// <summary>
    /// Index into plotString of the line being shown; EB_Plot resets it to 0 and EB_Plot_next
    /// advances it.
    /// </summary>
    private int nextNum;
    /// <summary>
    /// Set once the map-complete tip has been sent, so that tip appears at most once per instance
    /// of this view.
    /// </summary>
    private bool isShowOkMsg = false;
    /// <summary>
    /// True from a call to isNext until the next updateShow starts; while it is set, Update ignores
    /// input and updateShow does not auto-advance.
    /// </summary>
    private bool isClick = false;

    /// <summary>
    /// Full text of the current line; showString holds the part typed so far, and the line is
    /// complete when the two are equal.
    /// </summary>
    private string currString = string.Empty;

    private Coroutine showRoutine;


    public override string Name
    {
        get
        {
            return "V_UIPlot";
        }
    }

    public void Update()
    {
        if (isClick)
        {
            return;
        }
        // A left click or the start of a first touch completes the line at once or, if it is
        // already complete, moves on to the next one.
        if (Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
        {
            if (showString != currString && currString != null)
            {
                showString = currString;
                showText.text = showString;
            }
            else if (showString == currString)
            {
                isNext();
            }
            
        }
        
    }

    IEnumerator updateShow()
    {
        isClick = false;
        int index = 0;
        // Appends one character every 0.1 s, so a 3-character line is full after 0.3 s; if a click
        // has already completed showString, the loop stops at its next check.
        while (showString != currString)
        {
            showString += currString.Substring(index, 1);
            index++;
            showText.text = showString;
            yield return new WaitForSeconds(0.1f);
        }
        // After a 3 s pause the line advances by itself, unless a click has called isNext in the
        // meantime.
        yield return new WaitForSeconds(3f);
        if (!isClick)
        {
            isNext();
        }

    }

    public void isNext()
    {
        isClick = true;
        int a;
        // True on the last line: with 3 lines, when nextNum is 2.
        if (nextNum == plotString.Count - 1)
        {


            if (isBefore)
            {
                DoubtfulArgs doubtful = new DoubtfulArgs();
                List<int> ids = null;
                doubtful.MonsterComb = new List<List<int[]>>();
                // Builds one group per fightId entry, and each monster becomes {id, level, star};
                // the level comes from monsterLv at the group's index and stays 0 when monsterLv
                // is null or empty.
                for (int i = 0; i < mpDes.fightId.Count; i++)
                {
                    List<int[]> dXiaoList = new List<int[]>();
                    ids = Saver.monsterFightId(mpDes.fightId[i]);
                    for (int t = 0; t < ids.Count; t++)
                    {
                        int[] data = new int[3];
                        data[0] = ids[t];
                        if (mpDes.monsterLv != null && mpDes.monsterLv.Count != 0)
                        {
                            data[1] = mpDes.monsterLv[i];
                        }//0则不填充
                        data[2] = DataTools.GetAboutHeroDes(ids[t]).m_star;
                        dXiaoList.Add(data);
                    }
                    doubtful.MonsterComb.Add(dXiaoList);
                }
                doubtful.reward = mpDes.Award;
                doubtful.custom2 = Consts.fight_mapPlot;//质疑力
                DataTools.saveObjDes = mpDes;

                showText.DOFade(0, 0.7f);
                // The hand-off runs only after the 0.7 s fade finishes, so the dialog is hidden
                // before the next screen opens.
                showDialog.DOFade(0, 0.7f).OnComplete(() =>
                {
                    gameObject.SetActive(false);
                    StoreBefoHint();//store完播新手引导
                    //只允许一个界面存在
                    if (!Singleton<Game>.Instance.IsOpenUIheroPlay)
                    {
                        // The IsOpenUIheroPlay flag stops a second UIHeroPlay screen from opening
                        // while one is already marked open.
                        Singleton<Game>.Instance.IsOpenUIheroPlay = true;
                        GameObject triumphui = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
                        triumphui.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                        triumphui.transform.localScale = Vector2.one;
                        triumphui.transform.localPosition = Vector3.zero;
                        MVC.SendEvent("EB_Doubtful", doubtful);
                    }
                });

            }
            else
            {
                showDialog.DOFade(0, 0.7f).OnComplete(() =>
                {
                    FinishHint();
                    gameObject.SetActive(false);
                    // Runs when the saved map's order equals Saver.savePlot and no tip has been
                    // shown yet. It passes SQLAchi[2].num plus one, as text, to ModifySQL for
                    // achievement ID 3 (a num of 4 becomes "5"), then shows a tip for 1.8 s.
                    if (DataTools.saveObjDes.order == Saver.savePlot && !isShowOkMsg)
                    {
                        isShowOkMsg = true;
                        Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { Singleton<Game>.Instance.Create.SQLAchi[2].num + 1 + string.Empty }, "ID", "=", "3");
                        string[] s = new string[] {
                      "此图已经完成，更高难度的地图在等着你！"
                     };//需要填充的内容
                        TipsArgs end = new TipsArgs();
                        end.describe = s;
                        end.waitTime = 1.8f;
                        SendEvent("EB_Tips", end);
                    }
                });

            }
        }
        else
        {
            a = 0;
            a++;
            if (Saver.Checkpoint == "5" && PlayerPrefs.GetInt("Story") == 2)
            {
                if (a <= 1)
                {
                    SendEvent("EB_Plot_next");
                }
            }
            else
            {
                SendEvent("EB_Plot_next");
            }
        }
    }

    //完成某一个剧情的收尾，开启的界面关闭主界面要保留，做一个状态用来改变新手引导
    public void StoreBefoHint()
    {
        // Acts only on checkpoint "1" with Story 1; SSS is set to 1 before the guide event, so
        // ClickBack124 is sent at most once while SSS stays 1.
        if (Saver.Checkpoint == "1")
        {
            int Story = PlayerPrefs.GetInt("Story");
            switch (Story)
            {
                case 1:
                    if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("SSS") == 0)
                    {
                        PlayerPrefs.SetInt("SSS", 1);
                        PlayerPrefs.SetString("BeginnerGuide", "true");
                        SendEvent("E_BeginnerGuide", "ClickBack124");
                    }

                    break;
            }
        }
        else
        {
        }
    }
    //完成某一个剧情的收尾，开启的界面关闭主界面要保留
    public void FinishHint()
    {
        // Moves PassFlot from 1 to 10 and from 2 to 9, while a value of 3 sets xinshou to 3 and
        // leaves PassFlot as it is.
        if (Saver.Checkpoint == "1" && PlayerPrefs.GetInt("PassFlot") != 0)
        {
            if (PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetString("JuQing") == "true")
            {
                switch (PlayerPrefs.GetInt("PassFlot"))
                {
                    case 1:
                        PlayerPrefs.SetInt("PassFlot", 10);
                        break;
                    case 2:
                        PlayerPrefs.SetInt("PassFlot", 9);
                        break;
                    case 3:
                        PlayerPrefs.SetInt("xinshou", 3);
                        break;
                }
            }
        }
        // The block above runs only when PassFlot is nonzero and never sets it to 0, so
        // E_NextGuide is sent only when PassFlot was 0 to begin with.
        if (Saver.Checkpoint == "1" && PlayerPrefs.GetString("BegineClose") != "true" && PlayerPrefs.GetInt("PassFlot") == 0 && PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            SendEvent("E_NextGuide");

        }
    }

    public override void UnRegisterEvents()
    {

        AttentionEvents.Remove("EB_Plot");
        AttentionEvents.Remove("EB_Plot_next");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Plot");//剧情CD了1s点开
        AttentionEvents.Add("EB_Plot_next");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_Plot":
                // Stops any line still being typed, so that two coroutines never append to
                // showString at the same time.
                if (showRoutine != null)
                {
                    StopCoroutine(showRoutine);
                }
                nextNum = 0;

                plotData plot = (plotData)data;
                plotString = plot.plot;
                isBefore = plot.isBefore;
                mpDes = plot.mapDes;//保存收尾界面的地图信息和奖励信息
                if (plotString.Count != 0)
                {
                    currString = plotString[nextNum];

                    showString = string.Empty;
                    gameObject.SetActive(true);

                    // Zero offsets and size make the panel fill its parent.
                    GetComponent<RectTransform>().offsetMax = Vector2.zero;
                    GetComponent<RectTransform>().offsetMin = Vector2.zero;
                    GetComponent<RectTransform>().sizeDelta = Vector2.zero;

                    // Alpha is set instantly (dialog transparent, text opaque), so the 0.7 s
                    // fade-in starts from transparent and typing begins only when it ends.
                    showDialog.DOFade(0, 0);
                    showText.DOFade(1, 0);

                    //清空字符
                    showText.text = showString;
                    showDialog.DOFade(1, 0.7f).OnComplete(() => { showRoutine = StartCoroutine(updateShow()); });
                }
                else
                {
                    // With no lines, the end of the plot runs at once. The before-fight case does
                    // the same monster grouping and UIHeroPlay hand-off as isNext, with no fade
                    // and without showing this view. Otherwise the tip is sent with no waitTime
                    // and no achievement update.
                    if (isBefore)
                    {
                        DoubtfulArgs doubtful = new DoubtfulArgs();
                        List<int> ids = null;
                        doubtful.MonsterComb = new List<List<int[]>>();
                        for (int i = 0; i < mpDes.fightId.Count; i++)
                        {
                            List<int[]> dXiaoList = new List<int[]>();
                            ids = Saver.monsterFightId(mpDes.fightId[i]);
                            for (int t = 0; t < ids.Count; t++)
                            {
                                int[] data1 = new int[3];
                                data1[0] = ids[t];

                                if (mpDes.monsterLv != null && mpDes.monsterLv.Count != 0)
                                {
                                    data1[1] = mpDes.monsterLv[i];
                                }//0则不填充
                                data1[2] = DataTools.GetAboutHeroDes(ids[t]).m_star;
                                dXiaoList.Add(data1);
                            }
                            doubtful.MonsterComb.Add(dXiaoList);
                        }

                        doubtful.reward = mpDes.Award;
                        doubtful.custom2 = Consts.fight_mapPlot;//质疑力
                        DataTools.saveObjDes = mpDes;
                        //只允许一个界面存在
                        if (!Singleton<Game>.Instance.IsOpenUIheroPlay)
                        {
                            Singleton<Game>.Instance.IsOpenUIheroPlay = true;
                            GameObject triumphui = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
                            triumphui.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                            triumphui.transform.localScale = Vector2.one;
                            triumphui.transform.localPosition = Vector3.zero;
                            SendEvent("EB_Doubtful", doubtful);
                        }
                    }
                    else if (DataTools.saveObjDes.order == Saver.savePlot && !isShowOkMsg)
                    {
                        isShowOkMsg = true;

                        string[] s = new string[] {
                      "此图已经完成，更高难度的地图在等着你！"
                     };//需要填充的内容
                        TipsArgs end = new TipsArgs();
                        end.describe = s;
                        SendEvent("EB_Tips", end);

                    }

                }
                break;
            case "EB_Plot_next":
                if (showRoutine != null)
                {
                    StopCoroutine(showRoutine);
                }
                // Advances to the following line and restarts typing from an empty string.
                nextNum++;
                currString = plotString[nextNum];
                showString = string.Empty;
                //清空字符
                showText.text = showString;
                showRoutine = StartCoroutine(updateShow());
                break;
        }
    }
    void OnDestroy()
    {

        MVC.UnRegisterView(this);
    }
}

/// <summary>
/// Payload of EB_Plot: the lines to show, whether the plot comes before a fight, and the map data
/// used once it ends.
/// </summary>
public class plotData
{
    public List<string> plot;
    public bool isBefore;
    public mapObjDes mapDes;
}
