using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one skill of a hero: its name, its description and the level it is at.
/// </summary>
public class UISkillDescAlert : MonoBehaviour
{
	public Text txt_name;
	public Text txt_desc;
	public Text txt_lv;
	public Button btn_close;

	public void Init(AboutHeroArgs hero, int skill, int lv)
	{
		txt_name.text = hero.SkillName[skill];
		txt_desc.text = hero.SkillDescribe[skill];
		txt_lv.text = "Lv." + lv;
		btn_close.onClick.RemoveAllListeners();
		btn_close.onClick.AddListener(() => gameObject.SetActive(false));
	}
}
