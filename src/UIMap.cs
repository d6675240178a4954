/*
 * Shows a world map of checkpoint buttons and routes their clicks to either a map-detail panel or
 * a hero-selection panel. Awake builds one button per entry in DataTools.dataMapPosInfo, stores it
 * in `flag` by name, and wires it to NoMapOpen. Show runs on the EB_Map and E_WarMap events: it
 * counts rows in Game.Instance.Create.SQLMap whose mapName is numeric, unlocks numeric checkpoints
 * up to one past that count, and rewires unlocked ones to MapChoose. MapChoose stores the chosen
 * checkpoint in Saver and opens a hero panel, or sends a tip when there are no heroes.
 */
using System.Collections.Generic;
using System.Data;
using System.Text;
using DG.Tweening;
using Mono.Data.Sqlite;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class UIMap : View
{
    public GameObject img_checkpoint;
    public GameObject checkFlag;
    public Transform parentTrans;
    [HideInInspector]
    public int RenWuComIn=0;
    private int aaaa;
    /// <summary>
    /// Map name to checkpoint button, filled once in Awake from another dictionary's keys, so there
    /// are no duplicate keys. Show looks names up here, so every name it uses must have been added.
    /// </summary>
    Dictionary<string, GameObject> flag = new Dictionary<string, GameObject>();
    public override string Name
    {
        get
        {
            return "V_UIMap";
        }
    }
    public void onClickMap()
    {

    }
    /// <summary>
    /// Does the same as onClick: HandleEvent receives the number as a string and passes it to
    /// MapChoose.
    /// </summary>
    public void onClickMap_choose(int mapNum)
    {
        this.SendEvent("EB_Map_choose", mapNum.ToString());
    }
    public void OnClickBack()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
        if (RenWuComIn != 1)
        {
            this.SendEvent("E_OpenLeader", null);
        }
        this.SendEvent("E_RenWuRefresh", null);
        // Reset before the object goes to cacheUtil, so the next open starts in the default mode.
        RenWuComIn = 0;
        Game.Instance.cacheUtil.DelGameObject(PrefabsKey.UIMap, this.gameObject);
    }
    public void onClick(int mapNum)
    {
        this.SendEvent("EB_Map_choose", mapNum.ToString());
    }
    public void onClickMap_Doubtful()
    {
        this.SendEvent("EB_Map_Doubtful", null);
    }
    void Awake()
    {
        MVC.RegisterView(this);
        // Cleared before refilling, so running Awake again does not pile up duplicate ids.
        DataTools.totalCanCorssLockNum.Clear();
        foreach (string realName in DataTools.dataMapPosInfo.Keys)
        {
            GameObject checkpoint = Instantiate(checkFlag);
            checkpoint.GetComponent<Checkpoint>().number.text = DataTools.MapId(realName);
            checkpoint.transform.SetParent(parentTrans);
            checkpoint.transform.localScale = Vector3.one;
            checkpoint.transform.localPosition = DataTools.mapPos(realName);
            checkpoint.SetActive(true);
            // Every checkpoint starts wired to NoMapOpen (locked) until Show replaces the
            // listener.
            checkpoint.GetComponent<Button>().onClick.AddListener(() =>
            {
                NoMapOpen(realName);
            });
            flag.Add(realName, checkpoint);
            string input = realName;
            int newSID = 0;
            // Only names that parse as integers are recorded, and they are stored in normalized
            // form: "07" becomes "7".
            if (int.TryParse(input, out newSID))
            {
                DataTools.totalCanCorssLockNum.Add(newSID.ToString());
            }
        }
    }
    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }
    void Start()
    {
        this.SendEvent("EB_ResAndMoneyUpd", null);
    }
    public void OnClickHelpInfo()
    {
        Game.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject help = PrefabsKey.Load(PrefabsKey.UIHelp);
        help.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
        help.transform.localScale = Vector2.one;
        help.transform.localPosition = Vector2.zero;
        this.SendEvent("E_Help", 11);
        if (!help.activeSelf)
        {
            help.SetActive(true);
        }
    }
    public void Show()
    {
        // Counts SQLMap rows with a numeric mapName. The count decides how far numeric checkpoints
        // unlock.
        int count1 = 0;
        foreach (string index in Game.Instance.Create.SQLMap.Keys)
        {
            string realName = Game.Instance.Create.SQLMap[index].mapName;
            int a;
            if (int.TryParse(Game.Instance.Create.SQLMap[index].mapName, out a))
            {
                count1++;
            }
            else
            {
                if (Game.Instance.Create.SQLMap[index].nextAnimaPlay == 0)
                {
                    // The first Show for a non-numeric map only writes nextAnimaPlay = 1 to its
                    // database row and leaves the button locked. A later Show then unlocks it.
                    Game.Instance.Create.ModifySQL("map", new string[] { "nextAnimaPlay" }, new string[] { "1" }, "name", "=", index);
                }
                else
                {
                    // realName must be a key in flag, or the indexer throws.
                    flag[realName].GetComponent<Checkpoint>().Show(2, realName);
                    // Clearing first drops the NoMapOpen listener from Awake and keeps repeated
                    // Show calls from stacking MapChoose listeners.
                    flag[realName].GetComponent<Button>().onClick.RemoveAllListeners();
                    flag[realName].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        MapChoose(realName);
                    });
                }
            }
        }

        int qqq;
        foreach (var item in flag.Keys)
        {
            if (int.TryParse(item, out qqq))
            {
                // Example: with count1 = 3, checkpoints 1 to 4 unlock, so the one after the last
                // counted map is playable, and 5 and later stay locked.
                if (qqq <= count1 + 1)
                {
                    string realName = item;
                    flag[realName].GetComponent<Checkpoint>().Show(2, realName);
                    flag[realName].GetComponent<Button>().onClick.RemoveAllListeners();
                    flag[realName].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        MapChoose(realName);
                    });
                    // Runs for every unlocked checkpoint, so the map ends up scrolled to the last
                    // unlocked checkpoint the loop visits.
                    parentTrans.position = new Vector3(-DataTools.mapPos(realName).x, 0);
                }
                else
                {
                    // Checkpoints above the limit are rewired to NoMapOpen, which re-locks any
                    // that an earlier Show had unlocked.
                    flag[item].GetComponent<Button>().onClick.RemoveAllListeners();
                    flag[item].GetComponent<Button>().onClick.AddListener(() =>
                    {
                        NoMapOpen(item);
                    });
                }
            }
        }
    }
    /// <summary>
    /// 未选中地图的点击响应
    /// </summary>
    /// <param name="mapNum"></param>
    public void NoMapOpen(string mapNum)
    {
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
        // Set before Init so the detail panel and anything reading Saver see the same checkpoint.
        Saver.Checkpoint = mapNum;
        GameObject mapDetail = PrefabsKey.Load(PrefabsKey.UIMapDetail);
        mapDetail.GetComponent<UIMapDetail>().Init(mapNum);
        if (!mapDetail.activeSelf)
        {
            mapDetail.SetActive(true);
        }
    }
    /// <summary>
    /// 已选中地图的响应
    /// </summary>
    /// <param name="mapNum"></param>
    public void MapChoose(string mapNum)
    {
        // Set even when there are no heroes and only a tip is shown.
        Saver.Checkpoint = mapNum;
        if (Game.Instance.Create.SQLhero.Count > 0)
        {
            // Both branches are the same except for the parent tag, which RenWuComIn selects.
            if (RenWuComIn != 0)
            {
                GameObject mapHero = PrefabsKey.Load(PrefabsKey.UIMapHero);
                mapHero.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
                mapHero.transform.localScale = Vector2.one;
                mapHero.transform.localPosition = Vector3.zero;
                mapHero.GetComponent<UIMapHero>().comIn = 0;
                // Used as a symmetric horizontal inset. offsetMin.x = num and offsetMax.x = -num
                // shrink the panel by num on each side.
                int num = Util.Adapt();
                mapHero.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                mapHero.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);
                this.SendEvent("EB_MapHero", null);
                if (!mapHero.activeSelf)
                {
                    mapHero.SetActive(true);
                }
            }
            else
            {
                GameObject mapHero = PrefabsKey.Load(PrefabsKey.UIMapHero);
                mapHero.transform.SetParent(GameObject.FindGameObjectWithTag("UI").transform);
                mapHero.transform.localScale = Vector2.one;
                mapHero.transform.localPosition = Vector3.zero;
                mapHero.GetComponent<UIMapHero>().comIn = 0;
                int num = Util.Adapt();
                mapHero.GetComponent<RectTransform>().offsetMax = new Vector2(-num, 0);
                mapHero.GetComponent<RectTransform>().offsetMin = new Vector2(num, 0);
                this.SendEvent("EB_MapHero", null);
                if (!mapHero.activeSelf)
                {
                    mapHero.SetActive(true);
                }
            }
        }
        else
        {
            TipsArgs ee = new TipsArgs();
            ee.describe = new string[] { "没有英雄!" };
            this.SendEvent("EB_Tips", ee);
        }
        // Runs whether or not the hero panel opened.
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            this.SendEvent("E_NextGuide", null);
        }
    }
    public override void UnRegisterEvents()
    {
        // These four names must match the cases in HandleEvent and the names added in
        // RegisterEvents.
        AttentionEvents.Remove("EB_Map");
        AttentionEvents.Remove("EB_Map_choose");
        AttentionEvents.Remove("EB_Map_Doubtful");
        AttentionEvents.Remove("E_WarMap");
    }
    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Map");
        AttentionEvents.Add("EB_Map_choose");
        AttentionEvents.Add("EB_Map_Doubtful");
        AttentionEvents.Add("E_WarMap");
    }
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_Map":
                // Both branches play the same sound and call Show, so data and aaaa do not change
                // the result.
                if (data != null || aaaa != 0)
                {
                    Game.Instance.Sound.PlayEffect("town_entry_worldmap");
                    Show();
                }
                else
                //初始教程执行这里
                {
                    Game.Instance.Sound.PlayEffect("town_entry_worldmap");
                    Show();
                }
                break;
            case "EB_Map_choose":
                Game.Instance.Sound.PlayEffect("sfx_button_down");
                // data is cast to string. onClickMap_choose and onClick both send
                // mapNum.ToString(), so the cast holds for those senders.
                MapChoose((string)data);
                break;
            case "EB_Map_Doubtful":
                // Acts only when the hero list is empty. Otherwise the event does nothing here.
                if (Game.Instance.Create.SQLhero.Count == 0)
                {
                    PromptArgs a = new PromptArgs();
                    a.type = 1;
                    a.describe = "没有英雄";
                    this.SendEvent("EB_Prompt", a);
                }
                break;
            case "E_WarMap":
                Show();
                break;

        }
    }
}
