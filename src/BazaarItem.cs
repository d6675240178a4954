/*
 * Fills one shop slot and opens its purchase popup, with three setups, Init, AltarInit and
 * MapInit, that each read a different PlayerPrefs key set and static table. Every setup first
 * reads a stored purchase state for slot i, where a value of 3 shows Shades and disables btn_Buy.
 * It then looks up the slot's table row, parents a UIComItem icon under Items, and fills the count
 * and price texts. Last, it binds btn_Buy to an OnClick handler that is given the row ID, the item
 * id and the slot index. Each handler loads a UIAlertDialog hosting a UIBazzarWidow, calls one of
 * the window's init methods and gives the window the dialog's Close, while OnDestroy returns the
 * icons to cacheUtil.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement; 


public class BazaarItem : MonoBehaviour
{
    /// <summary>
    /// Currency icon beside the price; every setup replaces it through overrideSprite, so the base
    /// sprite is only seen if no setup sets one.
    /// </summary>
    public Image img_Coins;
    public Text txt_ResCount;
    /// <summary>
    /// Price text; Init leaves it unchanged when both price columns of the row are zero.
    /// </summary>
    public Text txt_CionsCount;
    public Button btn_Buy;
    public GameObject Shades;//遮照效果
    /// <summary>
    /// Parent for the instantiated UIComItem icon; OnDestroy also scans its children to hand icons
    /// back to the cache.
    /// </summary>
    public Transform Items;//Item实例化的物体

    /// <summary>
    /// 商店
    /// </summary>
    /// <param name="i"></param>
    public void Init(int i)
    {
        //商店初始化
        if (PlayerPrefs.GetInt("GetBuy" + i.ToString(), 0) != 3)
        {
            Shades.SetActive(false);//关闭遮照
            btn_Buy.enabled = true;//打开购买的按钮
        }
        else
        {
            Shades.SetActive(true);//打开
            btn_Buy.enabled = false;
        }
        // The slot's row index and item id come from PlayerPrefs with no explicit default, so a
        // slot never written reads 0 for both and shows row 0 of BazaarInfo.
        int grid = PlayerPrefs.GetInt("BazaarGrid" + i);      //商品id
        int resId = PlayerPrefs.GetInt("BazaarResId" + i);     //商品物品的id
        int resType = Singleton<Game>.Instance.StaticData.BazaarInfo[grid].resType;     //类型
        int resCount = Singleton<Game>.Instance.StaticData.BazaarInfo[grid].resCount;   //数量
        int goldCount = Singleton<Game>.Instance.StaticData.BazaarInfo[grid].resGolds; //金币钻石

        int addgoldCount = Singleton<Game>.Instance.StaticData.BazaarInfo[grid].resDiams;
        int res_Id = Singleton<Game>.Instance.StaticData.BazaarInfo[grid].ID;
        // Either the gold price or, when it is not positive, the diamond price, e.g. resGolds 0
        // and resDiams 50 gives 50.
        int resPrice = goldCount > 0 ? goldCount : addgoldCount; // 价格
        //实例化View item并按格式初始化
        GameObject item = GameObject.Instantiate(Resources.Load<GameObject>(PrefabsKey.UIComItem));
        UIComItemArgs arg = new UIComItemArgs();
        // The icon's own Button is switched off so clicks on the slot only reach btn_Buy.
        item.GetComponent<Button>().enabled = false;//关闭这个组件


        // In this table type 1 is a hero, 2 a resource and 3 equipment; any other type leaves arg
        // at its defaults and binds no listener.
        switch (resType)
        {
            case 1: //英雄
                arg.icon =  Resources.Load("Atals_new/Icon/HeroIcon/"
                         + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                arg.camp = DataTools.GetAboutHeroDes(resId).m_camp;
                arg.star = DataTools.GetAboutHeroDes(resId).m_star;
                if (btn_Buy != null)
                {
                    // No RemoveAllListeners precedes this, so each call of Init on the same slot
                    // adds one more listener, and a click then runs every bound handler.
                    btn_Buy.onClick.AddListener(delegate () { OnClickBackPack_HeroDebris(res_Id, resId, i); });
                }

                break;
            case 2: //资源
                arg.icon =
                    Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                if (btn_Buy != null)
                {
                    btn_Buy.onClick.AddListener(delegate () { OnClickBackPack_resources(res_Id, resId, i); });
                }
                break;
            case 3: //装备
                arg.icon =
                    Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                arg.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].color;
                arg.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].star;
                if (btn_Buy != null)
                {
                    btn_Buy.onClick.AddListener(delegate () { OnClickBackPack_items(res_Id, resId, i); });
                }
                break;

        }
        // The icon is initialised before being parented, then reset to the local origin at unit
        // scale so it sits centred in Items.
        item.GetComponent<UIComItem>().Init(arg);
        item.GetComponent<Transform>().SetParent(Items);
        item.GetComponent<Transform>().localPosition = Vector3.zero;
        item.GetComponent<Transform>().localScale = Vector3.one;

        // Both texts use Saver.scienceNum, so large counts come out in its short number format.
        txt_ResCount.text = "x" + Saver.scienceNum(resCount);
        if (goldCount > 0)
        {
            img_Coins.overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
            txt_CionsCount.text = Saver.scienceNum(goldCount);
        }
        // This check runs after the gold one, so when both columns are positive the gem icon and
        // diamond amount win; resGolds 100 and resDiams 20 shows the gem and 20.
        if (addgoldCount > 0)
        {
            img_Coins.overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
            txt_CionsCount.text = Saver.scienceNum(addgoldCount);
        }
    }

    /// <summary>
    /// Only children that carry UIComItem are given to cacheUtil under the UIComItem key; other
    /// children of Items are skipped.
    /// </summary>
    private void OnDestroy()
    {
        if (Items != null)
        {
            // The child count is read once before the loop and the children are visited by index.
            int length = Items.childCount;
            if (length > 0)
            {
                for (int i = 0; i < length; i++)
                {
                    GameObject obj = Items.GetChild(i).gameObject;
                    if (obj.GetComponent<UIComItem>())
                    {
                        Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UIComItem, obj);
                    }
                }
            }
        }
    }


    /// <summary>
    /// 占星处购买初始化
    /// </summary>
    /// <param name="i"></param>
    public void AltarInit(int i)
    {
        //商店初始化
        if (PlayerPrefs.GetInt("AltarGetBuy" + i.ToString(), 0) != 3)
        {
            Shades.SetActive(false);
            btn_Buy.enabled = true;
        }
        else
        {
            Shades.SetActive(true);
            btn_Buy.enabled = false;
        }

        // The altar row is taken from AltarBazaarInfo by the slot index itself, not through a
        // stored row index as in Init and MapInit.
        int res_Id = Singleton<Game>.Instance.StaticData.AltarBazaarInfo[i].ID;//道具原图id
        int resId = Singleton<Game>.Instance.StaticData.AltarBazaarInfo[i].resId;     //商品物品的id
        int resCount = Singleton<Game>.Instance.StaticData.AltarBazaarInfo[i].resCount; //数量
        int resPrice = Singleton<Game>.Instance.StaticData.AltarBazaarInfo[i].price;  //价格

        GameObject item = PrefabsKey.Load(PrefabsKey.UIComItem);
        // The item id is always resolved as a hero here, so every altar slot shows a hero icon,
        // star and camp.
        AboutHeroArgs data = DataTools.GetAboutHeroDes(resId);
        UIComItemArgs arg = new UIComItemArgs();
        item.GetComponent<Button>().enabled = false;
        arg.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + data.imagePic, typeof(Sprite)) as Sprite;
        arg.star = data.m_star;
        arg.camp = data.m_camp;
 
        // Clearing listeners first means calling AltarInit again on a slot replaces its click
        // action instead of stacking a second one.
        btn_Buy.onClick.RemoveAllListeners();
        btn_Buy.onClick.AddListener(delegate () { OnClickAltar_HeroDebris(res_Id, resId, i); });//按钮监听点击事件

        item.GetComponent<UIComItem>().Init(arg);
        item.GetComponent<Transform>().SetParent(Items);
        item.GetComponent<Transform>().localPosition = Vector3.zero;
        item.GetComponent<Transform>().localScale = Vector3.one;


        // The price icon is one fixed sprite for every altar slot, and the price is the row's
        // price column as it stands.
        img_Coins.overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_yingxsuipian", typeof(Sprite)) as Sprite;
        txt_ResCount.text = "x" + Saver.scienceNum(resCount);
        txt_CionsCount.text = Saver.scienceNum(resPrice);
        // Activates the icon if it arrives inactive from PrefabsKey.Load, so it shows whatever
        // state the loaded object is in.
        if (!item.activeSelf)
        {
            item.SetActive(true);
        }

    }


    /// <summary>
    /// 流浪商人购买初始化
    /// </summary>
    /// <param name="i"></param>
    public void MapInit(int i)
    {
        //商店初始化
        if (PlayerPrefs.GetInt("MapGetBuy" + i.ToString(), 0) != 3)
        {
            Shades.SetActive(false);
            btn_Buy.enabled = true;
        }
        else
        {
            Shades.SetActive(true);
            btn_Buy.enabled = false;
        }
        // Unlike Init, both keys default to 0 explicitly, so a slot never written reads row 0 and
        // item 0.
        int grid = PlayerPrefs.GetInt("MapBazaarGrid" + i, 0);      //商品id
        int resId = PlayerPrefs.GetInt("MapBazaarResId" + i, 0);     //商品物品的id
        // The map table numbers types differently from Init: 1 is equipment, 2 a resource, 3 a
        // hero piece and 4 a hero.
        int resType = Singleton<Game>.Instance.StaticData.MapBazaarInfo[grid].resType;     //类型
        int res_Id = Singleton<Game>.Instance.StaticData.MapBazaarInfo[grid].id;//道具原图id
        int resCount = Singleton<Game>.Instance.StaticData.MapBazaarInfo[grid].resCount; //数量
        int resType2 = Singleton<Game>.Instance.StaticData.MapBazaarInfo[grid].coinsType;   //价格类型
        int coinPrice = Singleton<Game>.Instance.StaticData.MapBazaarInfo[grid].price; //价格            
        GameObject item = PrefabsKey.Load(PrefabsKey.UIComItem);
        UIComItemArgs arg = new UIComItemArgs();
        item.GetComponent<Button>().enabled = false;

        switch (resType)
        {
            case 1: //装备
                arg.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].picture, typeof(Sprite)) as Sprite;
                arg.color = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].color;
                arg.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[resId].star;
                // Each case clears listeners before binding its own handler, so re-running MapInit
                // rebinds the slot; a type outside 1 to 4 keeps no listener.
                btn_Buy.onClick.RemoveAllListeners();
                btn_Buy.onClick.AddListener(delegate () { OnClickMap_items(res_Id, resId, i); });

                break;
            case 2: //资源
                arg.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].picture, typeof(Sprite)) as Sprite;
                // The colour is taken only when the stored string is neither null nor empty;
                // int.Parse throws on any text that is not an integer, e.g. a value with letters.
                if (Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].color != null && !Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].color.Equals(string.Empty))
                {
                    arg.color = int.Parse(Singleton<Game>.Instance.StaticData.ResourcesInfo[resId].color);
                }

                btn_Buy.onClick.RemoveAllListeners();
                btn_Buy.onClick.AddListener(delegate () { OnClickMap_resources(res_Id, resId, i); });

                break;
            case 3: //英雄碎片
                // Hero-piece pictures are loaded under the Atals_new prefix, while equipment and
                // resource pictures use Atlas.
                arg.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[resId].picture, typeof(Sprite)) as Sprite;

                btn_Buy.onClick.RemoveAllListeners();
                btn_Buy.onClick.AddListener(delegate () { OnClickMap_HeroDeb(res_Id, resId, i); });

                break;
            case 4: //英雄
                arg.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(resId).imagePic, typeof(Sprite)) as Sprite;
                arg.camp = DataTools.GetAboutHeroDes(resId).m_camp;
                arg.star = DataTools.GetAboutHeroDes(resId).m_star;

                btn_Buy.onClick.RemoveAllListeners();
                btn_Buy.onClick.AddListener(delegate () { OnClickMap_HeroDebris(res_Id, resId, i); });

                break;
        }
        item.GetComponent<UIComItem>().Init(arg);
        item.GetComponent<Transform>().SetParent(Items);
        item.GetComponent<Transform>().localPosition = Vector3.zero;
        item.GetComponent<Transform>().localScale = Vector3.one;

        // The row's coinsType is used as a resource id, so the price icon is that resource's
        // picture from ResourcesInfo.
        img_Coins.overrideSprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[resType2].picture, typeof(Sprite)) as Sprite;
        txt_ResCount.text = "x" + Saver.scienceNum(resCount);
        txt_CionsCount.text = Saver.scienceNum(coinPrice);
        if (!item.activeSelf)
        {
            item.SetActive(true);
        }
    }


    /// <summary>
    /// 地图英雄功能
    /// </summary>
    /// <param name="res_Id"></param>
    /// <param name="id"></param>
    /// <param name="switchOne"></param>
    public void OnClickMap_HeroDebris(int res_Id, int id, int switchOne)
    {
        // All handlers share the pattern below: play the button sound, load the dialog and the
        // content window, show the window inside the dialog, run one window init with the same
        // three ids, then activate both objects if they are inactive.
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);//按钮音效
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);      //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        go.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", window);
        // Hero item from the map slot; the window gets the row ID, the item id and the slot index
        // that MapInit captured.
        window.GetComponent<UIBazaarWidow>().S_HeroInit(res_Id, id, switchOne);

        //给关闭tip时再关闭此界面
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;


        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
        if (!window.activeSelf)
        {
            window.SetActive(true);
        }
    }

    /// <summary>
    /// 地图英雄碎片
    /// </summary>
    public void OnClickMap_HeroDeb(int res_Id, int id, int switchOne)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);//按钮音效
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);      //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        go.GetComponent<UIAlertDialog>().ShowWindow(600, 350, "物品信息", window);
        // Hero-piece counterpart of the map hero handler, with a different window init and dialog
        // width.
        window.GetComponent<UIBazaarWidow>().S_FHeoInit(res_Id, id, switchOne);

        //给关闭tip时再关闭此界面
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;

        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
        if (!window.activeSelf)
        {
            window.SetActive(true);
        }
    }


    /// <summary>
    /// 地图资源
    /// </summary>
    public void OnClickMap_resources(int res_Id, int id, int switchOne)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);//按钮音效
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);      //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        go.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", window);

        // Resource item from a map slot; here the window is activated before the dialog, the
        // reverse of the hero handlers.
        window.GetComponent<UIBazaarWidow>().S_ResInit(res_Id, id, switchOne);

        //给关闭tip时再关闭此界面
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;

        if (!window.activeSelf)
        {
            window.SetActive(true);
        }
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
    }

    /// <summary>
    /// 地图装备
    /// </summary>
    public void OnClickMap_items(int res_Id, int id, int switchOne)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);//按钮音效
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);      //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        go.GetComponent<UIAlertDialog>().ShowWindow(600, 350, "物品信息", window);
        // Equipment item from a map slot.
        window.GetComponent<UIBazaarWidow>().S_EqInit(res_Id, id, switchOne);

        //给关闭tip时再关闭此界面
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;

        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
        if (!window.activeSelf)
        {
            window.SetActive(true);
        }
    }
    #region   占星
    public void OnClickAltar_HeroDebris(int res_Id, int id, int switchOne)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);//按钮音效
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);     //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        go.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", window);
        // Altar purchase; AltarInit binds only this handler, so every altar slot opens the
        // J_HeroInit view.
        window.GetComponent<UIBazaarWidow>().J_HeroInit(res_Id, id, switchOne);
        //给关闭tip时再关闭此界面
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;

        if (!window.activeSelf)
        {
            window.SetActive(true);
        }
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }
    }

    #endregion

    /// <summary>
    /// 英雄按钮点击事件，打开点击弹框
    /// </summary>
    public void OnClickBackPack_HeroDebris(int res_Id, int id, int switchOne)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);    //按钮音效
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);      //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        //关闭节点
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;

        // In this handler Close is handed over before ShowWindow runs, and ShowWindow gets an
        // extra argument of 1, which only this handler and the resources one pass.
        go.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", window, 1);
        window.GetComponent<UIBazaarWidow>().P_HeroInit(res_Id, id, switchOne);

        if (!go.activeSelf)
        {
            go.SetActive(true);
        }

        if (!window.activeSelf)
        {
            window.SetActive(true);
        }

    }

    /// <summary>
    /// 装备按钮点击事件，打开点击弹框
    /// </summary>
    public void OnClickBackPack_items(int res_Id, int id, int switchOne)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);      //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        go.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", window);


        // Equipment item from the regular shop.
        window.GetComponent<UIBazaarWidow>().P_EqInit(res_Id, id, switchOne);

        //给关闭tip时再关闭此界面
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;

        if (!window.activeSelf)
        {
            window.SetActive(true);
        }

        if (!go.activeSelf)
        {
            go.SetActive(true);
        }

    }

    /// <summary>
    /// 资源按钮点击事件，打开点击弹框
    /// </summary>
    public void OnClickBackPack_resources(int res_Id, int id, int switchOne)
    {
        //新手
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);//通知下一个新手引导
        }
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);    //按钮音效
        GameObject go = PrefabsKey.Load(PrefabsKey.UIAlertDialog);      //提示
        GameObject window = PrefabsKey.Load(PrefabsKey.UIBazzarWidow);

        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            // The flag is read again after the event is sent, and while it still reads "true" the
            // dialog's Btn is disabled before ShowWindow, so that button cannot be used during the
            // guide.
            go.GetComponent<UIAlertDialog>().Btn.enabled = false;
        }

        go.GetComponent<UIAlertDialog>().ShowWindow(590, 350, "物品信息", window, 1);
        window.GetComponent<UIBazaarWidow>().P_ResInit(res_Id, id, switchOne);
 

        // Giving the window the dialog's Close lets closing the content window also close the
        // dialog that hosts it.
        window.GetComponent<UIBazaarWidow>().Close = go.GetComponent<UIAlertDialog>().Close;

        if (!window.activeSelf)
        {
            window.SetActive(true);
        }
        if (!go.activeSelf)
        {
            go.SetActive(true);
        }

    }

}
