/*
 * Shows a hero's level, experience bar and skill list. ShowSkill stores about, id and type, which
 * the Lv setter reads, so ShowSkill must run before Lv is set. Exp should also be set before Lv,
 * since Lv draws the bar from cur_exp. Each slot below m_skillNum gets an icon, level, name and
 * lock text; slot 0 is always unlocked, and slot i is unlocked once an advance row whose column 4
 * equals i+1 has been reached.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeroSkill : MonoBehaviour {
    public HeroClass hclass;
    public Slider expLoading;
	public Text lv;
	public Text exp;
    public GameObject[] skills;

    private AboutHeroArgs about;
    private int id;
    private int type;
    private int cur_exp;
    private void HideSkill()
    {
        foreach (GameObject o in skills)
        {
            o.SetActive(false);
        }
    }

    /// <summary>
    /// These write-only setters forward straight to the HeroClass star display.
    /// </summary>
    public int HeroClass
    {
        set
        {
            hclass.CurStar = value;
        }
    }
    public int MaxHeroClass
    {
        set
        {
            hclass.MaxStars = value;
        }
    }
    public int Exp
    {

        set
        {
            cur_exp = value;
            
        }
    }
	/// <summary>
	/// Shows the level against the cap for the current advance, and fills the bar with cur_exp over
	/// the cost of the next level. For a saved hero the advance and star come from its row;
	/// otherwise advance is 0 and star is m_star.
	/// </summary>
	public int Lv {
		set {
            int star = about.m_star;//当前阶
            int adv = 0;//当前等级
            //如是我的英雄则重新赋值
            if (type == 1)
            {
                adv = Singleton<Game>.Instance.Create.SQLhero[id].advance;
                star = Singleton<Game>.Instance.Create.SQLhero[id].star;
            }

			lv.text = value + "/" + about.lv[adv];
          
            int max = DataTools.getHeroUpResGhost(value + 1 + string.Empty);
            exp.text = cur_exp + "/" + max;
            expLoading.value = (cur_exp  * 1.0f) / max;
            // The bar stays at cur_exp over max except in two cases. At maxLv[star], the bar is
            // full and shows that level's own cost twice. When the level equals the advance cap,
            // "!" data exists for it and cur_exp reaches max, the bar is forced full.
            if ( DataTools.GetHeroUpRes(value + "!") == null || about.lv[adv] != value || cur_exp < max|| value == about.maxLv[star])
            {
                if (value == about.maxLv[star]) {
                    expLoading.value = 1;
                    int temp = DataTools.getHeroUpResGhost(value + string.Empty);
                    exp.text = temp + "/" + temp;
                }
                return;
            }
            expLoading.value = 1;
		}
	}

    private void OnEnable()
    {
        if (gameObject.activeSelf)
        {
         
        }
    }
	public void ShowSkill(AboutHeroArgs args, int id, int type) {
        this.type = type;
        this.id = id;
        this.about = args;
        HideSkill();
        // For a saved hero, the skill level uses advance while it is below 6 and the star after
        // that; for a table hero it uses m_star.
        int advnce = args.m_star;//当前阶
        if (type == 1) {
            advnce = Singleton<Game>.Instance.Create.SQLhero[id].advance < 6 ? Singleton<Game>.Instance.Create.SQLhero[id].advance : Singleton<Game>.Instance.Create.SQLhero[id].star;
        }
        for (int i = 0; i < skills.Length; i++) { 
            if(args.m_skillNum>i){
                skills[i].SetActive(true);
                SkillItem sitem = skills[i].GetComponent<SkillItem>();
                sitem.icon.sprite = Resources.Load("Atlas/Icon/Skills/"+args.SkillsFigure[i],typeof(Sprite))as Sprite;
                sitem.lv.text = "LV."+ Util.SkillLv_S(i, args, advnce);
                sitem.name.text = args.SkillName[i];
                if (i == 0)
                {
                    sitem.desc.text = "<color=#48FF00FF>已解锁</color>";
                    sitem.icon.material = null;
                }
                else {
                    
                    int advc=0;//显示上阶
                    // Finds the first advance row whose column 4 equals i+1 and shows its position
                    // plus one as the unlock tier. The search stops at a null row, and the tier
                    // stays 0 when no row matches.
                    for (int index=0;index<about.m_heroAdcance.Length;index++)
                    {
                        if (about.m_heroAdcance[index] == null) {
                            break;
                        }
                        if (about.m_heroAdcance[index][4] == i + 1) {
                            advc = index+1;
                            break;
                        }
                    }
                    sitem.desc.text = advc+"阶可解锁";
                    sitem.icon.material = Resources.Load<Material>(PrefabsKey.GreyMaterial);
                    if (type == 1) {
                        // A saved hero unlocks the skill when any of its first advance rows, up to
                        // its current advance count, names it.
                        for (int index = 0; index < Singleton<Game>.Instance.Create.SQLhero[id].advance; index++)
                        {
                            if (about.m_heroAdcance[index][4] == i + 1)
                            {
                                sitem.desc.text = "<color=#48FF00FF>已解锁</color>";
                                sitem.icon.material = null;
                                break;
                            }
                        }
                    }
                }
               
                // k gives each listener its own slot index. RemoveAllListeners keeps repeated
                // ShowSkill calls from stacking popups on one button.
                int k = i;
                skills[i].GetComponent<Button>().onClick.RemoveAllListeners();
                skills[i].GetComponent<Button>().onClick.AddListener(()=>{
                    GameObject skillmsg = PrefabsKey.Load(PrefabsKey.UISkillDescAlert);
                    skillmsg.GetComponent<UISkillDescAlert>().Init(args, k,Util.SkillLv(k, args, advnce));
                    if (!skillmsg.activeSelf)
                        skillmsg.SetActive(true);
                });
            }
        }
	}
}
/// <summary>
/// Holds the UI parts of one skill slot that ShowSkill fills in.
/// </summary>
public class SkillItem:MonoBehaviour{
    public Text skillType;
    public Image icon;
    public Text lv;
    public Text name;
    public Text desc;

	
}
