/*
 * Fills one row of a challenge list in gold, brave or hero mode. Each mode reads a ChallengeInfo
 * entry for level i to get power, two reward amounts and an unlock level. Each Init sets the level
 * icon and number, and wires the reward icons to open a detail popup. It hides the second reward
 * when its amount is not positive. The challenge button is enabled only when the saved office
 * level (default 1) reaches the unlock level, and is greyed otherwise. Popups send EB_Buy, and the
 * challenge button sends a mode-specific event with the level.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ChallengeItem : MonoBehaviour
{
    [SerializeField]
    private Image Img_LevelIcon;

    [SerializeField]
    private GameObject btn_Img1;
    [SerializeField]
    private GameObject btn_Img2;

    [SerializeField]
    private Image res_img1;
    [SerializeField]
    private Image res_img2;

    [SerializeField]
    private Text txt_Btn1;
    [SerializeField]
    private Text txt_Btn2;

    [SerializeField]
    private Text LevelTXT;
    [SerializeField]
    private Text PowerTXT;
    [SerializeField]
    private Text UnlockLvTXT;
    [SerializeField]
    private Button Btn_Challenge;

    [SerializeField]
    private GameObject fx_ChanllengeSelect;

    /// <summary>
    /// Shown only while the row is locked, holding the required castle level.
    /// </summary>
    public Text lockTxtDesc;
    /// <summary>
    /// 初始化金币副本界面
    /// </summary>
    public void InitGoldChallenge(int i)
    {
        // Gold mode takes power and unlock from the g_ fields and its amounts from gold1 and
        // gold2.
        int power = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].g_power;
        int gold1 = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].gold1;
        int gold2 = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].gold2;
        int unlock = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].g_unlock;

        // The icon path is built from i, so every level needs a matching xunbao_img_<i> sprite.
        Img_LevelIcon.overrideSprite = Resources.Load("Atals_new/UIXunbaoShip/xunbao_img_" + i, typeof(Sprite)) as Sprite;
        LevelTXT.text = i.ToString();
        // Both gold rewards show the picture of resource 1, and both open resource 1's popup.
        res_img1.overrideSprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[1].picture, typeof(Sprite)) as Sprite;
        btn_Img1.GetComponent<Button>().onClick.RemoveAllListeners();
        btn_Img1.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_resources(1); });
        // The first amount gets an "x" prefix and Saver.scienceNum formatting; the second amount
        // below is shown as a plain number.
        txt_Btn1.text = "x" + Saver.scienceNum(gold1);

        // No branch calls SetActive(true), so once the second reward is hidden it stays hidden for
        // later Init calls on this row.
        if (gold2 > 0)
        {
            res_img2.overrideSprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[1].picture, typeof(Sprite)) as Sprite;
            txt_Btn2.text = gold2.ToString();
            btn_Img2.GetComponent<Button>().onClick.RemoveAllListeners();
            btn_Img2.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_resources(1); });
        }
        else
        {
            btn_Img2.SetActive(false);
        }

        PowerTXT.text = Saver.scienceNum(power);


        // Unlocked when the saved OfficeLv (default 1) is at least unlock; with unlock 5 and
        // office level 4 the button is disabled and the text reads 城堡5级可解锁.
        if (PlayerPrefs.GetInt("OfficeLv", 1) >= unlock)
        {
            Btn_Challenge.enabled = true;
            UnlockLvTXT.text = "挑战";
            // Clearing the material removes any grey material set by an earlier locked Init.
            Btn_Challenge.GetComponent<Image>().material = null;
            lockTxtDesc.gameObject.SetActive(false);
        }
        else
        {
            // Disabling the Button component stops clicks; the grey material only changes the
            // look.
            Btn_Challenge.enabled = false;
            Btn_Challenge.GetComponent<Image>().material = Resources.Load(PrefabsKey.GreyMaterial, typeof(Material)) as Material;
            UnlockLvTXT.text = "未解锁";
            lockTxtDesc.text = "城堡" + unlock + "级可解锁";
            lockTxtDesc.gameObject.SetActive(true);
        }

        // The listener captures this local copy and sends it as the level when clicked.
        int challengelv = i;
        // Old listeners are cleared first so repeated Init calls do not send several events per
        // click.
        Btn_Challenge.onClick.RemoveAllListeners();
        Btn_Challenge.onClick.AddListener(() => { OnClickWhichGoldChallenge(challengelv); });
    }

    /// <summary>
    /// 初始化勇气副本界面
    /// </summary>
    public void InitBraveChallenge(int i)
    {
        // Brave mode takes power and unlock from the b_ fields and its amounts from resources1 and
        // resources2.
        int power = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].b_power;
        int resource1 = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].resources1;
        int resource2 = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].resources2;
        int unlock = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].b_unlock;

        Img_LevelIcon.overrideSprite = Resources.Load("Atals_new/UIXunbaoShip/xunbao_img_" + i, typeof(Sprite)) as Sprite;
        LevelTXT.text = i.ToString();
        // The first reward shows resource 33 and the second shows resource 6, and each opens its
        // own popup.
        res_img1.overrideSprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[33].picture, typeof(Sprite)) as Sprite;
        txt_Btn1.text = "x" + Saver.scienceNum(resource1);
        btn_Img1.GetComponent<Button>().onClick.RemoveAllListeners();
        btn_Img1.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_resources(33); });

        if (resource2 > 0)
        {
            res_img2.overrideSprite = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[6].picture, typeof(Sprite)) as Sprite;
            txt_Btn2.text = resource2.ToString();
            btn_Img2.GetComponent<Button>().onClick.RemoveAllListeners();
            btn_Img2.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_resources(6); });
        }
        else
        {
            btn_Img2.SetActive(false);
        }

        PowerTXT.text = Saver.scienceNum(power);
        if (PlayerPrefs.GetInt("OfficeLv", 1) >= unlock)
        {
            Btn_Challenge.enabled = true;
            UnlockLvTXT.text = "挑战";
            Btn_Challenge.GetComponent<Image>().material = null;
            lockTxtDesc.gameObject.SetActive(false);
        }
        else
        {
            Btn_Challenge.enabled = false;
            UnlockLvTXT.text = "未解锁";
            lockTxtDesc.text = "城堡" + unlock + "级可解锁";
            lockTxtDesc.gameObject.SetActive(true);
            Btn_Challenge.GetComponent<Image>().material = Resources.Load(PrefabsKey.GreyMaterial, typeof(Material)) as Material;
        }

        int challengelv = i;
        Btn_Challenge.onClick.RemoveAllListeners();
        Btn_Challenge.onClick.AddListener(() => { OnClickWhichBraveChallenge(challengelv); });
    }

    /// <summary>
    /// Hero mode takes power and unlock from the h_ fields and shows hero1 and hero2 as hero piece
    /// 1 and piece 2.
    /// </summary>
    public void InitHeroChallenge(int i)
    {
        int power = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].h_power;
        int num1 = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].hero1;
        int num2 = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].hero2;
        int unlock = Singleton<Game>.Instance.StaticData.ChallengeInfo[i].h_unlock;

        Img_LevelIcon.overrideSprite = Resources.Load("Atals_new/UIXunbaoShip/xunbao_img_" + i, typeof(Sprite)) as Sprite;
        LevelTXT.text = i.ToString();
        // Piece sprites come from HeroesPiecesInfo under Atals_new, not from the Atlas resource
        // table.
        res_img1.overrideSprite = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[1].picture, typeof(Sprite)) as Sprite;
        // In this mode neither amount gets the "x" prefix or science formatting.
        txt_Btn1.text = num1.ToString();
        btn_Img1.GetComponent<Button>().onClick.RemoveAllListeners();
        btn_Img1.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_HeroDebris(1); });

        if (num2 > 0)
        {
            res_img2.overrideSprite = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[2].picture, typeof(Sprite)) as Sprite;
            txt_Btn2.text = num2.ToString();
            btn_Img2.GetComponent<Button>().onClick.RemoveAllListeners();
            btn_Img2.GetComponent<Button>().onClick.AddListener(() => { OnClickBackPack_HeroDebris(2); });
        }
        else
        {
            btn_Img2.SetActive(false);
        }

        PowerTXT.text = Saver.scienceNum(power);


        if (PlayerPrefs.GetInt("OfficeLv", 1) >= unlock)
        {
            Btn_Challenge.enabled = true;
            UnlockLvTXT.text = "挑战";
            Btn_Challenge.GetComponent<Image>().material = null;
            lockTxtDesc.gameObject.SetActive(false);
        }
        else
        {
            Btn_Challenge.enabled = false;
            UnlockLvTXT.text = "未解锁";
            lockTxtDesc.text = "城堡" + unlock + "级可解锁";
            lockTxtDesc.gameObject.SetActive(true);
            Btn_Challenge.GetComponent<Image>().material = Resources.Load(PrefabsKey.GreyMaterial, typeof(Material)) as Material;
        }

        int challengelv = i;
        Btn_Challenge.onClick.RemoveAllListeners();
        Btn_Challenge.onClick.AddListener(() => { OnClickWhichHeroChallenge(challengelv); });
    }

    /// <summary>
    /// Builds a resource detail popup from ResourcesInfo[id]: an ImageBox with the sprite and no
    /// count, the name, a fixed not-for-sale type line and the introduce text, then sends it as
    /// EB_Buy.
    /// </summary>
    public void OnClickBackPack_resources(int id)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        showWindowsArgs showWindowsArgs = new showWindowsArgs();
        ResourcesInfo elem = Singleton<Game>.Instance.StaticData.ResourcesInfo[id];
        showWindowsArgs.id = id;
        // The ImageBox is created without a parent; the EB_Buy receiver gets it through
        // showWindowsArgs.imageBox.
        GameObject imagebox = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;

        ImageBoxArgs imageBoxArgs = new ImageBoxArgs();
        imageBoxArgs.num = null;
        imageBoxArgs.img = Resources.Load("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo[id].picture, typeof(Sprite)) as Sprite;
        imagebox.GetComponent<ImageBox>().Init(imageBoxArgs);

        showWindowsArgs.imageBox = imagebox;
        showWindowsArgs.kind = "资源";
        showWindowsArgs.name = elem.name;
        showWindowsArgs.type = "资源\n不可出售";
        showWindowsArgs.InputPanel = null;
        showWindowsArgs.resTotal = null;

        // des is a list of line arrays; this popup has one line holding one dark grey segment.
        showWindowsArgs.des = new List<desContent[]>();
        desContent[] tempDesText = new desContent[1];
        tempDesText[0] = new desContent();
        tempDesText[0].content = elem.introduce;
        tempDesText[0].m_color = new Color32(50, 50, 50, 255);
        showWindowsArgs.des.Add(tempDesText);
        MVC.SendEvent("EB_Buy", showWindowsArgs);
    }
    /// <summary>
    /// Builds a hero-piece popup from HeroesPiecesInfo[id], whose description gives the piece count
    /// needed for its star rank. Unlike the resource popup, it leaves kind unset.
    /// </summary>
    public void OnClickBackPack_HeroDebris(int id)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        showWindowsArgs showWindowsArgs = new showWindowsArgs();
        GameObject imagebox = Instantiate(Resources.Load("Prefabs/UI/ImageBox", typeof(GameObject))) as GameObject;

        ImageBoxArgs imageBoxArgs = new ImageBoxArgs();
        imageBoxArgs.num = null;
        imageBoxArgs.img = Resources.Load("Atals_new/" + Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].picture, typeof(Sprite)) as Sprite;
        imagebox.GetComponent<ImageBox>().Init(imageBoxArgs);

        showWindowsArgs.imageBox = imagebox;
        showWindowsArgs.name = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].name;
        showWindowsArgs.type = "英雄碎片\n可召唤英雄";

        // num is the number of pieces needed: 20 for 3 stars and 30 for 4 stars. Any other star
        // leaves num at 0, so the text shows 0 pieces.
        int rank, num = 0;
        rank = Singleton<Game>.Instance.StaticData.HeroesPiecesInfo[id].star;
        switch (rank)
        {
            case 3:
                num = 20;
                break;
            case 4:
                num = 30;
                break;
        }
        showWindowsArgs.InputPanel = null;
        showWindowsArgs.resTotal = null;


        showWindowsArgs.des = new List<desContent[]>();
        desContent[] tempDesText = new desContent[1];
        tempDesText[0] = new desContent();
        tempDesText[0].content = string.Format("凑齐{0}个碎片可以召唤{1}星英雄", num, rank);
        tempDesText[0].m_color = new Color32(50, 50, 50, 255);
        showWindowsArgs.des.Add(tempDesText);
        MVC.SendEvent("EB_Buy", showWindowsArgs);
    }
    private void OnClickBackPack_items(BackpackArgs e)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        MVC.SendEvent("EB_Buy", e);
    }
    /// <summary>
    /// Sends the gold-challenge event before the sound. While the saved BeginnerGuide string is
    /// "true", it also advances the guide with E_NextGuide.
    /// </summary>
    public void OnClickWhichGoldChallenge(int type)
    {
        MVC.SendEvent("EB_GoldChallenge", type);
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }
    }
    /// <summary>
    /// Plays the sound, then sends the level with EB_BraveChallenge.
    /// </summary>
    public void OnClickWhichBraveChallenge(int type)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        MVC.SendEvent("EB_BraveChallenge", type);
    }
    /// <summary>
    /// Plays the sound, then sends the level with EB_HeroChallenge.
    /// </summary>
    public void OnClickWhichHeroChallenge(int type)
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        MVC.SendEvent("EB_HeroChallenge", type);
    }
}
