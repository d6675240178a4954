/*
 * Shows a before-and-after preview for raising a saved hero and asks for its cost on confirm. Init
 * reads the hero row and spends its stored exp level by level up to the next advance level. The
 * stats added in the preview are the current advance row plus each gained level's growth row.
 * OnClickOk sends E_ReduceResource with the coin, S_War1 and S_War2 costs for the current level,
 * then calls the close delegate that Init stored.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class RiseOrder : MonoBehaviour {
	 

	
	public HeroClass cur_class;
	public HeroClass next_Class;
	public Text cur_lv;
	public Text next_lv;
	public Text cur_hp;
	public Text next_hp;
	public Text cur_att;
	public Text next_att;
	public Text cur_arm;
	public Text next_arm;
	public Text cur_speed;
	public Text next_speed;
	
	public Image skillIcon;
	public Text skillLv;

    public GameObject skill;
    public GameObject midelTitle;

    private int id;
    private Delegate.FuncClose close;
    public void Init(int id, AboutHeroArgs about,Delegate.FuncClose close) {
        this.close = close;
        this.id = id;
        int lv = Singleton<Game>.Instance.Create.SQLhero[id].lv;
        //根据当前等级和当前经验 获取下个等级
        int nextlv = Singleton<Game>.Instance.Create.SQLhero[id].lv;
        //获取当前进阶信息
        int curAdnce = Singleton<Game>.Instance.Create.SQLhero[id].advance;

        //-------获取下个阶加的属性
        int[] attribute = new int[4];
        // attribute starts as four zeros. When a row exists for the current advance, it is
        // replaced with a copy of that row, which may be longer than four; its column 4 drives the
        // skill preview below.
        if (about.m_heroAdcance.Length > curAdnce && about.m_heroAdcance[curAdnce] != null)
        {
            attribute = new int[about.m_heroAdcance[curAdnce].Length];
            for (int i = 0; i < about.m_heroAdcance[curAdnce].Length; i++)
            {
                attribute[i] = about.m_heroAdcance[curAdnce][i];
            }
        }
        int exp = Singleton<Game>.Instance.Create.SQLhero[id].exp;
        // A level is gained only while the next level's cost is strictly below the remaining exp.
        // For example, at level 10 with exp 250 and costs of 100 and 200 for levels 11 and 12, it
        // reaches level 11 with 150 left and then stops. The loop also stops at about.lv[curAdnce
        // + 1] once that level has "!" data or is 200 or above.
        while (DataTools.getHeroUpResGhost(nextlv + 1 + string.Empty) < exp) {
            if ((DataTools.GetHeroUpRes(nextlv + "!")==null && nextlv < 200) || about.lv.Length<=curAdnce+1 || about.lv[curAdnce + 1] != nextlv)//未到进阶
            {
                nextlv++;
                exp -= DataTools.getHeroUpResGhost(nextlv + string.Empty);

                if (about.m_heroLvUp.Length > curAdnce + 1 && about.m_heroLvUp[curAdnce + 1] != null)
                {
                    for (int i = 0; i < about.m_heroLvUp[curAdnce + 1].Length; i++)
                    {
                        attribute[i] += about.m_heroLvUp[curAdnce + 1][i];
                    }
                }

            }
            else
            {
                break;
            }
        }
        //-基本信息初始化
        //---当前阶
        cur_class.MaxStars = about.m_star;
        cur_class.CurStar = curAdnce;
        cur_lv.text = lv + string.Empty;
        cur_hp.text = Singleton<Game>.Instance.Create.SQLhero[id].hp + string.Empty;
        cur_att.text = Singleton<Game>.Instance.Create.SQLhero[id].att + string.Empty;
        cur_arm.text = Singleton<Game>.Instance.Create.SQLhero[id].def + string.Empty;
        cur_speed.text = Singleton<Game>.Instance.Create.SQLhero[id].speed+string.Empty;
        //--预升阶
        next_Class.MaxStars = about.m_star;
        next_Class.CurStar = curAdnce +1;
        // The next level shown is the advance's level cap, not nextlv.
        next_lv.text = string.Empty + about.lv[curAdnce + 1];
        next_hp.text = Singleton<Game>.Instance.Create.SQLhero[id].hp + attribute[0] + string.Empty;
        next_att.text = Singleton<Game>.Instance.Create.SQLhero[id].att + attribute[1] + string.Empty;
        next_arm.text = Singleton<Game>.Instance.Create.SQLhero[id].def + attribute[2] + string.Empty;
        next_speed.text = Singleton<Game>.Instance.Create.SQLhero[id].speed + attribute[3] + string.Empty;
        if (about.m_heroAdcance.Length > curAdnce && about.m_heroAdcance[curAdnce] != null)
        {
            // The skill preview is hidden when column 4 of the current advance row is 0 and m_star
            // is 6 or less. Otherwise, a column value v gives skill index floor((v-1)/3) and icon
            // SkillsFigure[(v-2)%3+1]; for example, v = 5 gives index 1 and icon 1.
            if (about.m_heroAdcance[Singleton<Game>.Instance.Create.SQLhero[id].advance][4] == 0&&about.m_star<=6)
            {
                skill.SetActive(false);
                midelTitle.SetActive(false);
            } 
            else {
                skill.SetActive(true);
                midelTitle.SetActive(true);
                int slv = Util.SkillLv(Mathf.FloorToInt((about.m_heroAdcance[Singleton<Game>.Instance.Create.SQLhero[id].advance][4] - 1) / 3f),about, Singleton<Game>.Instance.Create.SQLhero[id].advance<6? Singleton<Game>.Instance.Create.SQLhero[id].advance:Singleton<Game>.Instance.Create.SQLhero[id].star);
                skillIcon.sprite = Resources.Load("Atlas/Icon/Skills/" + about.SkillsFigure[(about.m_heroAdcance[Singleton<Game>.Instance.Create.SQLhero[id].advance][4] - 2) % 3 + 1], typeof(Sprite)) as Sprite;
                skillLv.text = "LV." + slv;
            }
        }
    }

    /// <summary>
    /// During the beginner guide, the click first moves the guide to its next step. The costs are
    /// read with the current level plus "!", and close must be non-null because it is called
    /// unconditionally.
    /// </summary>
    public void OnClickOk()
    {
        //如果在新手引导的时候点击了界面中的按钮，将新手引导值推到下一步
        if (PlayerPrefs.GetString("BeginnerGuide") == "true")
        {
            MVC.SendEvent("E_NextGuide", null);
        }


        //当前英雄的等级，消耗
        ReduceResourceArgs arg = new ReduceResourceArgs();
        arg.id = this.id;
        arg.eventName = "E_UpdateHeroLv";
        arg.resNum = new Dictionary<string, int>();
        //升级所需的金币
        arg.resNum.Add("S_Coins", DataTools.getHeroUpResCoin(Singleton<Game>.Instance.Create.SQLhero[id].lv+"!"));
        //升级所需的恐灵
        arg.resNum.Add("S_War1", DataTools.getHeroUpResGhost(Singleton<Game>.Instance.Create.SQLhero[id].lv + "!"));
        //升级所需要的升阶石
        arg.resNum.Add("S_War2", DataTools.getHeroUpResStone(Singleton<Game>.Instance.Create.SQLhero[id].lv + "!"));
        
       
        MVC.SendEvent("E_ReduceResource", arg);
		close ();
    }
}
