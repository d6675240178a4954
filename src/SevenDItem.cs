/*
 * Builds one activity task row: its description, a cell for each reward, a progress label and a
 * claim button whose enabled state and red dot follow whether the goal is met and not yet claimed.
 * Init stores the activity and starts InitLoad, which waits one frame, lets TaskOk wire the
 * button, then spawns one cell per reward through Type. Each reward slot is an int array read as
 * type, id and count when it has more than two elements, and there are up to four slots. Clicking
 * a cell opens a detail dialog. Clicking the claim button runs OnClickGet, which grants every
 * reward, stores the activity's state as 1, and posts a toast once enough cells have been
 * collected in the shared list.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

/// <summary>
/// Holds the row's Inspector references and two pieces of state: the activity set by Init, and num,
/// the toast threshold that OnClickGet computes and its per-reward overload reads.
/// </summary>
public class SevenDItem : MonoBehaviour
{
    public Text Introduce;
    public Text Num;
    /// <summary>
    /// Parent for the reward cells spawned by the Init* builders; OnDestroy empties it back into
    /// the cache.
    /// </summary>
    public Transform TabViewPoint;
    public Button Btn;
    public Text BtnTxt;
    /// <summary>
    /// Red dot shown only when BtnState enables the claim button; every path that disables the
    /// button also hides it.
    /// </summary>
    public Image redImg;
    private ActivityInfo activity;
    /// <summary>
    /// Number of collected reward cells OnClickGet waits for before posting the toast. It is
    /// assigned only when reward_2, reward_3 or reward_4 is present, so with only reward_1 it keeps
    /// its previous value, 0 on a fresh row, and the toast fires after the first grant.
    /// </summary>
    private int num;
    /// <summary>
    /// The activity must be stored before the coroutine runs, because InitLoad reads the field
    /// rather than taking a parameter.
    /// </summary>
    public void Init(ActivityInfo activity)
    {
        this.activity = activity;
        // All building is deferred to InitLoad, which waits for the end of the frame, so texts,
        // cells and button state appear one frame after Init returns.
        StartCoroutine(InitLoad());
    }
    /// <summary>
    /// Dispatches one reward entry to its cell builder: 1 is a resource, 2 equipment, 3 and 5 both
    /// use the hero piece cell, and 4 the VIP cell. Any other type spawns nothing.
    /// </summary>
    public  void Type(int type,int id , int count)
    {
        switch (type)
        {
            case 1: InitRes(id, count); break;
            case 2: InitEq(id, count); break;
            case 3: InitHeoPice(id, count); break;
            case 4: InitVIP(id, count); break;
            case 5: InitHeoPice(id, count); break;
        }
    }
    /// <summary>
    /// Type 4 reward. VipInfo[id] is only looked up, but an id missing from the table still throws
    /// before the cell is built.
    /// </summary>
    public void InitVIP(int id, int count)
    {
        VipInfo tVipOne = Singleton<Game>.Instance.StaticData.VipInfo[id];
        UIComItemArgs args = new UIComItemArgs();
        args.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
        args.btnNum = Saver.scienceNum(count);
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
        obj.transform.SetParent(TabViewPoint);
        obj.transform.localPosition = Vector3.one;
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        obj.GetComponent<UIComItem>().Init(args);
    }
    public void InitRes(int id, int count)
    {
        // The id indexes the static resource table directly, and its picture field is appended to
        // the Atlas/ folder to find the sprite.
        ResourcesInfo resource = Singleton<Game>.Instance.StaticData.ResourcesInfo[id];
        UIComItemArgs args = new UIComItemArgs();
        args.icon = Resources.Load("Atlas/" + resource.picture, typeof(Sprite)) as Sprite;
        // The colour is stored as text and is parsed only when non-empty, so a blank entry leaves
        // args.color at its default, while non-numeric text makes int.Parse throw.
        if (resource.color != null && !resource.color.Equals(string.Empty))
        {
            args.color = int.Parse(resource.color);
        }
        args.btnNum = Saver.scienceNum(count);
        // Each cell comes from the UIComItem prefab, is parented under TabViewPoint, placed at
        // local (1,1,1) and scaled to 0.8 before UIComItem.Init receives the args.
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
        obj.transform.SetParent(TabViewPoint);
        obj.transform.localPosition = Vector3.one;
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        obj.GetComponent<UIComItem>().Init(args);
        // The lambda captures id and count, so clicking this cell opens the resource detail dialog
        // for exactly this reward.
        obj.GetComponent<Button>().onClick.AddListener(() => { OnClickItemRes(id, count); });
    }
    /// <summary>
    /// Equipment cells also carry star and colour, both taken as ints straight from the equipment
    /// table, alongside the formatted count.
    /// </summary>
    public void InitEq(int id, int count)
    {
        EquipmentInfo equipment = Singleton<Game>.Instance.StaticData.EquipmentInfo[id];
        UIComItemArgs args = new UIComItemArgs();
        args.icon = Resources.Load("Atlas/" + equipment.picture, typeof(Sprite)) as Sprite;
        args.btnNum = Saver.scienceNum(count);
        args.star = equipment.star;
        args.color = equipment.color;
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
        obj.transform.SetParent(TabViewPoint);
        obj.transform.localPosition = Vector3.one;
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        obj.GetComponent<UIComItem>().Init(args);
        obj.GetComponent<Button>().onClick.AddListener(() => { OnClickItemEq(id,count); });
    }
    /// <summary>
    /// Used for both reward types 3 and 5, so both display the HeroesPiecesInfo picture for the id;
    /// at claim time OnClickGet handles the two types separately.
    /// </summary>
    public void InitHeoPice(int id, int count)
    {
        HeroesPiecesInfo chunk = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id];
        UIComItemArgs args = new UIComItemArgs();
        args.icon = Resources.Load("Atals_new/" + chunk.picture, typeof(Sprite)) as Sprite;
        args.btnNum = Saver.scienceNum(count);
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIComItem);
        obj.transform.SetParent(TabViewPoint);
        obj.transform.localPosition = Vector3.one;
        obj.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        obj.GetComponent<UIComItem>().Init(args);
        obj.GetComponent<Button>().onClick.AddListener(() => { OnClickItemHeroPie(id, count); });
    }
    /// <summary>
    /// Detail dialog for a resource cell: a UICenterRes body is initialised with the id and amount,
    /// then wrapped in a 590 by 250 alert dialog. Each object is activated afterwards only if it
    /// came back inactive.
    /// </summary>
    public void OnClickItemRes(int id,int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject mbox = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject res = PrefabsKey.Load(PrefabsKey.UICenterRes);
        res.GetComponent<UIResParticulars>().Init(id, num, 0);
        mbox.GetComponent<UIAlertDialog>().ShowWindow(590f, 250f, "物品信息", res, 0);
        if (!mbox.activeSelf) mbox.SetActive(true);
        if (!res.activeSelf) res.SetActive(true);
    }
    public void OnClickItemEq(int id,int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject mbox = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject res = PrefabsKey.Load(PrefabsKey.UICenterRes);
        // Same flow as OnClickItemRes; only the third argument to UIResParticulars.Init differs,
        // -1 here against 0 for resources.
        res.GetComponent<UIResParticulars>().Init(id, num, -1);
        mbox.GetComponent<UIAlertDialog>().ShowWindow(590f, 250f, "物品信息", res, 0);
        if (!mbox.activeSelf) mbox.SetActive(true);
        if (!res.activeSelf) res.SetActive(true);
    }
    /// <summary>
    /// Hero piece details use a taller 350 dialog and a UIHeroPieParticulars body, which takes a
    /// piece args object built from the id and count rather than the raw pair.
    /// </summary>
    public void OnClickItemHeroPie(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SQLBackPack_HeroesPiecesArgs args = new SQLBackPack_HeroesPiecesArgs();
        args.ID = id;
        args.num = num;
        GameObject mbox = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject res = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        res.GetComponent<UIHeroPieParticulars>().OnLineInit(args, num);
        mbox.GetComponent<UIAlertDialog>().ShowWindow(590f, 350f, "物品信息", res, 0);
        if (!mbox.activeSelf) mbox.SetActive(true);
        if (!res.activeSelf) res.SetActive(true);
    }
    /// <summary>
    /// Sets the claim button from activity.type. Each of types 1 to 19 first replaces all click
    /// listeners with one OnClickGet bound to this activity and boxList, so repeated calls never
    /// stack handlers. The goal test then either hands off to BtnState or disables the button and
    /// hides the red dot. Type 20 and unlisted types change nothing, leaving the button as the
    /// prefab set it.
    /// </summary>
    public void TaskOk(ActivityInfo activity, List<UIComItemArgs> boxList)
    {
        switch (activity.type)
        {
            case 1:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    // Type 1 compares the saved EnterNum counter, default 1, with a requirement of
                    // 1 to 7, so requirement 1 always reaches BtnState. For example, EnterNum 3
                    // with requirement 5 disables the button. Num is not written for this type,
                    // and a requirement outside 1 to 7 leaves the button untouched after the
                    // listener swap.
                    switch (activity.requirement)
                    {
                        case 1: BtnState(activity); break;
                        case 2: if (PlayerPrefs.GetInt("EnterNum", 1) >= 2) BtnState(activity); else { Btn.interactable = false; redImg.gameObject.SetActive(false); } break;
                        case 3: if (PlayerPrefs.GetInt("EnterNum", 1) >= 3) BtnState(activity); else { Btn.interactable = false; redImg.gameObject.SetActive(false); } break;
                        case 4: if (PlayerPrefs.GetInt("EnterNum", 1) >= 4) BtnState(activity); else { Btn.interactable = false; redImg.gameObject.SetActive(false); } break;
                        case 5: if (PlayerPrefs.GetInt("EnterNum", 1) >= 5) BtnState(activity); else { Btn.interactable = false; redImg.gameObject.SetActive(false); } break;
                        case 6: if (PlayerPrefs.GetInt("EnterNum", 1) >= 6) BtnState(activity); else { Btn.interactable = false; redImg.gameObject.SetActive(false); } break;
                        case 7: if (PlayerPrefs.GetInt("EnterNum", 1) >= 7) BtnState(activity); else { Btn.interactable = false; redImg.gameObject.SetActive(false); } break;
                    }
                }
                break;
            case 2:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity,boxList); });
                    // Counter goals need both an entry for activity.id in SQLSevenActivityState
                    // and the counter on SQLSevenActivity[1] reaching the target. That ContainsKey
                    // check also guards BtnState, which reads the entry without checking.
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].studySkill >= activity.requirement)
                    {
                        // When met, the label shows the target twice in green, so a count of 7
                        // against a target of 5 reads (5/5). When unmet, it shows the raw count,
                        // such as (3/5).
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].studySkill + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 3:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].upgradeHero >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].upgradeHero  + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 4:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    // Type 4 takes its target from requirement1 instead of requirement, for both
                    // the test and the label.
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].comeHero >= activity.requirement1)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement1 + "/" + activity.requirement1 + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].comeHero +"/" + activity.requirement1 + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 5:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].getGold >=activity.requirement )
                    {
                        Num.text = "(<color=#00FF02FF>" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].getGold + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 6:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].tanSuoBox >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].tanSuoBox + "/"  + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 7:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id)&& Singleton<Game>.Instance.Create.SQLSevenActivity[1].xunBaoChallengs >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].xunBaoChallengs + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 8:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    // Office level comes from PlayerPrefs with default 1, and no record check
                    // precedes BtnState. BtnState still reads SQLSevenActivityState for
                    // activity.id, so that entry has to exist when the goal is met.
                    if (PlayerPrefs.GetInt("OfficeLv", 1) >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + PlayerPrefs.GetInt("OfficeLv", 1) + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 9:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    // For type 9, requirement selects which counter is tested (1 for makeEq, 5 for
                    // blacksmithShop) and requirement1 holds the target. Any other requirement
                    // value leaves the button untouched after the listener swap.
                    if (activity.requirement == 1)
                    {
                        if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].makeEq >= activity.requirement1)
                        {
                            Num.text = "<color=#00FF02FF>(" + activity.requirement1 + "/" + activity.requirement1 + ")</color>";
                            BtnState(activity);
                        }
                        else
                        {
                            Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].makeEq  + "/" + activity.requirement1 + ")";
                            Btn.interactable = false;
                            redImg.gameObject.SetActive(false);
                        }
                    }
                    if (activity.requirement ==5){
                        if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].blacksmithShop >= activity.requirement1)
                        {
                            Num.text = "<color=#00FF02FF>(" + activity.requirement1 + "/" + activity.requirement1 + ")</color>";
                            BtnState(activity);
                        }
                        else
                        {
                            Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].blacksmithShop + "/" + activity.requirement1 + ")";
                            Btn.interactable = false;
                            redImg.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case 10:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].mapOccupyMine >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].mapOccupyMine + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 11:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].altarHero >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].altarHero + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 12:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    // Type 12 follows the same scheme: requirement 3 tests haveHero and 4 tests
                    // haveFourLvHero, both against requirement1.
                    if (activity.requirement == 3)
                    {
                        if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].haveHero >= activity.requirement1)
                        {
                            Num.text = "<color=#00FF02FF>(" + activity.requirement1 + "/" + activity.requirement1 + ")</color>";
                            BtnState(activity);
                        }
                        else
                        {
                            Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].haveHero  + "/" + activity.requirement1 + ")";
                            Btn.interactable = false;
                            redImg.gameObject.SetActive(false);
                        }
                    }
                    if (activity.requirement == 4)
                    {
                        if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].haveFourLvHero >= activity.requirement1)
                        {
                            Num.text = "<color=#00FF02FF>(" + activity.requirement1 + "/" + activity.requirement1 + ")</color>";
                            BtnState(activity);
                        }
                        else
                        {
                            Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].haveFourLvHero + "/" + activity.requirement1 + ")";
                            Btn.interactable = false;
                            redImg.gameObject.SetActive(false);
                        }
                    }
                }
                break;
            case 13:
                {
                     Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].deblockingMap >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].deblockingMap + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 14:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    // The key concatenates "BuildLV" and 3 into BuildLV3 with default 0, so a
                    // fresh save shows (0/requirement) and stays disabled for any positive
                    // requirement.
                    if (PlayerPrefs.GetInt("BuildLV" + 3, 0) >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + PlayerPrefs.GetInt("BuildLV" + 3, 0) + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 15:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].mapEncamp >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].mapEncamp + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 16:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].luckyRoulette >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].luckyRoulette + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 17:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].consumeDiamond >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].consumeDiamond + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 18:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    // Type 18 tests the saved S_Trial value, default 1, with no activity record
                    // check before BtnState.
                    if (PlayerPrefs.GetInt("S_Trial", 1) >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].siLianLayer + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 19:
                {
                    Btn.onClick.RemoveAllListeners();
                    Btn.onClick.AddListener(() => { OnClickGet(activity, boxList); });
                    if (Singleton<Game>.Instance.Create.SQLSevenActivityState.ContainsKey(activity.id) && Singleton<Game>.Instance.Create.SQLSevenActivity[1].treasureMap >= activity.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + activity.requirement + "/" + activity.requirement + ")</color>";
                        BtnState(activity);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLSevenActivity[1].treasureMap + "/" + activity.requirement + ")";
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                break;
            case 20:
                {
                    break;
                }
        }
    }
    /// <summary>
    /// Enables the button and red dot only while the stored state for activity.id is 0; any other
    /// value is treated as claimed and gets the claimed label. The entry is read without a
    /// ContainsKey check, so it must exist whenever this is called.
    /// </summary>
    public void BtnState(ActivityInfo activity)
    {
        if (Singleton<Game>.Instance.Create.SQLSevenActivityState[activity.id].state == 0)
        {
            Btn.interactable = true;
            redImg.gameObject.SetActive(true);
        }
        else
        {
            BtnTxt.text = "已领取";
            Btn.interactable = false;
            redImg.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Claims every reward of the activity. num is computed first because each per-reward call
    /// compares boxList.Count against it. Rewards are granted in slot order 1 to 4, then the
    /// SevenActivityState row for this id gets State 1, the button takes the claimed look, and
    /// EVENT_UPdActivityState is sent with no payload.
    /// </summary>
    public void OnClickGet(ActivityInfo activity,List<UIComItemArgs> boxList)
    {
        // Later checks overwrite earlier ones, so num ends as the index of the last present slot
        // among 2 to 4. For example, slots 1, 2 and 3 present give num 3.
        if (activity.reward_2.Length > 2) num = 2;
        if (activity.reward_3.Length > 2) num = 3;
        if (activity.reward_4.Length > 2) num = 4;
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        // Each reward array holds type, id and count, but the overload takes the id first, so
        // elements 1, 0 and 2 are passed in that order.
        if (activity.reward_1.Length > 2) OnClickGet(activity.reward_1[1], activity.reward_1[0], activity.reward_1[2],boxList);
        if (activity.reward_2.Length > 2) OnClickGet(activity.reward_2[1], activity.reward_2[0], activity.reward_2[2], boxList);
        if (activity.reward_3.Length > 2) OnClickGet(activity.reward_3[1], activity.reward_3[0], activity.reward_3[2], boxList);
        if (activity.reward_4.Length > 2) OnClickGet(activity.reward_4[1], activity.reward_4[0], activity.reward_4[2], boxList);
        // The call is shaped as column names, matching values, then key column, operator and key
        // value, all as strings, here setting State to 1 where ID equals activity.id.
        Singleton<Game>.Instance.Create.ModifySQL("SevenActivityState", new string[] { "State" }, new string[] { "1" }, "ID", "=", string.Empty + activity.id);
        Btn.interactable = false ;
        BtnTxt.text = "已领取";
        redImg.gameObject.SetActive(false);
        MVC.SendEvent("EVENT_UPdActivityState",null);
    }
    /// <summary>
    /// Grants one reward and builds its toast cell, then appends that cell to boxList. boxList is
    /// shared by every grant of the claim, so the toast fires on the grant that brings the count up
    /// to num.
    /// </summary>
    public void OnClickGet(int resId, int type, int resNum,List<UIComItemArgs> boxList)
    {
        UIComItemArgs args = new UIComItemArgs();
        switch (type)
        {
            case 1:
                args.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                args.btnNum = Saver.scienceNum(resNum);
                if (Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].color != null && !Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].color.Equals(string.Empty))
                {
                    args.color = int.Parse(Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].color);
                }
                // The resource is granted by sending E_ReduceResource keyed by the resource's
                // englishName with the amount negated, so a count of 500 goes out as -500,
                // together with id -1 and an empty event name.
                ReduceResourceArgs resourcesArgs = new ReduceResourceArgs() { id = -1, eventName = string.Empty };
                resourcesArgs.resNum = new Dictionary<string, int>();
                resourcesArgs.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].englishName, -resNum);
                MVC.SendEvent("E_ReduceResource", resourcesArgs);
                break;
            case 2:
                args.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                args.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].color;
                args.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].star;
                args.btnNum = resNum.ToString();
                // The equipment row is read from SQLequipment at index resId, and its stored ID is
                // the key updated. The new Num is the cached num plus the reward count, so 2 held
                // plus 3 granted writes 5.
                int id = Singleton<Game>.Instance.Create.SQLequipment[resId].ID;
                Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "Num" }, new string[] { string.Empty + (Singleton<Game>.Instance.Create.SQLequipment[resId].num + resNum) }, "ID", "=", string.Empty + id);
                break;
            case 3:
                // Type 3 takes its picture and star from DataTools.GetAboutHeroDes for resId and
                // uses the hero icon folder, unlike the hero piece cell shown in the row.
                args.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                args.btnNum = resNum.ToString();
                args.star = DataTools.GetAboutHeroDes(resId).m_star;
                // The cached SureHeroesPieces list is read at resId - 1 while the row is updated
                // by ID = resId, so list position must sit one below the ID. The written num is
                // the cached value plus resNum.
                Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { string.Empty + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[resId-1].num + resNum) }, "ID", "=", string.Empty + resId );
                break;
            case 4:
                args.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                args.btnNum = Saver.scienceNum(resNum);
                // VIP rewards go through Util.AddVipExp with the raw count; the cell shows the
                // count formatted by Saver.scienceNum.
                Util.AddVipExp(resNum);
                break;
            case 5:
                args.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[resId].picture, typeof(Sprite)) as Sprite;
                args.btnNum = resNum.ToString();
                // Same offset rule as type 3: the HeroesPieces list is read at resId - 1 and the
                // row with ID resId is written with the cached num plus resNum.
                Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { string.Empty + (Singleton<Game>.Instance.Create.SQLHeroesPieces[resId - 1].num + resNum) }, "ID", "=", string.Empty + resId);
                break;
        }
        // Types outside 1 to 5 skip the switch but still add an args entry with no icon, and that
        // entry counts towards num.
        boxList.Add(args);
        // With num 3 the toast is sent after the third grant. With num 0 it is sent after every
        // grant, each time carrying the whole list so far.
        if (boxList.Count >= num)
        {
            ToastArgs argss = new ToastArgs() { text = "领取成功", args = boxList };
            MVC.SendEvent("EB_NEWTips", argss);
        }
    }
    /// <summary>
    /// Returns spawned cells to the cache through DelGameObject, always taking child 0; the loop
    /// ends only if DelGameObject detaches that child from TabViewPoint.
    /// </summary>
    void OnDestroy()
    {
        while (TabViewPoint.childCount > 0)
        {
            Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, TabViewPoint.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// Runs one frame after Init. The boxList created here is captured by the claim listener that
    /// TaskOk attaches, so every grant of a claim appends to this same list.
    /// </summary>
    IEnumerator InitLoad()
    {
        yield return new WaitForEndOfFrame();
        List<UIComItemArgs> boxList = new List<UIComItemArgs>();
        // TaskOk runs before the reward cells are spawned, since the button state does not depend
        // on them.
        TaskOk(activity, boxList);
        Introduce.text = activity.desc;
        // Slots with two or fewer elements are skipped, so a row shows zero to four reward cells,
        // in slot order.
        if (activity.reward_1.Length > 2) Type(activity.reward_1[0], activity.reward_1[1], activity.reward_1[2]);
        if (activity.reward_2.Length > 2) Type(activity.reward_2[0], activity.reward_2[1], activity.reward_2[2]);
        if (activity.reward_3.Length > 2) Type(activity.reward_3[0], activity.reward_3[1], activity.reward_3[2]);
        if (activity.reward_4.Length > 2) Type(activity.reward_4[0], activity.reward_4[1], activity.reward_4[2]);
    }
}
