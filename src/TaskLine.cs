/*
 * Shows the next storyline task, whose index is one past the claimed count stored in row 1 of
 * SQLTaskLine. The view rebuilds itself at Start and on the "V_TaskLine" event. Init makes Btn
 * either claim the reward or steer the player toward the task. OnClickGet grants the awards, bumps
 * the stored count and moves on to the next index. Btn1 maps the task number to a map checkpoint
 * and opens the map hero panel. The V_OpenHand event spawns a pointing-hand effect that
 * OnClickBeginner removes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using static Delegate;
using UnityEngine.UI;
using Spine.Unity;

public class TaskLine : View
{
	public override string Name {
		get {
			return "V_TaskLine";
		}
	}
	
	void Awake ()
	{
		MVC.RegisterView (this);
	}
	
	public Button Btn;
	public Text txt;
	public Button Btn1;
	public GameObject FX_RWLQ;
	public GameObject FX_Hand;

	/// <summary>
	/// Only when this is 1 does OnClickBeginner do anything beyond the sound and the hand cleanup.
	/// </summary>
	public int comeIn = 0;//1为新手引导  0正常调用

	void Start ()
	{
		// The count in row 1 is the number of claimed tasks. For example, getNum 3 shows task 4.
		Init (Singleton<Game>.Instance.Create.SQLTaskLine [1].getNum + 1);
		Btn1.onClick.RemoveAllListeners ();
		Btn1.onClick.AddListener (() => {
			GoMap ();
		});
	}
	
	public void Init (int index)
	{
		// Task 32 is the last one. Asking for any later index removes the whole task line object.
		if (index > 32) {
			Destroy (this.gameObject);//超出范围移除
		} else {
			
			bool isget = Util.isGet (index);
			
			if (isget) {//可领取
				Btn.GetComponent<Image> ().sprite = Resources.Load ("Atals_new/UImain/juqing_btn_1", typeof(Sprite)) as Sprite;
				Btn.enabled = true;
				
				// Init runs again after every claim and event. Clearing first keeps one handler,
				// so a click does not also fire for earlier indices.
				Btn.onClick.RemoveAllListeners ();
				Btn.onClick.AddListener (() => {
					OnClickGet (index);
				});
				
				FX_RWLQ.SetActive (true);

				Debug.Log ( "index-----------------"+index);
			} else {//不可领取
				int key = PlayerPrefs.GetInt("GuideId",1);//引导ID为1为新手引导期，其他为引导已完成

				String map = Singleton<Game>.Instance.StaticData.TaskLineInfo [index].map;

				Btn.GetComponent<Image> ().sprite = Resources.Load ("Atals_new/UImain/juqing_img_2", typeof(Sprite)) as Sprite;
				Btn.enabled = true;		
				
				Btn.onClick.RemoveAllListeners ();
				Btn.onClick.AddListener (() => {
					OnClickBeginner (index);
				});
				
				FX_RWLQ.SetActive (false);
			}

			// The description is filled in both branches, from the same static row that decides
			// the map and point.
			TaskLineInfo info = Singleton<Game>.Instance.StaticData.TaskLineInfo [index];
			txt.text = info.describe;
		}
	}

	// 地图 跳转按钮
	public void OnclickGo()
	{
		// Puts a UIMapHero panel under the MidUI layer and resets its transform. It then insets
		// the panel horizontally by Util.Adapt on both sides (for example 40 leaves a 40-unit
		// margin left and right) and sends EB_MapHero followed by E_CloseLeader.
		GameObject go = PrefabsKey.Load (PrefabsKey.UIMapHero);
		go.transform.SetParent (GameObject.FindGameObjectWithTag ("MidUI").transform);
		go.transform.localScale = Vector2.one;
		go.transform.localPosition = Vector3.zero;	
		go.GetComponent<UIMapHero> ().comIn = 1;
		
		int temp = Util.Adapt ();
		go.GetComponent<RectTransform> ().offsetMax = new Vector2 (-temp, 0);
		go.GetComponent<RectTransform> ().offsetMin = new Vector2 (temp, 0);

		SendEvent (EventString.EB_MapHero);

		if (!go.activeSelf) {
			go.SetActive (true);
		}

		SendEvent (EventString.E_CloseLeader);
	}

	public void GoMap()
	{
		// Task ranges map to checkpoints: 1–3 to "1", 4–6 to "2", 7–10 to "3", 11–13 to "4", 14–16
		// to "5", 17–20 to "a", 21–24 to "b", 25–28 to "c" and 29 or more to "d". For example, num
		// 22 selects "b".
		int num = Singleton<Game>.Instance.Create.SQLTaskLine [1].getNum+1;
	
		if(num < 4)
		{
			Saver.Checkpoint = "1";
			OnclickGo();
		}
		else if(num < 7)
		{
			Saver.Checkpoint = "2";
			OnclickGo();
		}
		else if(num < 11)
		{
			Saver.Checkpoint = "3";
			OnclickGo();
		}
		else if(num < 14)
		{
			Saver.Checkpoint = "4";
			OnclickGo();
		}
		else if(num < 17)
		{
			Saver.Checkpoint = "5";
			OnclickGo();
		}
		else if(num < 21)
		{
			// Checkpoints a to d open only when SQLMap has that key with nextAnimaPlay == 1;
			// otherwise a toast is shown. Saver.Checkpoint is assigned before this check, so it
			// keeps the new value even when the toast appears.
			Saver.Checkpoint = "a";

			if(Singleton<Game>.Instance.Create.SQLMap.ContainsKey ("a")&&Singleton<Game>.Instance.Create.SQLMap ["a"].nextAnimaPlay == 1)
				OnclickGo();
			else
			{
				ToastArgs arg = new ToastArgs{
					text = "请先解锁地图！"
				};
				MVC.SendEvent(EventString.EB_NEWTips, arg);
			}
		}
		else if(num < 25)
		{
			Saver.Checkpoint = "b";
			if(Singleton<Game>.Instance.Create.SQLMap.ContainsKey ("b") &&  Singleton<Game>.Instance.Create.SQLMap ["b"].nextAnimaPlay == 1)
				OnclickGo();
			else
			{
				ToastArgs arg = new ToastArgs{
					text = "请先解锁地图！"
				};
				MVC.SendEvent(EventString.EB_NEWTips, arg);
			}
		}
		else if(num < 29)
		{
			Saver.Checkpoint = "c";
			if(Singleton<Game>.Instance.Create.SQLMap.ContainsKey ("c")  && Singleton<Game>.Instance.Create.SQLMap ["c"].nextAnimaPlay == 1)
				OnclickGo();
			else
			{
				ToastArgs arg = new ToastArgs{
					text = "请先解锁地图！"
				};
				MVC.SendEvent(EventString.EB_NEWTips, arg);
			}
		}
		else
		{
			Saver.Checkpoint = "d";
			if( Singleton<Game>.Instance.Create.SQLMap.ContainsKey ("d") && Singleton<Game>.Instance.Create.SQLMap ["d"].nextAnimaPlay == 1)
				OnclickGo();
			else 
			{
				ToastArgs arg = new ToastArgs{
					text = "请先解锁地图！"
				};
				MVC.SendEvent(EventString.EB_NEWTips, arg);
			}
		}
	}
	/// <summary>
	/// Instance made by the V_OpenHand event. The next OnClickBeginner destroys it.
	/// </summary>
	GameObject Hand;

	public void OnClickBeginner(int index)
	{
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_down);

		if (Hand != null) {
			GameObject.Destroy (Hand);
		}

		if (comeIn == 1) {//新手引导过来的
			String map = Singleton<Game>.Instance.StaticData.TaskLineInfo [index].map;
			Debug.Log("地图======  "+Saver.Checkpoint);
			// The player can only be walked to the task point when the current checkpoint is the
			// task's map. The point string "row|col", for example "3|5", becomes {3, 5} for
			// EB_PlayerAutoMove.
			if(Saver.Checkpoint.Equals(map))//是同一张地图
			{
				String point = Singleton<Game>.Instance.StaticData.TaskLineInfo [index].point;
				string[] p = point.Split ('|');
				int row = int.Parse (p [0]);
				int col = int.Parse (p [1]);
				
				SendEvent(EventString.EB_PlayerAutoMove, new int[]{row, col});
			}
			else
			{
				ToastArgs arg = new ToastArgs{
					text = "请进入指定地图！"
				};
				MVC.SendEvent(EventString.EB_NEWTips, arg);
			}
		}
	}
	
	public void OnClickGet (int index)
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			SendEvent (EventString.E_NextGuide);
		}

		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_getAward);
		
		List<UIComItemArgs> arg = new List<UIComItemArgs> ();
		// The award format is "key_num" entries joined by '|'. For example, "2_100|5_3" yields
		// resource 2 ×100 and resource 5 ×3. Each entry adds a toast icon and is sent as
		// E_ReduceResource with its amount negated, under the resource's englishName.
		String item = Singleton<Game>.Instance.StaticData.TaskLineInfo [index].award;
		string[] its = item.Split ('|');
		
		for (int i = 0; i < its.Length; i++) {
			
			UIComItemArgs temp = new UIComItemArgs ();
			string[] it = its [i].Split ('_');
			int key = int.Parse (it [0]);
			
			int num = int.Parse (it [1]);
			
			temp.icon = (Sprite)Resources.Load ("Atlas/" + Singleton<Game>.Instance.StaticData.ResourcesInfo [key].picture, typeof(Sprite));
			temp.btnNum = Saver.scienceNum (num);
			
			ReduceResourceArgs a = new ReduceResourceArgs {
				id = -1,
				eventName = "",
				resNum = new Dictionary<string, int> ()
			};
			
			a.resNum.Add (Singleton<Game>.Instance.StaticData.ResourcesInfo [key].englishName, -num);
			MVC.SendEvent (EventString.E_ReduceResource, a);
			
			arg.Add (temp);
		}
		
		ToastArgs toast = new ToastArgs {
			text = "获得物品！",
			args = arg
		};
		
		MVC.SendEvent (EventString.EB_NEWTips, toast);
		
		// Writes the cached getNum + 1 to GetNum of the taskLine row with ID 1. Init(index + 1)
		// then shows the following task, or removes the line after task 32.
		SQLTaskLine data = Singleton<Game>.Instance.Create.SQLTaskLine [1];
		Singleton<Game>.Instance.Create.ModifySQL ("taskLine", new string[]{
				"GetNum"
			},
			new string[]{
				(data.getNum + 1) + ""
			},
			"ID", "=", 1 + "");
		
		Init (index + 1);
	}

	public override void RegisterEvents ()
	{
		AttentionEvents.Add ("V_TaskLine");
		AttentionEvents.Add (ViewString.V_OpenHand);
	}
	
	public override void UnRegisterEvents ()
	{
		AttentionEvents.Remove ("V_TaskLine");
		AttentionEvents.Remove (ViewString.V_OpenHand);
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		case "V_TaskLine":
			// Waits 0.05 s on the main thread, then re-reads the stored progress, so the view
			// follows changes made elsewhere.
			Loom.QueueOnMainThread (() => {
				Init (Singleton<Game>.Instance.Create.SQLTaskLine [1].getNum + 1);
			}, 0.05f);
			break;
		case ViewString.V_OpenHand:
			Hand = GameObject.Instantiate(FX_Hand);
			Hand.transform.SetParent(Btn.transform.parent);
			Hand.transform.localPosition = Vector2.zero;

			// Each new hand halves the prefab's scale and negates x, mirroring it horizontally
			// under Btn's parent.
			Hand.transform.localScale = new Vector3((-Hand.transform.localScale.x)/2, Hand.transform.localScale.y/2);
			Hand.transform.GetComponent<SkeletonAnimation>().AnimationName = "finger_animationUp";
			break;
		}
	}
}
