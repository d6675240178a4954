using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Asks before a hero's star is raised: shows the hero and its star now and after, and runs the
/// given action when the player confirms.
/// </summary>
public class UIRisingStarsAlert : MonoBehaviour
{
	public Text txt_name;
	public Text txt_star;
	public Button btn_ok;
	public Button btn_cancel;

	public void Init(int id, Delegate.FuncClose ok)
	{
		SQLHero hero = Singleton<Game>.Instance.Create.SQLhero[id];
		txt_name.text = DataTools.GetAboutHeroDes(hero.tableID).m_heroName;
		txt_star.text = hero.star + "星 → " + (hero.star + 1) + "星";
		btn_ok.onClick.RemoveAllListeners();
		btn_ok.onClick.AddListener(() =>
		{
			gameObject.SetActive(false);
			ok();
		});
		btn_cancel.onClick.RemoveAllListeners();
		btn_cancel.onClick.AddListener(() => gameObject.SetActive(false));
	}
}
