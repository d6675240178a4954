/*
 * Grants one daily sign-in reward: OnClickSign adds it to the player's data by type, shows it in a
 * toast, then advances the stored sign-in day and marks the sign-in as done.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UIActiviSignInItem : MonoBehaviour {
    public UIComItem Item;
    public Image ImgFinish;
    public Image[] NumImg;
    public GameObject FX_date;

    public void OnClickSign(int type, int id, int num) {
        int sign = PlayerPrefs.GetInt("SignInGetDay");
        List<UIComItemArgs> boxList = new List<UIComItemArgs>();
        UIComItemArgs item = new UIComItemArgs();
        switch (type) {
            //资源
            case 1:
                // Type 1 grants the resource id whose icon it shows; the negative amount on the
                // reduce event adds it.
                item.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
                ReduceResourceArgs args1 = new ReduceResourceArgs() { id = -1, eventName = string.Empty };

                args1.resNum = new Dictionary<string, int>();


                args1.resNum.Add(Singleton<Game>.Instance.StaticData.ResourcesInfo[id].englishName, -num);
                MVC.SendEvent("E_ReduceResource", args1);

                break;
            //英雄碎片
            case 2:
                // Here type 2 is the general hero-piece table, not equipment as in the activity
                // rewards. The cached list is read at id - 1, and the update targets that entry's
                // own ID.
                item.icon = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;

                Singleton<Game>.Instance.Create.ModifySQL("HeroesPieces", new string[] {
                     "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].num + num) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLHeroesPieces[id - 1].ID);

                break;
            // Type 3 adds pieces of a specific hero, with the icon, camp and star taken from the
            // hero description.
            case 3:
                item.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + DataTools.GetAboutHeroDes(id).imagePic, typeof(Sprite)) as Sprite;
                item.camp = DataTools.GetAboutHeroDes(id).m_camp;
                item.star = DataTools.GetAboutHeroDes(id).m_star;

                Singleton<Game>.Instance.Create.ModifySQL("SureHeroesPieces", new string[] {
                     "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].num + num) }, "ID", "=", "" + Singleton<Game>.Instance.Create.SQLSureHeroesPieces[id - 1].ID);

                break;
        }

        // Any other type still produces an icon-less item, and the toast and the day counter still
        // advance.
        item.btnNum = num.ToString();
        boxList.Add(item);
        ToastArgs args = new ToastArgs();
        args.text = "获得物品";
        args.args = boxList;
        MVC.SendEvent("EB_NEWTips", args);
        // The counter is read again here rather than reusing the value fetched at the start. It is
        // 0 when the key is absent, so the first sign-in stores 1.
        PlayerPrefs.SetInt("SignInGetDay", PlayerPrefs.GetInt("SignInGetDay") + 1);
        PlayerPrefs.SetInt("isSignIn", 1);
        Singleton<Game>.Instance.Sound.PlayEffect("sfx_getAward");
    }
}
