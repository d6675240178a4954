/*
 * Renders one gift pack in the shop list and runs its purchase. Init fills the texts, picks the
 * tag sprite from the price, spawns an icon for each displayed reward and disables the button once
 * the 'BuyCount'+id counter reaches the pack's limit. A click opens a confirmation dialog hosting
 * UIShopAlert with Gift set to 1, and its buy button calls OnClickGet. OnClickGet pays through
 * lorrofenUtil.Pay and, on success, increments the counter and grants every reward. UpdaCount
 * zeroes the counters of packs 1 to 5 when Start finds the SCLB flag set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UIShopGiftItem : MonoBehaviour
{
    public Text TxtTitle;
    public Image ImgTog;
    public Text TxtUp;
    public Text TxtCenter;
    public Button Btn;
    public Text BtnTxt;
    public Text Num;
    public Transform ItemPoint;
    public Delegate.FuncClose Rerefsh;
    long FixedUndateTime;
    void Start()
    {
        // long.Parse throws unless the saved string is a valid number.
        FixedUndateTime = long.Parse(PlayerPrefs.GetString("FixedUndateTime"));
        // SCLB is cleared immediately, so only the first item whose Start sees the flag schedules
        // the reset, even when the list holds several items.
        if (PlayerPrefs.GetInt("SCLB") == 1)
        {
            Loom.QueueOnMainThread(delegate
            {
                UpdaCount();
            },0.05f);
            PlayerPrefs.SetInt("SCLB", 0);
        }
    }
    public void Init(GiftInfo item)
    {
        TxtTitle.text = item.name;
        // item.type lists rewards as 'kind-id' entries separated by '|', and Num holds their
        // amounts at the same index.
        int[] Pri = item.Num;
        string Type = item.type;
        string[] type1 = Type.Split('|');
        // Only prices 1, 3 and 9 have a tag sprite; any other price keeps the prefab's sprite.
        switch (item.pice)
        {
            case 1:
                ImgTog.sprite = Resources.Load("Atals_new/UIShop/shop_icon_gift_1", typeof(Sprite)) as Sprite;
                break;
            case 3:
                ImgTog.sprite = Resources.Load("Atals_new/UIShop/shop_icon_gift_2", typeof(Sprite)) as Sprite;
                break;
            case 9:
                ImgTog.sprite = Resources.Load("Atals_new/UIShop/shop_icon_gift_3", typeof(Sprite)) as Sprite;
                break;
        }
        for (int i = 0; i < type1.Length; i++)
        {
            string[] type2 = type1[i].Split('-');
            int type = int.Parse(type2[0]);
            int id = int.Parse(type2[1]);
            // Kind 3 gets no icon, but i still advances so Pri stays aligned: a type of
            // '1-2|3-0|2-5' with Num {100, 50, 10} shows icons for 100 and 10.
            if (type == 3)
            {
                continue;
            }
            GameObject ImgitemAndNum = PrefabsKey.Load(PrefabsKey.ImgiconAndNum);
            ImgitemAndNum.transform.SetParent(ItemPoint);
            ImgitemAndNum.transform.localScale = Vector3.one;
            ImgitemAndNum.transform.localPosition = Vector3.zero;
            switch (type)
            {
                case 1:
                    ImgitemAndNum.GetComponent<Image>().sprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
                    break;
                case 2:
                    ImgitemAndNum.GetComponent<Image>().sprite = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;
                    break;
                case 3:
                    break;
            }
            ImgitemAndNum.GetComponent<UIShopImgIcon>().num.text = Saver.scienceNum(Pri[i]);
            if (!ImgitemAndNum.activeSelf)
            {
                ImgitemAndNum.SetActive(true);
            }
        }
        Num.text =item.buyDes;
        TxtCenter.text = item.describe;
        // The pack shows as sold out once purchases reach restrict, so a restrict of 0 is sold out
        // from the start.
        if (PlayerPrefs.GetInt("BuyCount"+item.id)>=item.restrict)
        {
            BtnTxt.text = "售馨";
            Btn.interactable = false;
        }
        else
        {
            Btn.interactable = true;
            BtnTxt.text = item.pice + "元购买";
            Btn.onClick.AddListener(delegate
            {
                BuyOkOrNo(item);
            });
        }
        
    }
    /// <summary>
    /// Setting Gift and adding OnClickGet before the alert's Start runs puts the purchase listener
    /// ahead of the close listener that Start adds.
    /// </summary>
    void BuyOkOrNo(GiftInfo item)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject Alert = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        GameObject UIBuyOKorNo = PrefabsKey.Load(PrefabsKey.UIBuyOKorNo);
        UIShopAlert ShopAlert = UIBuyOKorNo.GetComponent<UIShopAlert>();
        ShopAlert.close = Alert.GetComponent<UIAlertDialog>().Close;
        ShopAlert.GetComponent<UIShopAlert>().Gift = 1;
        ShopAlert.GetComponent<UIShopAlert>().BtnBuy.onClick.AddListener(delegate
       {
           OnClickGet(item);
       });

        Alert.GetComponent<UIAlertDialog>().ShowWindow(590, 250, "提示信息", UIBuyOKorNo);
        if (!Alert.activeSelf)
        {
            Alert.SetActive(true);
        }
        if (!UIBuyOKorNo.activeSelf)
        {
            UIBuyOKorNo.SetActive(true);
        }
    }


    public void UpdaCount()
    {
        //1-5
        for (int i = 1; i < 6; i++)
        {
            // Resets the purchase counters of pack ids 1 to 5 only.
            PlayerPrefs.SetInt("BuyCount"+i,0);
        }
    }


    void OnClickGet(GiftInfo item)
    {
        GameObject LoadPrefab = PrefabsKey.Load(PrefabsKey.UILoadingAlert);
        LoadPrefab.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
        LoadPrefab.transform.localScale = Vector2.one;
        LoadPrefab.transform.localPosition = Vector3.zero;
        LoadPrefab.GetComponent<RectTransform>().offsetMax = Vector2.zero;
        LoadPrefab.GetComponent<RectTransform>().offsetMin = Vector2.zero;
        if (!LoadPrefab.activeSelf)
            LoadPrefab.SetActive(true);
        // Passes 2 as the second Pay argument, where UIShopAlert passes 1; the overlay is
        // destroyed whatever the outcome.
        Singleton<Game>.Instance.lorrofenUtil.Pay(item.id, 2,(bool state) =>
        {
                GameObject.Destroy(LoadPrefab);
                if (state)
                {
                    Singleton<Game>.Instance.lorrofenUtil.CountPay(Singleton<Game>.Instance.StaticData.MonthCardInfo[item.id].rmb, 1, Singleton<Game>.Instance.chanle);
                    // This is the counter Init compares with restrict, but this item's button
                    // keeps its state until Init runs again.
                    PlayerPrefs.SetInt("BuyCount"+item.id, PlayerPrefs.GetInt("BuyCount" + item.id)+1);
                    List<UIComItemArgs> Item = new List<UIComItemArgs>();
                    int[] Pri = item.Num;
                    string Type = item.type;
                    string[] type1 = Type.Split('|');
                    for (int i = 0; i < type1.Length; i++)
                    {
                        string[] type2 = type1[i].Split('-');
                        int type = int.Parse(type2[0]);
                        int id = int.Parse(type2[1]);
                        int Num = Pri[i];
                        UIComItemArgs ConItrem = new UIComItemArgs();
                        // Kind 1 grants through E_ReduceResource with the amount negated. Kind 2
                        // adds to the HeroesPieces row whose ID is id, read from SQLHeroesPieces
                        // at index id - 1. Kind 3 adds VIP experience.
                        switch (type)
                        {
                            case 1:
                                ConItrem.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
                                ConItrem.btnNum = Num.ToString();
                                ReduceResourceArgs resArgs = new ReduceResourceArgs()
                                {
                                    id = -1,
                                    eventName = string.Empty,
                                };
                                resArgs.resNum = new Dictionary<string, int>();
                                resArgs.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[id].englishName, -Num);
                                MVC.SendEvent("E_ReduceResource", resArgs);
                                break;
                            case 2:
                                ConItrem.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;
                                ConItrem.btnNum = Num.ToString();
                                Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces",
                                  new string[] { "num" },
                                  new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num + Num) },
                                  "ID", "=", "" + id);
                                break;
                            case 3:
                                ConItrem.icon = Resources.Load("Atlas/VIP/icon_vipexp", typeof(Sprite)) as Sprite;
                                ConItrem.btnNum = Num.ToString();
                                Util.AddVipExp(Num);
                                break;
                        }
                        Item.Add(ConItrem);
                    }
                    ToastArgs TipText = new ToastArgs()
                    {
                        text = "获得物品！",
                        args = Item
                    };
                    MVC.SendEvent("EB_NEWTips", TipText);
                    Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);
                    SQLActivity ToP = Singleton<Game>.Instance.Create.SQLActivity[1];
                    if (ToP.isFirstTopUp == 0)
                    {
                        Singleton<Game>.Instance.Create.ModifySQL("SQLActivity", new string[] { "IsFirstTopUp" }, new string[] { "1" }, "ID", "=", "" + 1);
                    }
                    // Rerefsh is invoked 0.05 seconds later through Loom, so it must be assigned.
                    Loom.QueueOnMainThread(delegate
                    {
                        Rerefsh();
                    },0.05f);
                }
        });
    }
}
