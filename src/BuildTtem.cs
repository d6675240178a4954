/*
 * Drives one row of a building list. Init reads the building's static office entry, its saved
 * level from PlayerPrefs and the level rows keyed by type and level. It then fills the name,
 * picture, required office level, intro texts, button state and up to three cost slots. Each cost
 * is colored green or red by the three saved-resource checks. A click only plays a sound and sends
 * EB_BuildUpgrade with the type, and PlayAnimation shows the level-up effect for 0.8 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BuildTtem : MonoBehaviour
{
    [SerializeField]
    public Text BuildNameTXT;
    [SerializeField]
    public Text BuildLvTXT;
    [SerializeField]
    public Text OfficeLvTXT;
    [SerializeField]
    public Image img_Build;
    [SerializeField]
    public Button m_But;

    [SerializeField]
    public Image img_But;//升级按钮中的“升级”和 “建造”两个字
    [SerializeField]
    public Text txt_But;

    [SerializeField]
    public GameObject ConsumeItem;
    [SerializeField]
    public GameObject IntroItem;

    [SerializeField]
    public Text nextLvTXT;
    [SerializeField]
    public Text[] introTXT;
    [SerializeField]
    public Text[] ConsumesTXT;
    [SerializeField]
    public Image[] img_Materials;

    [SerializeField]
    public GameObject fx_iconlvup;

    /// <summary>
    /// lv holds the office level that the current building level requires, not the building's own
    /// level.
    /// </summary>
    [HideInInspector]    public int lv;
    [HideInInspector]    public int type;
    /// <summary>
    /// rank is 3 when not built, 2 when upgradable and 1 at max level; the click handler reads it
    /// at click time.
    /// </summary>
    [HideInInspector]    public int rank;

    public void Init(int buildType)
    {
        int maxLv = Singleton<Game>.Instance.StaticData.OfficeInfo1[buildType].maxlv;//建筑的最高等级
        // The saved-level key uses the office entry's type field, not buildType itself; a missing
        // key gives 0, meaning not built.
        int curBuildLv = PlayerPrefs.GetInt("BuildLV"+Singleton<Game>.Instance.StaticData.OfficeInfo1[buildType].type, 0);//当前建筑的等级
        // BuildingInfo1 is keyed by "<buildType>_<level>", so type 2 at level 0 reads "2_0"; that
        // row's unlock is the required office level.
        int openOfficeLv = Singleton<Game>.Instance.StaticData.BuildingInfo1[buildType + "_" + curBuildLv].unlock;//开放队部等级

        fx_iconlvup.SetActive(false);

        m_But.enabled = true;
        // Old listeners are cleared so running Init again on the same row does not stack click
        // handlers.
        m_But.onClick.RemoveAllListeners();
        // The lambda reads the rank field when clicked, so it sees the value assigned further down
        // in Init.
        m_But.onClick.AddListener(() => { OnClickBuild_Up(buildType, rank); });

        BuildNameTXT.text = Singleton<Game>.Instance.StaticData.OfficeInfo1[buildType].name;
        img_Build.overrideSprite = Resources.Load("Atals_new/"+Singleton<Game>.Instance.StaticData.OfficeInfo1[buildType].picture, typeof(Sprite)) as Sprite;

        // Red when the saved office level (default 1) is below the required level, green when it
        // is equal or higher.
        if (openOfficeLv > PlayerPrefs.GetInt("OfficeLv", 1))
            OfficeLvTXT.text = "<color=#FF0000FF>" + openOfficeLv + "</color>";
        else
            OfficeLvTXT.text = "<color=#31B643FF>" + openOfficeLv + "</color>";

        int nextLv = curBuildLv + 1;
        string currentIntrol = Singleton<Game>.Instance.StaticData.BuildingInfo1[buildType + "_" + curBuildLv].currentLvIntro;
        // The row for curBuildLv+1 is read before the max-level branch, so the table needs that
        // row even at max level.
        string nextLv_intro = Singleton<Game>.Instance.StaticData.BuildingInfo1[buildType + "_" + nextLv].currentLvIntro;
        // Slots 0 and 1 start with the current intro; the upgrade and max branches then clear slot
        // 0.
        introTXT[0].text = currentIntrol;
        introTXT[1].text = currentIntrol;
        introTXT[2].text = nextLv_intro;

        lv = openOfficeLv;
        type = buildType;
        // A level above maxLv matches no branch, keeps the earlier rank and sprite, and goes on to
        // the cost display.
        if (curBuildLv == 0)
        {
            rank = 3;//建造
            m_But.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_2", typeof(Sprite)) as Sprite;
            txt_But.text = "建造";
            IntroItem.SetActive(false);
        }
        else if (curBuildLv > 0 && curBuildLv < maxLv)
        {
            rank = 2;//升级
            m_But.GetComponent<Image>().sprite = Resources.Load("Atals_new/UIDayTest/quest_btn_3", typeof(Sprite)) as Sprite;
            txt_But.text = "升级";
            introTXT[0].text = string.Empty;
            IntroItem.SetActive(true);
        }
        else if (curBuildLv == maxLv)
        {
            rank = 1;
            // At max level the button stops taking clicks and its label image becomes fully
            // transparent. The early return skips the cost slots, which are hidden along with
            // ConsumeItem.
            m_But.GetComponent<Button>().enabled = false;
            m_But.GetComponent<Image>().overrideSprite = Resources.Load("Atals_new/UIDayTest/quest_btn_1", typeof(Sprite)) as Sprite; ;
            txt_But.text = "已满级";
            Color col = img_But.color;
            col.a = 0;
            img_But.color = col;

            introTXT[0].text = string.Empty;
            IntroItem.SetActive(true);
            nextLvTXT.text = null;
            introTXT[2].text = null;
            ConsumeItem.SetActive(false);
            BuildLvTXT.text = " " + curBuildLv + "级";
            return;
        }

        // Level 0 shows no level text; level 3, for example, shows " 3级".
        if (curBuildLv == 0)
        {
            BuildLvTXT.text = string.Empty;
        }
        else
        {
            BuildLvTXT.text = " " + curBuildLv + "级";
        }

        // Costs are read from the current-level row, not the next-level row.
        int foodNum = Singleton<Game>.Instance.StaticData.BuildingInfo1[buildType + "_" + curBuildLv].food;
        int ironNum = Singleton<Game>.Instance.StaticData.BuildingInfo1[buildType + "_" + curBuildLv].iron;
        int goldNum = Singleton<Game>.Instance.StaticData.BuildingInfo1[buildType + "_" + curBuildLv].golds;
        // num is the next free slot. Only positive costs take a slot, in gold, iron, food order,
        // so gold 0, iron 50, food 20 puts iron in slot 0 and food in slot 1. Slots not filled
        // here keep their earlier text.
        int num = 0;

        if (goldNum > 0)
        {
            if (ResourcesGold(goldNum))
                ConsumesTXT[num].text = "<color=#31B643FF>" + Saver.scienceNum(goldNum) + "</color>";
            else
                ConsumesTXT[num].text = "<color=#FF0000FF>" + Saver.scienceNum(goldNum) + "</color>";

            img_Materials[num].overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_gold", typeof(Sprite)) as Sprite;
            num++;
        }

        if (ironNum > 0)
        {
            if (ResourcesIron(ironNum))
                ConsumesTXT[num].text = "<color=#31B643FF>" + Saver.scienceNum(ironNum) + "</color>";
            else
                ConsumesTXT[num].text = "<color=#FF0000FF>" + Saver.scienceNum(ironNum) + "</color>";

            img_Materials[num].overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_stone", typeof(Sprite)) as Sprite;
            num++;
        }

        if (foodNum > 0)
        {
            if (ResourcesFood(foodNum))
                ConsumesTXT[num].text = "<color=#31B643FF>" + Saver.scienceNum(foodNum) + "</color>";
            else
                ConsumesTXT[num].text = "<color=#FF0000FF>" + Saver.scienceNum(foodNum) + "</color>";

            img_Materials[num].overrideSprite = Resources.Load("Atlas/Icon/Resources/icon_food", typeof(Sprite)) as Sprite;
        }
    }

    /// <summary>
    /// Each check compares one saved total from Saver.GetRes with the cost; an equal amount counts
    /// as enough.
    /// </summary>
    private bool ResourcesGold(int gold)
    {
        if (Saver.GetRes("S_Coins") >= gold)
            return true;
        else
            return false;
    }

    private bool ResourcesIron(int iron)
    {
        if (Saver.GetRes("S_Iron") >= iron)
            return true;
        else
            return false;
    }

    private bool ResourcesFood(int food)
    {
        if (Saver.GetRes("S_Food") >= food)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Plays the button sound and sends EB_BuildUpgrade carrying only the building type.
    /// </summary>
    public void OnClickBuild_Up(int type,int rank)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        MVC.SendEvent("EB_BuildUpgrade", type);
    }

    /// <summary>
    /// If this object is deactivated within 0.8 s, the coroutine stops and the effect stays on
    /// until the next Init hides it.
    /// </summary>
    public void PlayAnimation()
    {
        StartCoroutine(PlayLeveUp());
    }

    IEnumerator PlayLeveUp()
    {
        fx_iconlvup.SetActive(true);

        // WaitForSeconds counts scaled time, so the effect's visible span follows Time.timeScale.
        yield return new WaitForSeconds(0.8f);

        fx_iconlvup.SetActive(false);
    }
}
