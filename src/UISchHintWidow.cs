/*
 * Confirms a diamond-paid speed-up of one college's study. AddSpeed binds the button to the
 * college, price and button index; the click spends the diamonds, saves a start time moved back by
 * the level's study time, and tells UISchool which button should finish at once.
 */
using UnityEngine;
using UnityEngine.UI;

public class UISchHintWidow : MonoBehaviour {

	public Text Num;
	public Image Img;
	public Text Text_2;
	public Button Btn;
	public Delegate.FuncClose close;

	private int index;

	public void AddSpeed(CollegeInfo info,int Num,int index)
	{
		this.index = index;
		// Old listeners are removed so a reused window charges only once per click.
		Btn.onClick.RemoveAllListeners ();
		Btn.onClick.AddListener (() => {
			OnclickAddSpeed(info,Num);
		});
	}
	/// <summary>
	/// Ons the clickadd speed.
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="num">Number.</param>
	public void OnclickAddSpeed (CollegeInfo info, int num)
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent ("E_NextGuide");
		}
		SQLCollegeArgs SQLCollege = Singleton<Game>.Instance.Create.SQLCollege [info.id];
		// Holding exactly num diamonds is enough; with fewer, a toast appears and nothing is
		// deducted. Either way resources are refreshed and the window closes through close, which
		// must already be set.
		if (Saver.GetRes ("S_Diamond") < num) {

			ToastArgs args = new ToastArgs ();
			args.text = "钻石不足";
			MVC.SendEvent ("EB_NEWTips",args);
		} else {
			Saver.DeductRes ("S_Diamond", num);
			Saver.SetResearchStartTime (Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - info.StudyTime [SQLCollege.lv] + "-" + info.id,info.id);
			MVC.SendEvent ("EB_SchoolAccelerate",index);
		}
		MVC.SendEvent ("EB_ResAndMoneyUpd");
		close ();
	}
}
