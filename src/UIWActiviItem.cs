/*
 * Builds one row of an activity list from a GeneralActivitiesInfo record and lets the player claim
 * or buy its rewards. Init records each reward triple in three parallel lists and spawns an icon
 * tile per reward. It then sets up the main button by activity type: either a diamond-priced gift
 * pack, or a progress goal whose counter is read from the SQLActivity[1] record on the shared Game
 * singleton. The claim handlers walk the parallel lists in order and pass each entry to
 * OnClickGet, which writes the reward to the game's SQL tables or events and collects display
 * args; once the collected count equals the list length, one toast shows every reward. Init must
 * run before any click, because the handlers read the lists it fills.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Object = UnityEngine.Object;

public class UIWActiviItem : MonoBehaviour
{
    public Text TxtTitle;
    /// <summary>
    /// Progress counter for types 3 and 4. It shows plain "(current/required)" text, or green rich
    /// text showing required/required once the goal is met.
    /// </summary>
    public Text Num;
    /// <summary>
    /// Price, TxtNum and ImgLine are switched on only for the gift-pack type 2. TxtNum shows
    /// requirement, while the amount actually charged is requirement1, shown in BtnNum.
    /// </summary>
    public Transform Price;
    public Text TxtNum;
    public Image IconImg;
    public Transform ImgLine;
    /// <summary>
    /// Parent transform for every reward tile created by the Init* methods.
    /// </summary>
    public Transform TabViewPoint;
    public Button Btn;

    /// <summary>
    /// Diamond icon next to the button price; shown for type 2 and hidden for types 3 and 4.
    /// </summary>
    public Image iconImg;
    public Text BtnNum;
    /// <summary>
    /// Set to the claimed text by BtnState and by the claim handlers once the activity's state is
    /// non-zero or has just been claimed.
    /// </summary>
    public Text TxtFinish;
    /// <summary>
    /// Red marker that only BtnState lights, when the activity is claimable and BtnState was called
    /// with type 0; every other path hides it.
    /// </summary>
    public Image redImg;

    /// <summary>
    /// Not set in this class. When true, the final combined toast in OnClickGet uses the purchase
    /// text instead of the claim text.
    /// </summary>
    public bool isGift = false;

    /// <summary>
    /// Countdown label, activated and filled only for gift packs.
    /// </summary>
    public Text time;


    /// <summary>
    /// Parallel lists: index i holds the reward id, type code and amount of the i-th usable reward
    /// slot, in slot order 1 to 5. Init only appends and nothing here clears them, so a second Init
    /// on the same item adds the rewards again. OnClickGet compares its running result count with
    /// ID.Count to find the last reward.
    /// </summary>
    private List<int> ID = new List<int>();
    private List<int> TYPE = new List<int>();
    private List<int> NUM = new List<int>();


    /// <summary>
    /// Fills the title, reward tiles and reward lists, then sets up the button for the activity
    /// type. Each reward_N array is read as [type, id, amount]; arrays of length 3 or more are used
    /// and shorter ones skipped. For example, reward_2 = {1, 5, 100} draws a tile via Type(1, 5,
    /// 100) and appends 5, 1 and 100 to ID, TYPE and NUM. A type other than 2, 3 or 4 leaves the
    /// button untouched.
    /// </summary>
    public void Init(GeneralActivitiesInfo General)
    {

        TxtTitle.text = General.desc;

        // The reward is recorded in the lists even when Type has no case for its code and draws no
        // tile.
        if (General.reward_1.Length >2)
        {
            Type(General.reward_1[0], General.reward_1[1], General.reward_1[2]);
            ID.Add(General.reward_1[1]);
            TYPE.Add(General.reward_1[0]);
            NUM.Add(General.reward_1[2]);
        }
        if (General.reward_2.Length >2)
        {
            Type(General.reward_2[0], General.reward_2[1], General.reward_2[2]);
            ID.Add(General.reward_2[1]);
            TYPE.Add(General.reward_2[0]);
            NUM.Add(General.reward_2[2]);
        }
        if (General.reward_3.Length > 2)
        {

            Type(General.reward_3[0], General.reward_3[1], General.reward_3[2]);
            ID.Add(General.reward_3[1]);
            TYPE.Add(General.reward_3[0]);
            NUM.Add(General.reward_3[2]);
        }
        if (General.reward_4.Length >2)
        {
            Type(General.reward_4[0], General.reward_4[1], General.reward_4[2]);
            ID.Add(General.reward_4[1]);
            TYPE.Add(General.reward_4[0]);
            NUM.Add(General.reward_4[2]);
        }
        if (General.reward_5.Length >2)
        {
            Type(General.reward_5[0], General.reward_5[1], General.reward_5[2]);
            ID.Add(General.reward_5[1]);
            TYPE.Add(General.reward_5[0]);
            NUM.Add(General.reward_5[2]);
        }


        switch (General.type)
        {
            case 2://礼包
                Price.gameObject.SetActive(true);
                TxtNum.text = General.requirement.ToString();
                ImgLine.gameObject.SetActive(true);
                iconImg.gameObject.SetActive(true);//钻石
                BtnNum.text = General.requirement1.ToString();


                // The gift-pack end time comes from the "endTime" preference, stored as
                // '|'-separated fields with the time in the first one. If the key is absent,
                // GetString returns an empty string and long.Parse throws, so the preference must
                // be set before a gift pack is shown.
                string str = PlayerPrefs.GetString("endTime");

                string[] strr = str.Split('|');

                long heroUpdateTime = long.Parse(strr[0]);
                time.gameObject.SetActive(true);
                time.text = TimeToStr(heroUpdateTime);

                // Clearing runtime listeners first keeps a re-initialised row from firing several
                // handlers per click. Listeners assigned in the Inspector are not removed by
                // RemoveAllListeners.
                Btn.onClick.RemoveAllListeners();
                // The lambda captures General, so the click buys this exact record with
                // requirement1 as the diamond price.
                Btn.onClick.AddListener(() =>
                {
                    OnClickBag(General.requirement1,General);
                });
                // Type 1 makes BtnState keep the red marker off even when the pack can be bought.
                // This call indexes SQLAtivittyState without a ContainsKey check, so a row for
                // General.id must exist.
                BtnState(General, 1);

                break;
            case 3://召唤 
              
            
                Price.gameObject.SetActive(false);
                iconImg.gameObject.SetActive(false);
                TxtFinish.gameObject.SetActive(true);

                // The listener is attached in both branches below; when the goal is unmet the
                // button is made non-interactable, which blocks the click.
                Btn.onClick.RemoveAllListeners();
                Btn.onClick.AddListener(() =>
                {
                    OnClickCallHero(General);
                });
#region
                // Integer division picks the counter: ids 300 to 399 compare fourHero against
                // requirement, and any other id goes to ZhaoHuan, which compares fiveHero. For
                // example, 305 / 100 = 3 uses fourHero, while 512 / 100 = 5 uses fiveHero.
                if (General.id / 100==3)
                {
                  
                    // Claimable only when a state row exists and the counter reaches requirement.
                    // With requirement 10, a counter of 12 shows a green (10/10) and leaves the
                    // button to BtnState; a counter of 7 shows (7/10) and disables the button.
                    if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id)&&Singleton<Game>.Instance.Create.SQLActivity[1].fourHero >= General.requirement)
                    {
                        Num.text = "<color=#00FF02FF>(" + General.requirement + "/" + General.requirement + ")</color>";
                        BtnState(General, 0);
                    }
                    else
                    {
                        Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHero + "/" + General.requirement + ")";
                       
                        Btn.interactable = false;
                        redImg.gameObject.SetActive(false);
                    }
                }
                else
                {
                    ZhaoHuan(General);
                }
#endregion
                break;
            case 4:
                Price.gameObject.SetActive(false);
                iconImg.gameObject.SetActive(false);
                TxtFinish.gameObject.SetActive(true);
                // The hundreds group of the id selects one of four ShenJiang methods, and the last
                // digit then selects the counter inside it. Ids whose group is not 4, 7, 10 or 13
                // get no listener and no progress text.
                switch (General.id / 100)
                {
                    case 4:
                        ShenJiang1(General);//关卡
                        break;
                    case 7:
                        ShenJiang2(General);
                        break;
                    case 10:
                        ShenJiang3(General);
                        break;
                    case 13:
                        ShenJiang4(General);//8-8
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Same check as the id group 3 branch in Init, but against the fiveHero counter. A met goal
    /// hands the button and marker to BtnState; an unmet goal disables the button and hides the
    /// marker.
    /// </summary>
    private void ZhaoHuan(GeneralActivitiesInfo General)
    {
        if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHero >= General.requirement)
        {
            Num.text = "<color=#00FF02FF>(" + General.requirement + "/" + General.requirement + ")</color>";
            BtnState(General, 0);
        }
        else
        {
            Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHero + "/" + General.requirement + ")";
            Btn.interactable = false;
            redImg.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Attaches the claim listener, then picks a counter with General.id % 10. Digits 1 to 4 each
    /// map to one SQLActivity[1] field, compared against requirement1 rather than requirement. For
    /// id 402, 402 % 10 = 2 uses fourHeroSiShi. Any other last digit leaves Num and the button
    /// state as they were, with the listener still attached.
    /// </summary>
    private void ShenJiang1(GeneralActivitiesInfo General)
    {
        
        Btn.onClick.RemoveAllListeners();
        Btn.onClick.AddListener(() =>
        { 
            OnClickHeroCome(General);
        }); 
        switch (General.id % 10)
    {   
        case 1:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroFenHuo >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroFenHuo + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 2:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroSiShi >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroSiShi + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 3:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHuanYing >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHuanYing + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 4:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHeiAn >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHeiAn + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
    }
    }

    /// <summary>
    /// Same layout as ShenJiang1 for id group 7, with its own four counters chosen by the last
    /// digit of the id.
    /// </summary>
    private void ShenJiang2(GeneralActivitiesInfo General)
    {

        Btn.onClick.RemoveAllListeners();
        Btn.onClick.AddListener(() =>
        {
            OnClickHeroCome(General);
        }); 
        switch (General.id % 10)
    {
        case 1:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroChongShengMo >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroChongShengMo + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 2:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroNvWuShen >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroNvWuShen + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 3:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroAnHuo >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroAnHuo + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 4:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroYuZhi >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroYuZhi + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
    }
    }
    /// <summary>
    /// Same layout as ShenJiang1 for id group 10, with its own four counters chosen by the last
    /// digit of the id.
    /// </summary>
    private void ShenJiang3(GeneralActivitiesInfo General)
    {
        Btn.onClick.RemoveAllListeners();
        Btn.onClick.AddListener(() =>
        {
            OnClickHeroCome(General);
        }); 
        switch (General.id % 10)
    {
        case 1:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroLongGu >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroLongGu + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 2:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroJiBing >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroJiBing + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 3:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroGuiShu >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroGuiShu + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 4:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroAnZhi >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroAnZhi + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
    }
    }
    /// <summary>
    /// Same layout as ShenJiang1 for id group 13. For example, id 1303 gives 1303 % 10 = 3 and
    /// compares fiveHeroBingShuang against requirement1.
    /// </summary>
    private void ShenJiang4(GeneralActivitiesInfo General)
    {
        Btn.onClick.RemoveAllListeners();
        Btn.onClick.AddListener(() =>
        {
            OnClickHeroCome(General);
        });

        switch (General.id % 10)
    {
        case 1:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroKuangBao >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroKuangBao + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 2:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroJiHun >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fourHeroJiHun + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 3:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroBingShuang >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroBingShuang + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
        case 4:
            if (Singleton<Game>.Instance.Create.SQLAtivittyState.ContainsKey(General.id) && Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHeiAnXingZhe >= General.requirement1)
            {
                Num.text = "<color=#00FF02FF>(" + General.requirement1 + "/" + General.requirement1 + ")</color>";
                BtnState(General, 0);
            }
            else
            {
                Num.text = "(" + Singleton<Game>.Instance.Create.SQLActivity[1].fiveHeroHeiAnXingZhe + "/" + General.requirement1 + ")";
                Btn.interactable = false;
                redImg.gameObject.SetActive(false);
            }
            break;
    }
    }

    /// <summary>
    /// 按钮状态
    /// </summary>
    /// <param name="General"></param>
    /// <param name="type"></param>
    public void BtnState(GeneralActivitiesInfo General, int type = 0)
    {
       
        // Reads the stored claim state for the activity: 0 means unclaimed and makes the button
        // clickable, and any other value means already claimed. The key is indexed directly, so
        // the caller must make sure it exists.
        if (Singleton<Game>.Instance.Create.SQLAtivittyState[General.id].state == 0)
        {
        
            Btn.interactable = true;
            // Type 0, the default used by the progress goals, lights the red marker; a non-zero
            // type, used by the gift pack, keeps it off.
            if (type != 0)
            {
                redImg.gameObject.SetActive(false);
            }
            else
            {
              
                redImg.gameObject.SetActive(true);
            }
        }
        else
        {
            Btn.interactable = false;
            TxtFinish.text = "已领取";
            redImg.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 奖励类型 1资源2装备3碎片4VIP经验5兽魂石碎片6
    /// </summary>
    /// <param name="type"></param>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void Type(int type, int id, int count)
    {
        // Type 5 reuses the hero-piece tile, so soul pieces are also looked up in
        // HeroesPiecesInfo; code 6 is handled as a map. Unknown codes draw nothing.
        switch (type)
        {
            case (int)AwardType.Res:
                InitRes(id, count);
                break;
            case (int)AwardType.Eq:
                InitEq(id, count);
                break;
            case (int)AwardType.HeoPice:
                InitHeoPice(id, count);
                break;
            case (int)AwardType.VIPEP:
                InitVipExp(count);
                break;
            case (int)AwardType.Soul:
                InitHeoPice(id, count);
                break;
            case 6:
                InitMap(id, count);
                break;
        }
    }

    /// <summary>
    /// Scans every ResourcesInfo entry and compares its id field, not the dictionary key, with the
    /// reward id. Each match gets its own tile, and no match draws nothing.
    /// </summary>
    public void InitRes(int id, int count)
    {
        foreach (var resId in Singleton<Game>.Instance.StaticData.ResourcesInfo.Keys)
        {
			ResourcesInfo res = Singleton<Game>.Instance.StaticData.ResourcesInfo [resId];
            if (id == res.id)
            {
                UIComItemArgs comArgs = new UIComItemArgs();
                // Resources.Load returns null for a missing path, which leaves the tile without an
                // icon.
                comArgs.icon = Resources.Load("Atlas/" + res.picture, typeof(Sprite)) as Sprite;

                // The color is stored as text and parsed only when non-empty; a non-numeric value
                // makes int.Parse throw.
                if (res.color != null && !res.color.Equals(string.Empty))
                {
                    comArgs.color = int.Parse(res.color);
                }
               
                comArgs.btnNum = Saver.scienceNum(count);
                GameObject comItem = PrefabsKey.Load(PrefabsKey.UIComItem);//UIComItem
                // Local position and scale are set after parenting, so they are relative to
                // TabViewPoint: every tile is placed at (1,1,1) and drawn at 80 percent size.
                comItem.transform.SetParent(TabViewPoint);
                comItem.transform.localPosition = Vector3.one;
                comItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                comItem.GetComponent<UIComItem>().Init(comArgs);
                // The captured id and count open the resource detail dialog for this reward.
                comItem.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItemRes(id, count);
                });
                if (!comItem.activeSelf)
                {
                    comItem.SetActive(true);  
                }
            }
        }
    }
    /// <summary>
    /// Same scan as InitRes, over EquipmentInfo, which also passes the item's star count and color
    /// to the tile.
    /// </summary>
    public void InitEq(int id, int count)
    {
		foreach (var eqid in Singleton<Game>.Instance.StaticData.EquipmentInfo.Keys)
        {
			EquipmentInfo equipment = Singleton<Game>.Instance.StaticData.EquipmentInfo [eqid];
            if (id == equipment.id)
            {
                UIComItemArgs comArgs = new UIComItemArgs();
                comArgs.icon = Resources.Load("Atlas/" + equipment.picture, typeof(Sprite)) as Sprite;
                comArgs.btnNum = Saver.scienceNum(count);
                comArgs.star = equipment.star;
                comArgs.color = equipment.color;
                GameObject comItem = PrefabsKey.Load(PrefabsKey.UIComItem);//UIComItem
                comItem.transform.SetParent(TabViewPoint);
                comItem.transform.localPosition = Vector3.one;
                comItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                comItem.GetComponent<UIComItem>().Init(comArgs);
                comItem.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItemEq(id, count);
                });
                if (!comItem.activeSelf)
                {
                    comItem.SetActive(true);  
                }
            }
        }
    }

    /// <summary>
    /// Hero pieces and soul pieces share this path; their icons load from the Atals_new folder
    /// instead of Atlas.
    /// </summary>
    public void InitHeoPice(int id, int count)
    {
		foreach (var herId in Singleton<Game>.Instance.StaticData.HeroesPiecesInfo.Keys)
        {
			HeroesPiecesInfo heroPice = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo [herId];
            if (id == heroPice.id)
            {
                UIComItemArgs comArgs = new UIComItemArgs();
                comArgs.icon = Resources.Load("Atals_new/" + heroPice.picture, typeof(Sprite)) as Sprite;
                comArgs.btnNum = Saver.scienceNum(count);
                GameObject comItem = PrefabsKey.Load(PrefabsKey.UIComItem);//UIComItem
                comItem.transform.SetParent(TabViewPoint);
                comItem.transform.localPosition = Vector3.one;
                comItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                comItem.GetComponent<UIComItem>().Init(comArgs);
                comItem.GetComponent<Button>().onClick.AddListener(() =>
                {
                    OnClickItemHeroPie(id, count);
                });
                if (!comItem.activeSelf)
                {
                    comItem.SetActive(true);  
                }
            }
        }
    }

    /// <summary>
    /// Always draws one tile with the fixed VIP experience icon. It gets no click listener, so
    /// tapping it opens no dialog.
    /// </summary>
    private void InitVipExp(int count)
    {
        UIComItemArgs comArgs = new UIComItemArgs();
        comArgs.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
        comArgs.btnNum = Saver.scienceNum(count);
        GameObject comItem = PrefabsKey.Load(PrefabsKey.UIComItem);
        comItem.transform.SetParent(TabViewPoint);
        comItem.transform.localPosition = Vector3.one;
        comItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        comItem.GetComponent<UIComItem>().Init(comArgs);
        if (!comItem.activeSelf)
        {
            comItem.SetActive(true);
        }
    }

    /// <summary>
    /// 初始化地图
    /// </summary>
    /// <param name="id"></param>
    /// <param name="count"></param>
    public void InitMap(int id, int count)
    {
        UIComItemArgs comArgs = new UIComItemArgs();
        // The map id is appended to the icon path, so id 3 loads Atals_new/UIShop/shop_icon_map_3.
        comArgs.icon = Resources.Load("Atals_new/UIShop/shop_icon_map_" + id, typeof(Sprite)) as Sprite;
        comArgs.btnNum = Saver.scienceNum(count);
        GameObject comItem = PrefabsKey.Load(PrefabsKey.UIComItem);
        comItem.transform.SetParent(TabViewPoint);
        comItem.transform.localPosition = Vector3.one;
        comItem.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        comItem.GetComponent<UIComItem>().Init(comArgs);
        comItem.GetComponent<Button>().onClick.AddListener(() =>
        {
            OnClickItemMap(id);
        });
        if (!comItem.activeSelf)
        {
            comItem.SetActive(true);
        }
    }
    /// <summary>
    /// Each detail handler plays the button sound, loads a dialog and a content prefab, initialises
    /// the content, and passes it to ShowWindow with a size and the item-info title. The map dialog
    /// uses height 200.
    /// </summary>
    public void OnClickItemMap(int id)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject resAlertBox = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject comItemPar = PrefabsKey.Load(PrefabsKey.MapAlert);
        comItemPar.GetComponent<MapAlert>().Init(id);
        resAlertBox.GetComponent<UIAlertDialog>().ShowWindow(590, 200, "物品信息", comItemPar);
        if (!resAlertBox.activeSelf)
        {
            resAlertBox.SetActive(true);  
        }
        if (!comItemPar.activeSelf)
        {
            comItemPar.SetActive(true);  
        }
    }
    /// <summary>
    /// Resource and equipment details share UICenterRes and UIResParticulars; they differ only in
    /// the third Init argument, 0 here and -1 in OnClickItemEq.
    /// </summary>
    public void OnClickItemRes(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject resAlertBox = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject comItemPar = PrefabsKey.Load(PrefabsKey.UICenterRes);
        comItemPar.GetComponent<UIResParticulars>().Init(id, num, 0);
        resAlertBox.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", comItemPar);
        if (!resAlertBox.activeSelf)
        {
            resAlertBox.SetActive(true);  
        }
        if (!comItemPar.activeSelf)
        {
            comItemPar.SetActive(true);  
        }
    }
    public void OnClickItemEq(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject resAlertBox = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject comItemPar = PrefabsKey.Load(PrefabsKey.UICenterRes);
        comItemPar.GetComponent<UIResParticulars>().Init(id, num, -1);
        resAlertBox.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "物品信息", comItemPar);
        if (!resAlertBox.activeSelf)
        {
            resAlertBox.SetActive(true);  
        }
        if (!comItemPar.activeSelf)
        {
            comItemPar.SetActive(true);  
        }
    }
    /// <summary>
    /// Hero-piece details need a backpack args object, so one is built from the id and amount. This
    /// dialog is taller, at 350.
    /// </summary>
    public void OnClickItemHeroPie(int id, int num)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        SQLBackPack_HeroesPiecesArgs SQLBHP = new SQLBackPack_HeroesPiecesArgs();
        SQLBHP.ID = id;
        SQLBHP.num = num;
        GameObject resAlertBox = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject comItemPar = PrefabsKey.Load(PrefabsKey.UICenterHeroPie);
        comItemPar.GetComponent<UIHeroPieParticulars>().OnLineInit(SQLBHP, num);
        resAlertBox.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", comItemPar);
        if (!resAlertBox.activeSelf)
        {
            resAlertBox.SetActive(true);  
        }
        if (!comItemPar.activeSelf)
        {
            comItemPar.SetActive(true);  
        }
    }



    /// <summary>
    /// Grants one reward and appends its display args to boxList, which the caller shares across
    /// the whole claim. The result count is compared with ID.Count to detect the final reward, so
    /// the caller must pass every list entry in one loop into a fresh list.
    /// </summary>
    public void OnClickGet(int resId, int type, int resNum, List<UIComItemArgs> boxList)
    {
        GameObject comItem = PrefabsKey.Load(PrefabsKey.UIComItem);
        UIComItemArgs comArgs = new UIComItemArgs();

        switch (type)
        {
            case (int)AwardType.HeoPice:
                comArgs.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;


                // Adds to the stored piece count by reading the row at index resId - 1 and writing
                // the sum to the row whose ID is resId, which relies on that list being ordered by
                // ID from 1. Example: resId 12 with 3 stored and resNum 5 reads index 11 and
                // writes 8.
                Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[resId - 1].num + resNum) }, "ID", "=", "" + resId);

                comArgs.btnNum = resNum.ToString();
                comArgs.star = DataTools.GetAboutHeroDes(resId).m_star;
                break;
            case (int)AwardType.Soul:
                comArgs.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[resId].picture, typeof(Sprite)) as Sprite;
                comArgs.btnNum = resNum.ToString();
                // Soul pieces use the same read-add-write step on the HeroesPieces table and its
                // list.
                Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[resId - 1].num + resNum) }, "ID", "=", "" + resId);
                break;
            case (int)AwardType.Eq:
                comArgs.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                comArgs.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].color;
                comArgs.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].star;
                comArgs.btnNum = resNum.ToString();
                // The equipment row is found by resId, and the ID stored in it is the key for the
                // update.
                int id = Singleton<Game>.Instance.Create.SQLequipment[resId].ID;
                Singleton<Game>.Instance.Create.ModifySQL("equipment", new string[] { "Num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLequipment[resId].num + resNum) }, "ID", "=", "" + id);

                break;
            case (int)AwardType.Res:
			{
					comArgs.icon = Resources.Load ("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo [resId].picture, typeof(Sprite)) as Sprite;
					comArgs.btnNum = Saver.scienceNum (resNum);

					// Resources are changed through the E_ReduceResource event rather than a table
					// write. The amount is negated, so 500 is sent as -500, keyed by the
					// resource's englishName, with id -1 and an empty eventName.
					ReduceResourceArgs rra = new ReduceResourceArgs ();
					rra.id = -1;
					rra.eventName = string.Empty;
					rra.resNum = new Dictionary<string, int> ();
					rra.resNum.Add (Singleton<Game>.Instance.StaticData.ResourcesInfo [resId].englishName, -resNum);
					MVC.SendEvent ("E_ReduceResource", rra);
				
			}
                break;
            case (int)AwardType.VIPEP:
                comArgs.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                comArgs.btnNum = Saver.scienceNum(resNum);
                Util.AddVipExp(resNum);
                break;
            case 6:
                // A map reward always shows an amount of 1, whatever resNum is.
                comArgs.icon = Resources.Load("Atals_new/UIShop/shop_icon_map_" + resId, typeof(Sprite)) as Sprite;
                comArgs.btnNum = Saver.scienceNum(1);
                string mapName = string.Empty;
                // Map ids 1 to 5 map to stored map names; any other id leaves the name empty.
                switch (resId)
                {
                    case 1://order
                        mapName = "a";
                        break;
                    case 2://good
                        mapName = "b";
                        break;
                    case 3://evil
                        mapName = "c";
                        break;
                    case 4://titan
                        mapName = "d";
                        break;
                    case 5:
                        mapName = "maze";
                        break;
                }
                string map = string.Empty;
                // If the map is already owned, the method ends here, before the entry is added to
                // boxList and before any event is sent.
                foreach (var key in Singleton<Game>.Instance.Create.SQLMap.Keys)
                {
                    map = Singleton<Game>.Instance.Create.SQLMap[key].mapName;
                    if (map.Equals(mapName))
                    {
                        return;
                    }
                }
                // A new map row is inserted with nextAnimaPlay set to 1.
                Singleton<Game>.Instance.Create.InsertIntoSQL3("map", new string[]{"name", "nextAnimaPlay"}, new string[]{mapName, "1"});
                break;
        }
        boxList.Add(comArgs);
        // The unlock toast appears only for a map that is not the final reward, and only while the
        // isHint preference is 0. Setting it to 1 stops it from showing again on this device, and
        // a map that is the last reward is announced by the combined toast instead.
        if (type == 6 && boxList.Count != ID.Count && PlayerPrefs.GetInt("isHint") == 0)
        {
            ToastArgs v3 = new ToastArgs();
            v3.text = "解锁地图成功！";
            MVC.SendEvent("EB_NEWTips", v3);
            PlayerPrefs.SetInt("isHint", 1);
        }
        // When the last reward arrives, one toast carries the whole list, with the purchase text
        // if isGift is set and the claim text otherwise. Earlier rewards send no toast.
        if (isGift && boxList.Count == ID.Count)
        {
            ToastArgs v5 = new ToastArgs();
            v5.text = "购买成功";
            v5.args = boxList;
            MVC.SendEvent("EB_NEWTips", v5);
        }
        else
        {
            if (boxList.Count == ID.Count)
            {
                ToastArgs v4 = new ToastArgs();
                v4.text = "领取成功";
                v4.args = boxList;
                MVC.SendEvent("EB_NEWTips", v4);
            }
        }

        // Sent once per granted reward, so a claim with three rewards raises this event three
        // times.
        MVC.SendEvent("EVENT_UPdActivityState");

        if (!comItem.activeSelf)
        {
            comItem.SetActive(true);  
        }
    }

    /// <summary>
    /// Buys a gift pack. If the diamond balance is below count, it only shows the
    /// not-enough-diamonds toast; otherwise it deducts first, then grants every reward. Example:
    /// count 300 with 250 diamonds shows the toast, while 500 diamonds become 200 after the
    /// deduction.
    /// </summary>
    public void OnClickBag(int count,GeneralActivitiesInfo General)
    {
        if (Saver.GetRes("S_Diamond") < count)
        {
            ToastArgs v = new ToastArgs();
            v.text = "钻石不足！";
            MVC.SendEvent("EB_NEWTips", v);
        }
        else
        {
            Saver.DeductRes("S_Diamond", count);
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
            List<UIComItemArgs> boxList = new List<UIComItemArgs>();
            // Rewards go through OnClickGet in the order Init recorded them, all into the same
            // boxList.
            for (int i = 0; i < ID.Count; i++)
            {
                OnClickGet(ID[i],TYPE[i],NUM[i], boxList);
            }


            // Only activity 204 is marked claimed in AtivittyState and disabled; any other gift
            // pack stays enabled and can be bought again.
            if (General.id == 204)
            {
                Singleton<Game>.Instance.Create.ModifySQL("AtivittyState", new string[] { "state" }, new string[] { "1" }, "ID", "=", "" + General.id);

                Btn.interactable = false;
            }

                // Refresh events for the activity list and for the resource and money display.
                MVC.SendEvent("EVENT_UPdActivityState");
                MVC.SendEvent("EB_ResAndMoneyUpd");
        }
    
    }
    /// <summary>
    /// Marks the activity claimed in AtivittyState before granting, then grants every reward,
    /// disables the button, hides the marker and shows the claimed text. It does not re-check the
    /// goal; the interactable state set during Init is what keeps an unmet goal from being claimed.
    /// </summary>
    public void OnClickCallHero(GeneralActivitiesInfo General)
    {
        Singleton<Game>.Instance.Create.ModifySQL("AtivittyState", new string[] { "state" }, new string[] { "1" }, "ID", "=", "" + General.id);
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        List<UIComItemArgs> boxList = new List<UIComItemArgs>();
        for (int i = 0; i < ID.Count; i++)
        {
            OnClickGet(ID[i],TYPE[i],NUM[i], boxList);
        }
        SQLAtivittyState SQLA = Singleton<Game>.Instance.Create.SQLAtivittyState[General.id];
        Btn.interactable = false;
        redImg.gameObject.SetActive(false);
        TxtFinish.text = "已领取";
    }

    /// <summary>
    /// Same sequence as OnClickCallHero, used by the four ShenJiang goal groups.
    /// </summary>
    public void OnClickHeroCome(GeneralActivitiesInfo General)
    {
        Singleton<Game>.Instance.Create.ModifySQL("AtivittyState", new string[] { "state" }, new string[] { "1" }, "ID", "=", "" + General.id);
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        List<UIComItemArgs> boxList = new List<UIComItemArgs>();
        for (int i = 0; i < ID.Count; i++)
        {
            OnClickGet(ID[i],TYPE[i],NUM[i], boxList);
        }
        SQLAtivittyState SQLA = Singleton<Game>.Instance.Create.SQLAtivittyState[General.id];
        Btn.interactable = false;
        redImg.gameObject.SetActive(false);
        TxtFinish.text = "已领取";
    }

    /// <summary>
    /// Formats the time left until UpdateTime as days and hours. 86400 and 3600 are the seconds in
    /// a day and an hour, so both values are counts of seconds, and leftover minutes are dropped.
    /// Example: 200000 seconds left gives 2 days and 27200 / 3600 = 7 hours, shown as 02天07小时.
    /// </summary>
    public string TimeToStr(long UpdateTime)
    {
        long descTime = UpdateTime - Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
        if (descTime < 0)
        {
            descTime = 0;
        }
        string day = (descTime / 86400).ToString();
        string hours = (descTime % 86400 / 3600).ToString();
        // Each value is padded to at least two digits, so a single digit gets a leading 0. A
        // remaining time that has already passed is shown as zero.
        string update_str = string.Format("{0}天{1}小时",
            day.PadLeft(2, '0'), hours.PadLeft(2, '0'));

        return update_str;
    }

}
