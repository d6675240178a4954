/*
 * Shows the pre-battle dialog for a tower layer. Init wraps this object in a dialog titled with
 * the layer number, keeps a callback, and fills the monster and reward containers from the layer's
 * static entry. OnClickOk runs the callback and then closes the dialog, so Init must run first for
 * the dialog reference to exist.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UITrialAlert : MonoBehaviour {

    public Transform monster;
    public Transform reward;

    private UIAlertDialog dialog;

    [HideInInspector]
    public Delegate.Func func;

    public void Init(int layer, Delegate.Func func)
    {
        this.func = func;
        GameObject obj = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        dialog = obj.GetComponent<UIAlertDialog>();
        dialog.ShowWindow(660f, 470f, "第" + layer + "关", this.gameObject, 0);
        if (!obj.activeSelf)
        {
            obj.SetActive(true);
        }

        // HeroGroup is a '|'-separated list of hero ids, each shown at the layer's HeroLv; "3|7",
        // for example, creates two icons. A non-numeric entry makes int.Parse throw.
        string[] HeroGroup = Singleton<Game>.Instance.StaticData.DreamlandtowerInfo[layer].HeroGroup.Split('|');
        for (int i = 0; i < HeroGroup.Length; i++)
        {
            int heroId = int.Parse(HeroGroup[i]);
            AboutHeroArgs HeroData = DataTools.GetAboutHeroDes(heroId);
            UIComItemArgs item = new UIComItemArgs();
            item.icon = Resources.Load("Atals_new/Icon/HeroIcon/" + HeroData.imagePic, typeof(Sprite)) as Sprite;
            item.star = HeroData.m_star;
            item.lv = "" + Singleton<Game>.Instance.StaticData.DreamlandtowerInfo[layer].HeroLv;
            item.camp = HeroData.m_camp;
            GameObject obj1 = PrefabsKey.Load(PrefabsKey.UIComItem);
            obj1.GetComponent<UIComItem>().Init(item);
            obj1.transform.SetParent(monster);
            obj1.transform.localScale = new Vector3(0.8f, 0.8f);
            if (!obj1.activeSelf)
                obj1.SetActive(true);
        }
        // RewardType and RewardNnm are parallel '|'-separated lists, so RewardNnm needs at least
        // as many entries as RewardType.
        string[] rewardType = Singleton<Game>.Instance.StaticData.DreamlandtowerInfo[layer].RewardType.Split('|');
        string[] rewardNnm = Singleton<Game>.Instance.StaticData.DreamlandtowerInfo[layer].RewardNnm.Split('|');

        for (int i = 0; i < rewardType.Length; i++)
        {
            UIComItemArgs item = new UIComItemArgs();
           
            switch (int.Parse(rewardType[i]))
            {
                // Types 1 to 3 show resource entries 1, 6 and 5, with the number as the amount.
                // Type 4 treats the number as an equipment id and shows a count of 1: type "4"
                // with "12" shows equipment 12. Other types give an icon-less item.
                case 1:
                    item.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[1].picture, typeof(Sprite)) as Sprite;
                    item.btnNum = rewardNnm[i];
                    break;
                case 2:
                    item.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[6].picture, typeof(Sprite)) as Sprite;
                    item.btnNum = rewardNnm[i];
                    break;
                case 3:
                    item.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[5].picture, typeof(Sprite)) as Sprite;
                    item.btnNum = rewardNnm[i];
                    break;
                case 4:
                    item.icon = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.EquipmentInfo[int.Parse(rewardNnm[i])].picture, typeof(Sprite)) as Sprite;
                    item.star = Singleton<Game>.Instance.StaticData.EquipmentInfo[int.Parse(rewardNnm[i])].star;
                    item.btnNum = "1";
                    break;
            }
            
            GameObject obj1 = PrefabsKey.Load(PrefabsKey.UIComItem);
            obj1.GetComponent<UIComItem>().Init(item);
            obj1.transform.SetParent(reward);
            obj1.transform.localScale = new Vector3(0.8f, 0.8f);
            if (!obj1.activeSelf)
                obj1.SetActive(true);
        }
    }
    public void OnClickOk()
    {
        if (func != null)
        {
            func();
        }
        // The test uses Unity's object check, so the close call is skipped for a destroyed dialog
        // as well as an unset one.
        if (dialog)
        {
            dialog.Close();
        }
    }
}
