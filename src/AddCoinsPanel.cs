/*
 * Lets the player choose how many "S_Wishing" units to buy, at WishingCoin "S_Diamond" each. Init
 * wires the four buttons and draws the quantity and the cost/balance label. Add_Btn and
 * Subtract_Btn move count between 1 and what the balance covers, then redraw the label. btn_BuyOk
 * and the close button both reset count to 1 and send "EB_WishingBuyOk". WishingCoin must be set
 * before Init for the label to show the real cost.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class AddCoinsPanel : MonoBehaviour
{
    [SerializeField]
    private Button btn_Add;

    [SerializeField]
    private Button btn_Subtract;

    [SerializeField]
    private Button btn_Buy;

    [SerializeField]
    private Text txt_Count;

    [SerializeField]
    private Text txt_ConsumeDim;

    [SerializeField]
    private Text txt_PanelName;

    /// <summary>
    /// Price in diamonds of one unit; every cost shown or charged is count * WishingCoin.
    /// </summary>
    public int WishingCoin
    {
        get
        {
            return m_WishingCoin;
        }

        set
        {
            this.m_WishingCoin = value;
        }
    }

    private int m_WishingCoin;

    [SerializeField]
    private Button Btn_Close;

    /// <summary>
    /// Selected quantity, kept at 1 or more. It is reset to 1 after every purchase attempt and
    /// every close, but Init does not reset it.
    /// </summary>
    int count = 1;

    #region 生命周期

    #region 初始化

    public void Init()
    {
        // Each button's listeners are cleared before one is added, so calling Init again still
        // fires each action once per click rather than once per Init call.
        btn_Add.onClick.RemoveAllListeners();
        btn_Add.onClick.AddListener(() =>
        {
            this.Add_Btn();
        });

        btn_Subtract.onClick.RemoveAllListeners();
        btn_Subtract.onClick.AddListener(() =>
        {
            this.Subtract_Btn();
        });

        btn_Buy.onClick.RemoveAllListeners();
        btn_Buy.onClick.AddListener(() =>
        {
            btn_BuyOk();
        });

        Btn_Close.onClick.RemoveAllListeners();
        Btn_Close.onClick.AddListener(() =>
        {
            AddWishing_close();
        });
        txt_Count.text = count.ToString();
        // When the cost exceeds the balance, the balance is shown in red. For example, count 3,
        // WishingCoin 20 and balance 50 give "60/<color=#FF0000FF>50</color>".
        if (count * WishingCoin > Saver.GetRes("S_Diamond"))
            txt_ConsumeDim.text = (count * WishingCoin).ToString() + "/<color=#FF0000FF>" + Saver.GetRes("S_Diamond").ToString() + "</color>";
        else
            txt_ConsumeDim.text = (count * WishingCoin).ToString() + "/" + Saver.GetRes("S_Diamond").ToString();
    }
    #endregion

    #region 按钮点击

    void Add_Btn()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        // Count goes up only if the balance covers one more unit. With balance 100 and WishingCoin
        // 30, count 3 stays at 3, because 4 units would cost 120, and the "not enough" toast is
        // sent.
        if (Saver.GetRes("S_Diamond") >= (count + 1) * WishingCoin)
        {
            count++;
        }
        else
        {
            ToastArgs toastArgs = new ToastArgs();
            toastArgs.text = "资源不足！";
            MVC.SendEvent("EB_NEWTips", toastArgs);
        }
        txt_Count.text = count.ToString();
        if (count * WishingCoin > Saver.GetRes("S_Diamond"))
            txt_ConsumeDim.text = (count * WishingCoin).ToString() + "/<color=#FF0000FF>" + Saver.GetRes("S_Diamond").ToString() + "</color>";
        else
            txt_ConsumeDim.text = (count * WishingCoin).ToString() + "/" + Saver.GetRes("S_Diamond").ToString();
    }

    void Subtract_Btn()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        // Count never drops below 1; pressing at 1 only redraws the label.
        if (count > 1)
        {
            count--;
        }
        txt_Count.text = count.ToString();
        if (count * WishingCoin > Saver.GetRes("S_Diamond"))
            txt_ConsumeDim.text = (count * WishingCoin).ToString() + "/<color=#FF0000FF>" + Saver.GetRes("S_Diamond").ToString() + "</color>";
        else
            txt_ConsumeDim.text = (count * WishingCoin).ToString() + "/" + Saver.GetRes("S_Diamond").ToString();
    }

    private void btn_BuyOk()
    {
        // The balance is checked again here, since it can change after Add_Btn last checked it.
        if (Saver.GetRes("S_Diamond") >= (count) * WishingCoin)
        {
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_buy_coin);
            // Wishing units are written straight through Saver. The diamond charge is sent as an
            // "E_ReduceResource" event with id -1 and an empty eventName, for its listener to
            // deduct.
            Saver.SetRes("S_Wishing", Saver.GetRes("S_Wishing") + count);
            ReduceResourceArgs reduceResourceArgs1 = new ReduceResourceArgs();
            reduceResourceArgs1.id = -1;
            reduceResourceArgs1.eventName = string.Empty;
            reduceResourceArgs1.resNum = new Dictionary<string, int>();
            reduceResourceArgs1.resNum.Add("S_Diamond", count * WishingCoin);
            MVC.SendEvent("E_ReduceResource", reduceResourceArgs1);
            ToastArgs toastArgs = new ToastArgs();
            toastArgs.text = "购买成功！";
            MVC.SendEvent("EB_NEWTips", toastArgs);
        }
        else
        {
            Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
            ToastArgs toastArgs = new ToastArgs();
            toastArgs.text = "资源不足！";
            MVC.SendEvent("EB_NEWTips", toastArgs);
        }
        // This runs whether or not the purchase succeeded, so "EB_WishingBuyOk" is sent even when
        // nothing was bought.
        count = 1;
        MVC.SendEvent("EB_WishingBuyOk", null);
    }

    /// <summary>
    /// Closing ends the same way as a purchase attempt: count goes back to 1 and "EB_WishingBuyOk"
    /// is sent, with no resources changed.
    /// </summary>
    private void AddWishing_close()
    {
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
        count = 1;
        MVC.SendEvent("EB_WishingBuyOk", null);
    }
    #endregion
    #endregion
}
