/*
 * Fills a detail window for one college research item and handles its button. Init reads the
 * stored level from the SQLCollege table and the static CollegeInfo. It then sets the icon, level,
 * effect text, study time, costs and unlock text, and last overrides the button according to
 * stuOrAdd. Research spends currency, locks the item's type, stores the start time and moves the
 * id to the front of the saved study list, while HintWidow opens the speed-up dialog. Both click
 * handlers end by invoking close, and index is passed on so listeners know which row changed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class UISchWidow : MonoBehaviour {
	public UISchComItem schItem;

	public Text name, lv, time;
	public Image coin_1, coin_2;
	public Text coinNum_1, coinNum_2;
	public Text condition;
	public Text introduce;
	public Text resTime;
	public Button Btn;
	public Text BtnTxt;

	/// <summary>
	/// Invoked at the end of Research and HintWidow whatever their outcome, so it must be assigned
	/// before either button is clicked.
	/// </summary>
	public Delegate.FuncClose close;
	public Delegate.Func Refresh;

	/// <summary>
	/// Row index of this item, forwarded in the EB_SchoolStudyUpd event and to the speed-up
	/// window's AddSpeed.
	/// </summary>
	public int index;

	/// <summary>
	/// stuOrAdd selects the button mode: 2 turns it into a diamond speed-up for a running research,
	/// 3 marks it locked, and 4 shows research but disabled. Any other value keeps the normal
	/// research or max-level setup built earlier. Those mode blocks run last, so they overwrite the
	/// listener, text and costs set above them.
	/// </summary>
	public void Init (CollegeInfo info, int stuOrAdd, int index)
	{
		this.index = index;

		SQLCollegeArgs sqlInfo = Singleton<Game>.Instance.Create.SQLCollege [info.id];
		// The background frame follows the item type, and for type 3 also the job; a type or job
		// outside the listed cases leaves the current sprite in place.
		switch (info.type) {
		case 1:
			schItem.GetComponent<UISchComItem> ().iconBg.sprite = Resources.Load ("Atals_new/" + "UIShool/" + "xy_panle_skill_2", typeof(Sprite)) as Sprite;
			break;
		case 2:
			schItem.GetComponent<UISchComItem> ().iconBg.sprite = Resources.Load ("Atals_new/" + "UIShool/" + "xy_panle_skill_5", typeof(Sprite)) as Sprite;
			break;
		case 3:
			switch (info.job) {
			case 1:
				schItem.GetComponent<UISchComItem> ().iconBg.sprite = Resources.Load ("Atals_new/" + "UIShool/" + "xy_panle_skill_2", typeof(Sprite)) as Sprite;
				break;
			case 2:
				schItem.GetComponent<UISchComItem> ().iconBg.sprite = Resources.Load ("Atals_new/" + "UIShool/" + "xy_panle_skill_4", typeof(Sprite)) as Sprite;
				break;
			case 3:
				schItem.GetComponent<UISchComItem> ().iconBg.sprite = Resources.Load ("Atals_new/" + "UIShool/" + "xy_panle_skill_3", typeof(Sprite)) as Sprite;
				break;
			case 4:
				schItem.GetComponent<UISchComItem> ().iconBg.sprite = Resources.Load ("Atals_new/" + "UIShool/" + "xy_panle_skill_1", typeof(Sprite)) as Sprite;
				break;
			case 5:
				schItem.GetComponent<UISchComItem> ().iconBg.sprite = Resources.Load ("Atals_new/" + "UIShool/" + "xy_panle_skill_5", typeof(Sprite)) as Sprite;
				break;
			}
			break;
		}
		schItem.GetComponent<UISchComItem> ().icon.sprite = Resources.Load ("Atals_new/" + info.picture, typeof(Sprite)) as Sprite;
		name.text = info.name;

		// The level text shows the level being researched next, e.g. stored level 2 with maxLv 5
		// gives 3/5.
		if (sqlInfo.lv >= info.maxLv) {
			//满级
			lv.text = "满级";
		} else {
			lv.text = Singleton<Game>.Instance.Create.SQLCollege [info.id].lv + 1 + "/" + info.maxLv;
		}
		// content carries a +Profit or -Profit placeholder that is replaced with earnings values;
		// ids 4, 7 and 14 to 43 get a percent sign after the value.
		string content = info.introduce;
		// At level 0 the current value is shown as zero and the next value is earnings[0].
		if (sqlInfo.lv <= 0) {
			//等级==0
			int noObtainVal = info.earnings [0];
			if (content.IndexOf ("+Profit") != -1) {
				if (info.id == 4 ||
				    info.id == 7 ||
				    (info.id >= 14 && info.id <= 43)) {
					introduce.text = "当前等级：" + content.Replace ("+Profit", "+0%");
					introduce.text += "\n下一等级：" + content.Replace ("+Profit", "+" + noObtainVal + "%");
				} else {
					introduce.text = "当前等级：" + content.Replace ("+Profit", "+0");
					introduce.text += "\n下一等级：" + content.Replace ("+Profit", "+" + noObtainVal);
				}
			} else {
				if (info.id == 4 ||
				    info.id == 7 ||
				    (info.id >= 14 && info.id <= 43)) {
					introduce.text = "当前等级：" + content.Replace ("-Profit", "-0%");
					introduce.text += "\n下一等级：" + content.Replace ("-Profit", "-" + noObtainVal + "%");
				} else {
					introduce.text = "当前等级：" + content.Replace ("-Profit", "-0");
					introduce.text += "\n下一等级：" + content.Replace ("-Profit", "-" + noObtainVal);
				}
			}
		} else {
			//等级大于0
			int obtainVal = info.earnings [sqlInfo.lv - 1];
			// Below level 5 the next value is earnings[lv], e.g. level 2 shows earnings[1] now and
			// earnings[2] next. From level 5 on, only the current value is shown under the
			// max-level label.
			int getVal = 0;
			if (sqlInfo.lv >= 5) {
				getVal = info.earnings [sqlInfo.lv - 1];
			} else {
				getVal = info.earnings [sqlInfo.lv];
			}
			if (sqlInfo.lv < 5) {
				if (content.IndexOf ("+Profit") != -1) {
					if (info.id == 4 ||
					    info.id == 7 ||
					    (info.id >= 14 && info.id <= 43)) {
						introduce.text = "当前等级：" + content.Replace ("+Profit", "+" + obtainVal.ToString ()) + "%";
						introduce.text += "\n下一等级：" + content.Replace ("+Profit", "+" + getVal.ToString ()) + "%";
					} else {
						introduce.text = "当前等级：" + content.Replace ("+Profit", "+" + obtainVal.ToString ());
						introduce.text += "\n下一等级：" + content.Replace ("+Profit", "+" + getVal.ToString ());
					}
				} else {
					if (info.id == 4 ||
					    info.id == 7 ||
					    (info.id >= 14 && info.id <= 43)) {
						introduce.text = "当前等级：" + content.Replace ("-Profit", "-" + obtainVal.ToString ()) + "%";
						introduce.text += "\n下一等级：" + content.Replace ("-Profit", "-" + getVal.ToString ()) + "%";
					} else {
						introduce.text = "当前等级：" + content.Replace ("-Profit", "-" + obtainVal.ToString ());
						introduce.text += "\n下一等级：" + content.Replace ("-Profit", "-" + getVal.ToString ());
					}
				}
			} else {
				// In the max-level text, ids 14 to 43 take the +Profit branch even when content
				// has no +Profit.
				if (content.IndexOf ("+Profit") != -1 || (info.id >= 14 && info.id <= 43)) {
					if (info.id == 4 ||
					    info.id == 7 ||
					    (info.id >= 14 && info.id <= 43)) {
						introduce.text = "已满级：" + content.Replace ("+Profit", "+" + obtainVal.ToString ()) + "%";
					} else {
						introduce.text = "已满级：" + content.Replace ("+Profit", "+" + obtainVal.ToString ());
					}
				} else {
					if (info.id == 4 ||
					    info.id == 7 ||
					    (info.id >= 14 && info.id <= 43)) {
						introduce.text = "已满级：" + content.Replace ("-Profit", "-" + obtainVal.ToString ()) + "%";
					} else {
						introduce.text = "已满级：" + content.Replace ("-Profit", "-" + obtainVal.ToString ());
					}
				}
			}
		}

		// The study time for the next level is read from StudyTime, indexed by the current level;
		// a level past the end of the array shows zero time.
		if (sqlInfo.lv < info.StudyTime.Length) {
			time.text = TimeTransformation (Saver.GetCollegeTime (info.StudyTime [sqlInfo.lv]));
		} else {
			time.text = "00:00:00";
		}
		//消耗play
		if (info.type == 1 || info.type == 2) {
			coin_2.gameObject.SetActive (false);
			coinNum_2.gameObject.SetActive (false);
			// Types 1 and 2 cost coins only, with price indexed by the current level. A level at
			// or past price.Length is treated as maxed, with the button disabled and greyed. Any
			// cost the player cannot cover is drawn in red.
			if (sqlInfo.lv < info.price.Length) {
				coin_1.enabled = true;
				if (info.price [sqlInfo.lv] > Saver.GetRes ("S_Coins")) {
					coinNum_1.text = "<color=#FF0000FF>" + Saver.scienceNum (info.price [sqlInfo.lv]) + "</color>";
				} else {
					coinNum_1.text = Saver.scienceNum (info.price [sqlInfo.lv]);
				}

				resTime.text = string.Empty;
					Btn.GetComponent<Button> ().onClick.RemoveAllListeners ();
					// Listeners are cleared first because the same button is reused each time Init
					// runs.
					Btn.GetComponent<Button> ().onClick.AddListener (delegate {
						Research (info, info.type);
					});
				BtnTxt.text = "研究";
			} else {
				coinNum_1.text = "0";
				Btn.enabled = false;
				Btn.GetComponent<Image> ().material = Resources.Load (PrefabsKey.GreyMaterial, typeof(Material)) as Material;
				BtnTxt.text = "已满级";
			}
		} else {
			// Every other type costs coins plus fateStone, which is checked against S_Hun, and its
			// research is started with type 3.
			if (sqlInfo.lv < info.price.Length) {
				coin_1.enabled = true;
				coin_2.enabled = true;
				if (info.price [sqlInfo.lv] > Saver.GetRes ("S_Coins")) {
					coinNum_1.text = "<color=#FF0000FF>" + Saver.scienceNum (info.price [sqlInfo.lv]) + "</color>";
				} else {
					coinNum_1.text = Saver.scienceNum (info.price [sqlInfo.lv]);
				}
				if (info.fateStone > Saver.GetRes ("S_Hun")) {
					coinNum_2.text = "<color=#FF0000FF>" + info.fateStone + "</color>";
				} else {
					coinNum_2.text = info.fateStone.ToString ();
				}

				resTime.text = string.Empty;
					Btn.GetComponent<Button> ().onClick.RemoveAllListeners ();
					Btn.GetComponent<Button> ().onClick.AddListener (delegate {
						Research (info, 3);
					});
				BtnTxt.text = "研究";
			} else {
				coin_2.enabled = true;
				coinNum_1.text = "0";
				Btn.enabled = false;
				coinNum_2.text = "0";
				Btn.GetComponent<Image> ().material = Resources.Load (PrefabsKey.GreyMaterial, typeof(Material)) as Material;
				BtnTxt.text = "已满级";
			}
		}
		//解锁条件
		if (PlayerPrefs.GetInt ("BuildLV14", 0) < info.Unlock) {
			condition.text = "<color=#FB1E1EFF>学院" + info.Unlock + "级</color>";
		} else {
			condition.text = "<color=#FFFFFFFF>学院" + info.Unlock + "级</color>";
		}

		//加速研究
		if (stuOrAdd == 2) {
			PlayerPrefs.SetInt ("IsAddSpeed", 1);
			coin_2.enabled = false;
			coinNum_2.enabled = false;
			resTime.gameObject.SetActive (true);
			resTime.text = "倒计时";

			// Remaining time is the total study time minus the time elapsed since the start stored
			// by Research, both in game resource time. The cost is one diamond per started minute,
			// e.g. 125 seconds left gives ceil(2.08) = 3; zero or less remaining costs 0.
			long starTime = Convert.ToInt64 (PlayerPrefs.GetString ("SchStartTime_" + info.id, "0"));
			long progTime = Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - starTime;
			long specialTime = Saver.GetCollegeTime (info.StudyTime [sqlInfo.lv]) - progTime;
			int num = 0;
			if (specialTime > 0) {
				num = Mathf.CeilToInt (specialTime / 60.0f);
			}
			String numstr = Saver.scienceNum (num);
			if (int.Parse (numstr) > Saver.GetRes ("S_Diamond")) {
				coinNum_1.text = "<color=#FF0000FF>" + Saver.scienceNum (int.Parse (numstr)) + "</color>";
			} else {
				coinNum_1.text = Saver.scienceNum (int.Parse (numstr));
			}
			// The coin slot is reused to show the gem icon in speed-up mode.
			coin_1.sprite = Resources.Load ("Atlas/Icon/Resources/" + "icon_gem", typeof(Sprite)) as Sprite;
			Btn.GetComponent<Button> ().onClick.RemoveAllListeners ();
			Btn.GetComponent<Button> ().onClick.AddListener (delegate {
				HintWidow (info, num);
			});
			BtnTxt.text = "加速研究";
		}
		//被锁定的状态
		if (stuOrAdd == 3) {
			resTime.text = string.Empty;
			Btn.GetComponent<Button> ().enabled = false;
			Btn.GetComponent<Image> ().material = Resources.Load (PrefabsKey.GreyMaterial, typeof(Material)) as Material;
			BtnTxt.text = "未解锁";
		}

		if (stuOrAdd == 4) {
			resTime.text = string.Empty;
			Btn.GetComponent<Button> ().enabled = false;
			Btn.GetComponent<Image> ().material = Resources.Load (PrefabsKey.GreyMaterial, typeof(Material)) as Material;
			BtnTxt.text = "研究";
		}
	}

	/// <summary>
	/// type decides the payment (1 or 2 take coins only, 3 takes coins plus fateStone), while the
	/// lock key uses info.type. Nothing is charged at max level or while another research of the
	/// same type holds its lock, and a toast explains the lock case.
	/// </summary>
	public void Research (CollegeInfo info, int type)
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent ("E_NextGuide", null);
		}

		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		SQLCollegeArgs sqlInfo = Singleton<Game>.Instance.Create.SQLCollege [info.id];
		if (sqlInfo.lv < info.maxLv) {
			// SchStudyLock plus the type allows one running research per type; this method sets it
			// to 1 on success.
			if (PlayerPrefs.GetInt ("SchStudyLock" + info.type, 0) <= 0) {
				//当前类型未被锁定时可以执行
				if (type == 1 || type == 2) {
					if (Saver.GetRes ("S_Coins") < info.price [sqlInfo.lv]) {
						var args = new ToastArgs ();
						args.text = "金币不足";
						MVC.SendEvent ("EB_NEWTips", args);
					} else {
						Saver.DeductRes ("S_Coins", info.price [sqlInfo.lv]);
						PlayerPrefs.SetInt ("SchStudyLock" + info.type, 1);
						// The start time is stored as text so the speed-up cost in Init can work
						// out how long the research has run.
						PlayerPrefs.SetString ("SchStartTime_" + info.id, Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + string.Empty);

						//移除ID在研究列表里
						string[] allIds = PlayerPrefs.GetString ("SchStudyIds", string.Empty).Split ('_');
						// Rebuilds the underscore-separated list with this id first and its other
						// copies dropped, e.g. 3_5_9 with id 5 becomes 5_3_9.
						PlayerPrefs.DeleteKey ("SchStudyIds");
						string lastIds = string.Empty + info.id;
						for (int i = 0; i < allIds.Length; i++) {
							if (!allIds [i].Equals (info.id + string.Empty)) {
								if (lastIds.Equals (string.Empty)) {
									lastIds = allIds [i];
								} else {
									lastIds += "_" + allIds [i];
								}
							}
						}
						PlayerPrefs.SetString ("SchStudyIds", lastIds);

						MVC.SendEvent ("EB_SchoolStudyUpd", index);
						MVC.SendEvent ("EB_SchoolUpdLeaderRed", null);
					}
				}
				if (type == 3) {
					if (Saver.GetRes ("S_Hun") < info.fateStone || Saver.GetRes ("S_Coins") < info.price [sqlInfo.lv]) {
						var args = new ToastArgs ();
						args.text = "货币不足";
						MVC.SendEvent ("EB_NEWTips", args);
					} else {
						Saver.DeductRes ("S_Coins", info.price [sqlInfo.lv]);
						Saver.DeductRes ("S_Hun", info.fateStone);
						PlayerPrefs.SetInt ("SchStudyLock" + info.type, 1);
						PlayerPrefs.SetString ("SchStartTime_" + info.id, Singleton<Game>.Instance.ResourcesTime.GameResourcesTime + string.Empty);

						//移除ID在研究列表里
						string[] allIds = PlayerPrefs.GetString ("SchStudyIds", string.Empty).Split ('_');
						PlayerPrefs.DeleteKey ("SchStudyIds");
						string lastIds = string.Empty + info.id;
						for (int i = 0; i < allIds.Length; i++) {
							if (!allIds [i].Equals (info.id + string.Empty)) {
								if (lastIds.Equals (string.Empty)) {
									lastIds = allIds [i];
								} else {
									lastIds += "_" + allIds [i];
								}
							}
						}
						PlayerPrefs.SetString ("SchStudyIds", lastIds);

						// Type 3 purchases also send V_Boss before the school update events.
						MVC.SendEvent ("V_Boss", null);
						MVC.SendEvent ("EB_SchoolStudyUpd", index);
						MVC.SendEvent ("EB_SchoolUpdLeaderRed", null);
					}
				}
			} else {
				ToastArgs args = new ToastArgs ();
				args.text = "请完成当前研究的科技！";
				MVC.SendEvent ("EB_NEWTips", args);
			}
		}
		// Runs on every path, including failed purchases and max level, and the window is then
		// closed.
		MVC.SendEvent ("EB_ResAndMoneyUpd", null);
		close.Invoke ();
	}

	/// <summary>
	/// Builds the speed-up confirmation. The hint content is placed in a new alert dialog, receives
	/// the item, diamond cost and row index, and gets the dialog's Close as its own close. This
	/// window then closes itself.
	/// </summary>
	public void HintWidow (CollegeInfo info, int num)
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent ("E_NextGuide", null);
		}
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
		GameObject hintObj = PrefabsKey.Load(PrefabsKey.UIHintWidow);
		GameObject dialog = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
		dialog.GetComponent<UIAlertDialog> ().ShowWindow (590, 300, "加速研究", hintObj, 1);
		hintObj.GetComponent<UISchHintWidow> ().AddSpeed (info, num, index);
		hintObj.GetComponent<UISchHintWidow> ().Num.text = num.ToString ();
		hintObj.GetComponent<UISchHintWidow> ().close = new Delegate.FuncClose (dialog.GetComponent<UIAlertDialog> ().Close);

		close.Invoke ();
	}

	/// <summary>
	/// Splits seconds into hours, minutes and seconds; a zero part prints as 00 and any other part
	/// without padding, e.g. 3725 gives 1:2:5 and 0 gives 00:00:00.
	/// </summary>
	public string TimeTransformation (int _time)
	{
		string str = string.Empty;
		str = _time / 3600 > 0 ? Convert.ToString (_time / 3600) + ":" : "00:";
		str += (_time % 3600) / 60 > 0 ? Convert.ToString ((_time % 3600) / 60) + ":" : "00:";
		str += (_time % 3600) % 60 > 0 ? Convert.ToString ((_time % 3600) % 60) + string.Empty : "00";
		return str;
	}


}
