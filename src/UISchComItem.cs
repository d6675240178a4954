/*
 * Drives one college button on the school screen: Init picks the background and icon, then runs
 * Refresh and UpdTime. Refresh decides from the school building level and prerequisite colleges
 * whether the button is locked, wires clicks to open the research window in mode 1 (main button),
 * 2 (speed button) or 3 (locked), and shows the level. UpdTime reads the study start time saved in
 * PlayerPrefs, shows the time left and calls StopStudy once it runs out. StopStudy clears the
 * saved study state and raises the college level and related counters in the database.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UISchComItem : MonoBehaviour {

	public Image iconBg;
	public Image icon;
	public Image hintPanal;
	public Text time;
	public Text lv;
	public Button Btn;
	public Button Btn_Speed;
	public Text Txt_Speed;
	public Image imglock;
	/// <summary>
	/// Optional effect; it is stopped in Awake and Init and played when a study finishes.
	/// </summary>
	public ParticleSystem leveUp;
	/// <summary>
	/// Set by Init and read by every other method, so Init must run before Refresh, UpdTime or
	/// StopStudy.
	/// </summary>
	private CollegeInfo info;

	/// <summary>
	/// Position in UISchool's button list; passed on to the research window.
	/// </summary>
	private int index;

	private void Awake()
	{
		if (leveUp != null) {
			leveUp.Stop ();
		}
	}

	/// <summary>
	/// Init the specified info and index.
	/// </summary>
	/// <param name="info">Info.</param>
	/// <param name="index">Index.</param>

	public void Init (CollegeInfo info,int index)
	{
		this.info = info;
		this.index = index;
		if (leveUp != null) {
			leveUp.Stop ();
		}
		// Types 1 and 2 get a fixed background, type 3 one per job 1 to 5; any other value keeps
		// the prefab's sprite.
		switch (info.type) {
		case 1:
			iconBg.sprite = Resources.Load ("Atals_new/UIShool/xy_panle_skill_2", typeof(Sprite)) as Sprite;
			break;
		case 2:
			iconBg.sprite = Resources.Load ("Atals_new/UIShool/xy_panle_skill_5", typeof(Sprite)) as Sprite;
			break;
		case 3:
			switch (info.job) {
			case 1:
				iconBg.sprite = Resources.Load ("Atals_new/UIShool/xy_panle_skill_2", typeof(Sprite)) as Sprite;
				break;
			case 2:
				iconBg.sprite = Resources.Load ("Atals_new/UIShool/xy_panle_skill_4", typeof(Sprite)) as Sprite;
				break;
			case 3:
				iconBg.sprite = Resources.Load ("Atals_new/UIShool/xy_panle_skill_3", typeof(Sprite)) as Sprite;
				break;
			case 4:
				iconBg.sprite = Resources.Load ("Atals_new/UIShool/xy_panle_skill_1", typeof(Sprite)) as Sprite;
				break;
			case 5:
				iconBg.sprite = Resources.Load ("Atals_new/UIShool/xy_panle_skill_5", typeof(Sprite)) as Sprite;
				break;
			}
			break;
		}
		icon.sprite =Resources.Load("Atals_new/" + info.picture, typeof(Sprite))as Sprite;
		// Refresh runs before UpdTime, so a study that has already ended is finished on top of the
		// freshly set lock state.
		Refresh ();
		UpdTime ();
	}

	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public void Refresh ()
	{
		// A college listed in info.column that has a record at level 0 or below locks this one;
		// listed columns with no record do not block it.
		bool CollegeStateIsNormal = true;
		foreach (int column in info.column) {
			if (Singleton<Game>.Instance.Create.SQLCollege.ContainsKey (column)) {
				SQLCollegeArgs SQLCollege = Singleton<Game>.Instance.Create.SQLCollege [column];
			
				if (SQLCollege.lv <= 0) {
					CollegeStateIsNormal = false;
				}
			}
		}
		// BuildLV14 from PlayerPrefs, 0 when unset, is compared with info.Unlock: Unlock 3 with a
		// stored 2 stays locked. The locked state greys both images, shows the lock, hides the
		// level and makes the main click open mode 3.
		if (info.Unlock > PlayerPrefs.GetInt ("BuildLV14", 0) || !CollegeStateIsNormal) {
			iconBg.material = Resources.Load (PrefabsKey.GreyMaterial, typeof(Material)) as Material;
			icon.material =  Resources.Load (PrefabsKey.GreyMaterial, typeof(Material)) as Material;
			imglock.gameObject.SetActive (true);
			// Listeners are cleared before each add because Refresh runs many times; without that
			// a single click would open several windows.
			Btn.onClick.RemoveAllListeners ();
			Btn.onClick.AddListener (() => {
				OnClickWidow(3);
			});
			lv.enabled = false;
		} else if (info.Unlock <= PlayerPrefs.GetInt ("BuildLV14", 0) && CollegeStateIsNormal) {
			hintPanal.enabled =true;	
			iconBg.material = null;
			icon.material = null;
			lv.enabled = true;
			imglock.gameObject.SetActive (false);
			Btn.enabled = true;
			Btn.onClick.RemoveAllListeners ();
			Btn.onClick.AddListener (() => {
				OnClickWidow(1);
			});
		} else {
			iconBg.material = null;
			hintPanal.enabled =false;	
			icon.material = null;
			Btn.enabled = true;
			imglock.gameObject.SetActive (false);
			Btn.onClick.RemoveAllListeners ();
			Btn.onClick.AddListener (() => {
				OnClickWidow(1);
			});
			lv.enabled = true;
		}
		// The speed button is always rebound to mode 2, locked or not.
		Btn_Speed.onClick.RemoveAllListeners ();
		Btn_Speed.onClick.AddListener (() => {
			OnClickWidow(2);
		});
		// Assumes SQLCollege holds a record for info.id. At level 3 of maxLv 10 the text reads
		// 3/10; at or above maxLv the same text is tinted green.
		if (Singleton<Game>.Instance.Create.SQLCollege [info.id].lv < info.maxLv) {
			lv.text = Singleton<Game>.Instance.Create.SQLCollege [info.id].lv + "/" + info.maxLv;
		} else {
			lv.text = "<color=#00FF8BFF>" + Singleton<Game>.Instance.Create.SQLCollege [info.id].lv + "/" + info.maxLv + "</color>";
		}
	}

	public void OnClickWidow(int type)
	{
		// While the beginner guide is active, each click also advances the guide.
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent ("E_NextGuide");
		}
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);

		// The research content is created first and handed to a 590 by 440 dialog; its close is
		// then bound to the dialog's Close so the content can shut the whole dialog.
		GameObject Widow = PrefabsKey.Load (PrefabsKey.UISchWidow);
		GameObject Window = PrefabsKey.Load (PrefabsKey.UIAlertDialog);
		Window.GetComponent<UIAlertDialog> ().ShowWindow (590, 440, "研究科技", Widow,1);
		Widow.GetComponent<UISchWidow> ().Init (info, type, index);
		Widow.GetComponent<UISchWidow> ().close = Window.GetComponent<UIAlertDialog> ().Close;
	}

	/// <summary>
	/// Turns seconds into HH:MM:SS with each field zero-padded: 3725 gives 01:02:05, and 0 gives
	/// 00:00:00.
	/// </summary>
	public string TimingString(long _timingint)
	{
		// Hours are not capped at two digits: 360000 seconds gives 100:00:00.
		string timingString = (_timingint / 3600) > 0 ? ((_timingint / 3600) < 10 ? "0" + ((_timingint / 3600)) : string.Empty + (_timingint / 3600))+":" : "00:";
		timingString+= ((_timingint % 3600) / 60) > 0 ? (((_timingint % 3600) / 60) < 10 ? "0" + (((_timingint % 3600) / 60)) : string.Empty + ((_timingint % 3600) / 60))+":" : "00:";
		timingString+= (((_timingint % 3600) % 60) > 0 ? (((_timingint % 3600) % 60) < 10 ? "0" + (((_timingint % 3600) % 60)) : string.Empty + ((_timingint % 3600) % 60))+string.Empty : "00");
		return timingString; 
	}

	public void StopStudy ()
	{
		// Finishing a study sets StudySkill to 1, hides the timer, speed button and hint panel,
		// and re-enables the main button.
		PlayerPrefs.SetInt ("StudySkill",1);
		Btn_Speed.gameObject.SetActive (false);
		time.gameObject.SetActive (false);
		hintPanal.gameObject.SetActive (false);
		Btn.enabled = true;
		if (leveUp != null) {
			leveUp.Play ();
		}
		// Once the start-time key is gone, the next UpdTime reads 0 and treats the college as
		// idle; the lock key for this college's type is removed too.
		PlayerPrefs.DeleteKey ("SchStartTime_" + info.id);
		PlayerPrefs.DeleteKey ("SchStudyLock" + info.type);
		// SchStudyIds is an underscore-joined list of colleges being studied, rebuilt without this
		// id: 3_7_12 with id 7 becomes 3_12, and every matching entry is dropped.
		string[] StudyStr = PlayerPrefs.GetString ("SchStudyIds", string.Empty).Split ('_');
		PlayerPrefs.DeleteKey ("SchStudyIds");
		string SchStudyIds = string.Empty;
		for (int i = 0; i < StudyStr.Length; i++) {
			if(!StudyStr[i].Equals(info.id+ string.Empty)){
				if(SchStudyIds.Equals(string.Empty)){
					SchStudyIds = StudyStr[i];
				}else{
					SchStudyIds = SchStudyIds + "_" + StudyStr[i];
				}
			}
		}
		PlayerPrefs.SetString ("SchStudyIds",SchStudyIds);

		//修改数据
		SQLCollegeArgs senData = Singleton<Game>.Instance.Create.SQLCollege [info.id];
		// Writes SQLAchi[9].num plus one into the achievement row with ID 10, then adds one to
		// StudySkill of SevenActivity row 1.
		Singleton<Game>.Instance.Create.ModifySQL ("achievement",new string[]{ "num" }, new string[]{ (Singleton<Game>.Instance.Create.SQLAchi [9].num + 1) + string.Empty }, "ID", "=", "10" );
		SQLSevenActivity SQLSeven = Singleton<Game>.Instance.Create.SQLSevenActivity [1];
		Singleton<Game>.Instance.Create.ModifySQL ("SevenActivity",new string[]{ "StudySkill" }, new string[]{ (SQLSeven.studySkill + 1) + string.Empty }, "ID", "=", 1 + string.Empty);
		// senData was read before any write, so the College row gets the old level plus one, with
		// research set to 1.
		Singleton<Game>.Instance.Create.ModifySQL ("College",new string[]{ "research","lv" }, new string[]{ 1 + string.Empty, (senData.lv + 1) + string.Empty }, "ID", "=", System.Convert.ToString (info.id));

		MVC.SendEvent ("EB_SchoolUpdLeaderRed");
	}
	/// <summary>
	/// Upds the time.
	/// </summary>
	public void UpdTime ()
	{
		// The start time is kept as a string and defaults to 0, which means no study is running; a
		// non-numeric value makes Convert.ToInt64 throw.
		long startTime = Convert.ToInt64 (PlayerPrefs.GetString ("SchStartTime_" + info.id,"0"));
		if (startTime > 0) {
			long timingint = Singleton<Game>.Instance.ResourcesTime.GameResourcesTime - startTime;
			// Time left is the study length for the current level minus the time elapsed: if
			// GetCollegeTime gives 600 and 200 seconds have passed, 400 remain and the text reads
			// 00:06:40.
			long timing = Saver.GetCollegeTime (info.StudyTime [Singleton<Game>.Instance.Create.SQLCollege [info.id].lv]) - timingint;
			if (timing <= 0) {
				// The Begin flag lets this guide event fire at most once.
				if (PlayerPrefs.GetString ("BeginnerGuide") == "true" && PlayerPrefs.GetInt ("Begin") == 0) {
					PlayerPrefs.SetInt ("Begin", 1);
					MVC.SendEvent ("E_BeginnerGuide", "ClickBack97");
				}
				StopStudy ();
			} else {
				time.gameObject.SetActive (true);
				Btn_Speed.gameObject.SetActive (true);
				hintPanal.gameObject.SetActive (true);
				// While a study runs the main button is disabled, so only the speed button
				// responds.
				Btn.enabled = false;
				time.text = this.TimingString (timing);
			}
		} else {
			Btn_Speed.gameObject.SetActive (false);
			time.gameObject.SetActive (false);
		}
	}
}
