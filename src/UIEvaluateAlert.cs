using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

/// <summary>
/// Store-rating prompt. The close callback must be set before the button is clicked, since it is
/// invoked without a null check.
/// </summary>
public class UIEvaluateAlert : MonoBehaviour
{
    public Text txt;
    public Button gotoBtn;

    public Delegate.FuncClose Close;
    public void OnClickGoTo()
    {   
        Singleton<Game>.Instance.lorrofenUtil.GotoMarket();
        Close();
    }
    /// <summary>
    /// Shows a toast with a gem icon and the amount 50, then grants the 50 diamonds by passing -50
    /// to Saver.DeductRes under "S_Diamond".
    /// </summary>
    void GetAwart(){
        List<UIComItemArgs> args = new List<UIComItemArgs>();
        UIComItemArgs arg = new UIComItemArgs();
        arg.icon = Resources.Load("Atlas/Icon/Resources/icon_gem", typeof(Sprite)) as Sprite;
        arg.btnNum = 50.ToString();
        args.Add(arg);
        ToastArgs toastArgs = new ToastArgs() { text = "奖励物品", args = args };
        MVC.SendEvent("EB_NEWTips", toastArgs);

        Saver.DeductRes("S_Diamond", -50);
    }
}
