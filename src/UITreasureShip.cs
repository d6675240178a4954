/*
 * Runs a three-tab challenge screen (gold, brave and hero) with a daily energy allowance. Energy
 * state lives in PlayerPrefs under the keys "BuyEnergy_*" (purchased) and "Consume_*" (spent);
 * Loading folds those into the per-mode totals and labels. FixedUpdate counts down to a stored
 * reset time and, once it passes, raises EB_UpdateEnergy and moves the deadline on by a day.
 * Picking a tab rebuilds its item list, and the buy panel's buttons are rewired each time it opens
 * for the chosen mode. HandleEvent starts fights from item events and, on EB_QuitFight, uses
 * DataTools.custom2 to decide which mode's energy to charge.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using DG.Tweening;
using DG.Tweening.Core;
using UnityEngine;
using Debug = UnityEngine.Debug;
using UnityEngine.UI;


public class UITreasureShip : View
{
	/// <summary>
	/// Per-mode panels indexed 0 = gold, 1 = brave, 2 = hero; OnClickChallengeBtn keeps only one of
	/// them active.
	/// </summary>
	public GameObject[] ChallengeItem;
	public GameObject prefabs;
	/// <summary>
	/// Parent containers for the instantiated challenge items, using the same 0..2 mode order as
	/// ChallengeItem.
	/// </summary>
	public Transform[] GroupItems;
	public Text[] txt_IconNames;
	public Text[] txt_Energys;
	public Text[] txt_Countdowns;
	public Sprite[] Img_LevelIcons;
	public GameObject AddEnergyPanel;
    public Button btn_Add;
	public Button btn_Subtract;
	public Button btn_Buy;
	public Text txt_Count;
	public Text txt_ConsumeDim;
	/// <summary>
	/// Cached from PlayerPrefs by Loading; VipLv selects the VipInfo row that supplies both counts
	/// below.
	/// </summary>
	private int officeLv;
	private int VipLv;
	private int ChallengCount_Free;
	private int ChallengCount_Buy;
	private int goldEnergy_free;
	private int braveEnergy_free;
	private int heroEnergy_free;
	private int goldEnergy_All;
	private int braveEnergy_All;
	private int heroEnergy_All;
	/// <summary>
	/// The active tab (1 = gold, 2 = brave, 3 = hero), set by OnClickChallengeBtn and read by
	/// AddGoldEnergy to decide which energy pool the buy panel works on.
	/// </summary>
	private int challengeType = 1;
	/// <summary>
	/// Diamond price of one energy purchase; every cost shown or charged is buyNum * EnergyCoin.
	/// </summary>
	private int EnergyCoin = 50;
	/// <summary>
	/// Shared scratch string for toast texts; it is overwritten before each use.
	/// </summary>
	private string bb = string.Empty;
	/// <summary>
	/// Number of purchases staged in the buy panel. It never drops below 1 and goes back to 1 after
	/// a purchase or a cancel.
	/// </summary>
	private int buyNum = 1;
	/// <summary>
	/// Reset deadline in seconds, on the same clock as ResourcesTime.GameResourcesTime; it is
	/// persisted as a string under the same key.
	/// </summary>
	private long FixedUndateTime;
	public Toggle[] Tolggs;
	public GameObject[] pre_Fuben;
	public ScrollRect ScrollRect;
	/// <summary>
	/// When it is non-zero, selecting the gold tab skips the click sound; choosing any other tab
	/// clears it.
	/// </summary>
	public int comIn;
	/// <summary>
	/// Last selected tab, reused by Show so the screen reopens on the same mode.
	/// </summary>
	private int type = 1;
	[HideInInspector]
	public bool isOpenLeader;
	private int aaaaa;
	
	public override string Name
	{
		get { return "V_UITreasureShip"; }
	}
	
	void Awake()
	{
		// Registration happens in Awake and removal in OnDestroy, so the view receives MVC events
		// for the whole life of the object, even while it is inactive.
		MVC.RegisterView(this);
	}
	
	void Start()
	{
		// Expects "FixedUndateTime" to already hold a numeric string; long.Parse throws on
		// anything else, including the empty string GetString returns for a missing key.
		FixedUndateTime = long.Parse(PlayerPrefs.GetString("FixedUndateTime"));
		MVC.SendEvent("EB_ResAndMoneyUpd", null);
		// A stored "XBC" flag of 1 forces one energy reset on start; the flag is cleared right
		// after, so the reset happens once.
		if (PlayerPrefs.GetInt("XBC") == 1)
		{
			UpdateEnergy();
			PlayerPrefs.SetInt("XBC",0);
		}
	}
	
	void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}
	
	void Loading()
	{
		// Reads the levels from PlayerPrefs, using level 1 and VIP 0 when nothing is stored.
		officeLv = PlayerPrefs.GetInt("OfficeLv", 1);
		VipLv = PlayerPrefs.GetInt("VipLv", 0);
		// Uses the VipInfo row at VipLv + 1, so VIP 0 reads row 1.
		ChallengCount_Free = Singleton<Game>.Instance.StaticData.VipInfo[VipLv + 1].AddFreeChallengCount;
		ChallengCount_Buy = Singleton<Game>.Instance.StaticData.VipInfo[VipLv + 1].AddChallengBuyCount;
		// Each mode's free allowance is the VIP free count plus 2, e.g. AddFreeChallengCount 1
		// gives 3 free runs per mode.
		goldEnergy_free = ChallengCount_Free + 2;
		braveEnergy_free = ChallengCount_Free + 2;
		heroEnergy_free = ChallengCount_Free + 2;
		// Total = free + purchased. For example, free 3 plus "BuyEnergy_GE" 2 gives 5.
		goldEnergy_All = goldEnergy_free + PlayerPrefs.GetInt("BuyEnergy_GE");
		braveEnergy_All = braveEnergy_free + PlayerPrefs.GetInt("BuyEnergy_BE");
		heroEnergy_All = heroEnergy_free + PlayerPrefs.GetInt("BuyEnergy_HE");
		txt_IconNames[0].text = "金币挑战";
		txt_IconNames[1].text = "勇者挑战";
		txt_IconNames[2].text = "英雄挑战";
		
		// Shows remaining/total. With total 5 and "Consume_GE" 4, the label reads "1/5".
		txt_Energys[0].text =
			(goldEnergy_All - PlayerPrefs.GetInt("Consume_GE", 0)) + "/" + goldEnergy_All;
		txt_Energys[1].text =
			(braveEnergy_All - PlayerPrefs.GetInt("Consume_BE", 0)) + "/" + braveEnergy_All;
		txt_Energys[2].text =
			(heroEnergy_All - PlayerPrefs.GetInt("Consume_HE", 0)) + "/" + heroEnergy_All;
	}

	
	public void GoldChallenge()
	{

		// Clears the gold container first. OnClickChallengeBtn already clears it, so this also
		// covers direct calls.
		DestroyChallengeGold();
		// The item build is queued through Loom.QueueOnMainThread, so it runs later, after the
		// Destroy calls above have been issued.
		Loom.QueueOnMainThread((() =>
		{
			// One item per ChallengeInfo entry, with indices passed 1 through Count inclusive. The
			// index becomes the type argument that items send back with EB_GoldChallenge.
			for (int i = 1; i <= Singleton<Game>.Instance.StaticData.ChallengeInfo.Count; i++)
			{
				if (i == 0)
				{
					continue;
				}

				GameObject itemObj = Instantiate(prefabs);
				itemObj.transform.SetParent(GroupItems[0]);
				itemObj.transform.localScale = Vector3.one;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.GetComponent<ChallengeItem>().InitGoldChallenge(i);
			}

			// Resets the container to its origin after filling it, so the list starts from the
			// same position each time.
			GroupItems[0].localPosition = Vector3.zero;

		}));
	}

	/// <summary>
	/// Fills the brave container the same way as the gold list; it does not clear the container
	/// itself, so callers clear it first.
	/// </summary>
	public void BraveChallenge()
	{
		Loom.QueueOnMainThread((() =>
		{
			for (int i = 1; i <= Singleton<Game>.Instance.StaticData.ChallengeInfo.Count; i++)
			{
				if (i == 0)
				{
					continue;
				}

				GameObject itemObj = Instantiate(prefabs);
				itemObj.transform.SetParent(GroupItems[1]);
				itemObj.transform.localScale = Vector3.one;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.GetComponent<ChallengeItem>().InitBraveChallenge(i);
			}

			GroupItems[1].localPosition = Vector3.zero;
		}));
	}
	
	/// <summary>
	/// Fills the hero container in the same pattern, with InitHeroChallenge on each item; callers
	/// clear the container first.
	/// </summary>
	public void HeroChallenge()
	{
		Loom.QueueOnMainThread((() =>
		{
			for (int i = 1; i <= Singleton<Game>.Instance.StaticData.ChallengeInfo.Count; i++)
			{
				if (i == 0)
				{
					continue;
				}

				GameObject itemObj = Instantiate(prefabs);
				itemObj.transform.SetParent(GroupItems[2]);
				itemObj.transform.localScale = Vector3.one;
				itemObj.transform.localPosition = Vector3.zero;
				itemObj.GetComponent<ChallengeItem>().InitHeroChallenge(i);
			}

			GroupItems[2].localPosition = Vector3.zero;
		}));
	}
	
	/// <summary>
	/// Opens the purchase panel for the pool picked by challengeType, not always gold. It only
	/// opens while that pool's purchased count in PlayerPrefs is below ChallengCount_Buy; otherwise
	/// it shows the VIP limit toast.
	/// </summary>
	public void AddGoldEnergy()
	{ 
		Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		if (challengeType == 1)
		{
			if (PlayerPrefs.GetInt("BuyEnergy_GE") < ChallengCount_Buy)
			{
				AddEnergyPanel.SetActive(true);
				// Listeners are removed before each AddListener so that reopening the panel does
				// not stack handlers or leave ones bound to another mode.
				btn_Add.onClick.RemoveAllListeners();
				btn_Add.onClick.AddListener(delegate { AddEnergy(1); });
				btn_Subtract.onClick.RemoveAllListeners();
				btn_Subtract.onClick.AddListener(delegate { SubtractEnergy(); });
				btn_Buy.onClick.RemoveAllListeners();
				btn_Buy.onClick.AddListener(delegate { AddEnergyOk(1); });
				txt_Count.text = buyNum.ToString();
				// Shows cost/owned diamonds, e.g. buyNum 2 gives "100/" followed by the current
				// S_Diamond amount.
				txt_ConsumeDim.text = (buyNum * EnergyCoin).ToString() + "/" +
				                                 Saver.GetRes("S_Diamond").ToString();
			}
			else
			{
				bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
				SendEvent("EB_NEWTips", new ToastArgs { text = bb });
			}
		}
		else if (challengeType == 2)
		{
			if (PlayerPrefs.GetInt("BuyEnergy_BE") < ChallengCount_Buy)
			{
				AddEnergyPanel.SetActive(true);
				btn_Add.onClick.RemoveAllListeners();
				btn_Add.onClick.AddListener(delegate { AddEnergy(2); });
				btn_Subtract.onClick.RemoveAllListeners();
				btn_Subtract.onClick.AddListener(delegate { SubtractEnergy(); });
				btn_Buy.onClick.RemoveAllListeners();
				btn_Buy.onClick.AddListener(delegate { AddEnergyOk(2); });
				txt_Count.text = buyNum.ToString();
                txt_ConsumeDim.text = (buyNum * EnergyCoin).ToString() + "/" +
                                                 Saver.GetRes("S_Diamond").ToString();
			}
			else
			{
				bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
				SendEvent("EB_NEWTips", new ToastArgs { text = bb });
			}
		}
		else
		{
			if (PlayerPrefs.GetInt("BuyEnergy_HE") < ChallengCount_Buy)
			{
				AddEnergyPanel.SetActive(true);
                btn_Add.onClick.RemoveAllListeners();
				btn_Add.onClick.AddListener(delegate { AddEnergy(3); });
				btn_Subtract.onClick.RemoveAllListeners();
				btn_Subtract.onClick.AddListener(delegate { SubtractEnergy(); });
				btn_Buy.onClick.RemoveAllListeners();
				btn_Buy.onClick.AddListener(delegate { AddEnergyOk(3); });
				txt_Count.text = buyNum.ToString();
                txt_ConsumeDim.text = (buyNum * EnergyCoin).ToString() + "/" +
                                                 Saver.GetRes("S_Diamond").ToString();
			}
			else
			{
				bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
				SendEvent("EB_NEWTips", new ToastArgs { text = bb });
			}
		}
	}

	
	/// <summary>
	/// Opens the purchase panel bound to the brave pool (index 2) no matter which tab is active,
	/// using the same limit check and button wiring as AddGoldEnergy.
	/// </summary>
	public void AddBraveEnergy()
	{ 
		Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		if (PlayerPrefs.GetInt("BuyEnergy_BE") < ChallengCount_Buy)
		{
			AddEnergyPanel.SetActive(true);
			btn_Add.onClick.RemoveAllListeners();
			btn_Add.onClick.AddListener(delegate { AddEnergy(2); });
			btn_Subtract.onClick.RemoveAllListeners();
			btn_Subtract.onClick.AddListener(delegate { SubtractEnergy(); });
			btn_Buy.onClick.RemoveAllListeners();
			btn_Buy.onClick.AddListener(delegate { AddEnergyOk(2); });
			txt_Count.text = buyNum.ToString();
			txt_ConsumeDim.text = (buyNum * EnergyCoin).ToString() + "/" +
			                                 Saver.GetRes("S_Diamond").ToString();
		}
		else
		{
			bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
			SendEvent("EB_NEWTips", new ToastArgs { text = bb });
		}
	}
	
	/// <summary>
	/// Opens the purchase panel bound to the hero pool (index 3), with the same limit check and
	/// button wiring as AddGoldEnergy.
	/// </summary>
	public void AddHeroEnergy()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
		if (PlayerPrefs.GetInt("BuyEnergy_HE") < ChallengCount_Buy)
		{
			AddEnergyPanel.SetActive(true);
			btn_Add.onClick.RemoveAllListeners();
			btn_Add.onClick.AddListener(delegate { AddEnergy(3); });
			btn_Subtract.onClick.RemoveAllListeners();
			btn_Subtract.onClick.AddListener(delegate { SubtractEnergy(); });
			btn_Buy.onClick.RemoveAllListeners();
			btn_Buy.onClick.AddListener(delegate { AddEnergyOk(3); });
			txt_Count.text = buyNum.ToString();
			txt_ConsumeDim.text = (buyNum * EnergyCoin).ToString() + "/" +
			                                 Saver.GetRes("S_Diamond").ToString();
		}
		else
		{
			bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
			SendEvent("EB_NEWTips", new ToastArgs { text = bb });
		}
	}
	
	/// <summary>
	/// Raises buyNum by one for pool i (1 gold, 2 brave, 3 hero) only if the new total stays within
	/// the VIP cap and diamonds cover the new cost. The labels are refreshed either way.
	/// </summary>
	public void AddEnergy(int i)
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		switch (i)
		{
			case 1:
				// The check is staged + already bought < cap, so after the increment staged +
				// bought is at most the cap. For example, with cap 3, bought 1 and buyNum 1, 2 < 3
				// allows buyNum 2; the next click fails because 3 < 3 is false.
				if (buyNum + PlayerPrefs.GetInt("BuyEnergy_GE") < ChallengCount_Buy)
				{
					// Affordability is tested for the incremented amount, e.g. going from 1 to 2
					// needs at least 100 diamonds.
					if (Saver.GetRes("S_Diamond") >= (buyNum + 1) * EnergyCoin)
					{
						buyNum++;
					}
					else
					{
						SendEvent("EB_NEWTips", new ToastArgs { text = "钻石不足" });
					}
				}
				else
				{
					bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
					SendEvent("EB_NEWTips", new ToastArgs { text = bb });
				}

				break;
			case 2:
				if (buyNum + PlayerPrefs.GetInt("BuyEnergy_BE") < ChallengCount_Buy)
				{
					if (Saver.GetRes("S_Diamond") >= (buyNum + 1) * EnergyCoin)
					{
						buyNum++;
					}
					else
					{
						SendEvent("EB_NEWTips", new ToastArgs { text = "钻石不足" });
					}
				}
				else
				{
					bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
					SendEvent("EB_NEWTips", new ToastArgs { text = bb });
				}

				break;

			case 3:
				if (buyNum + PlayerPrefs.GetInt("BuyEnergy_HE") < ChallengCount_Buy)
				{
					if (Saver.GetRes("S_Diamond") >= (buyNum + 1) * EnergyCoin)
					{
						buyNum++;
					}
					else
					{
						SendEvent("EB_NEWTips", new ToastArgs { text = "钻石不足" });
					}
				}
				else
				{
					bb = "Vip:" + VipLv + "只能购买" + ChallengCount_Buy + "次";
					SendEvent("EB_NEWTips", new ToastArgs { text = bb });
				}

				break;
		}

		// Refreshed after every branch, including refusals, so the panel always shows the current
		// buyNum and diamond balance.
		txt_Count.text = buyNum.ToString();
        txt_ConsumeDim.text = (buyNum * EnergyCoin).ToString() + "/" +
                                         Saver.GetRes("S_Diamond").ToString();
	}

	public void SubtractEnergy()
	{
		Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		// Keeps at least one purchase staged, so the displayed cost never falls below EnergyCoin.
		if (buyNum > 1)
		{
			buyNum--;
		}

		txt_Count.text = buyNum.ToString();
        txt_ConsumeDim.text = (buyNum * EnergyCoin).ToString() + "/" +
                                         Saver.GetRes("S_Diamond").ToString();
	}

	/// <summary>
	/// Commits the staged purchase for pool i. It checks diamonds again because the balance may
	/// have changed since staging, then persists the bought count, updates the label and charges
	/// the diamonds.
	/// </summary>
	public void AddEnergyOk(int i)
	{
		Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		switch (i)
		{
			case 1:
				if (Saver.GetRes("S_Diamond") >= buyNum * EnergyCoin)
				{
					// Adds buyNum to the persisted purchase count, then rebuilds the total from it
					// so goldEnergy_All matches PlayerPrefs.
					PlayerPrefs.SetInt("BuyEnergy_GE", PlayerPrefs.GetInt("BuyEnergy_GE", 0) + buyNum);
					goldEnergy_All = goldEnergy_free + PlayerPrefs.GetInt("BuyEnergy_GE");
					txt_Energys[0].text =
						(goldEnergy_All - PlayerPrefs.GetInt("Consume_GE", 0)) +
						"/" + goldEnergy_All;
					AddEnergyPanel.SetActive(false);
					// The diamond deduction is not done here. It is requested through an
					// E_ReduceResource event carrying S_Diamond = buyNum * EnergyCoin, so the cost
					// must be computed before buyNum is reset below.
					ReduceResourceArgs goldReduce = new ReduceResourceArgs();
					goldReduce.id = -1;
					goldReduce.eventName = string.Empty;
					goldReduce.resNum = new Dictionary<string, int>();
					goldReduce.resNum.Add("S_Diamond", buyNum * EnergyCoin);
					SendEvent("E_ReduceResource", goldReduce);
					// Resetting after the charge makes the next panel opening start at one
					// purchase.
					buyNum = 1;
					// Only the gold branch makes this lorrofenUtil.buy call; the brave and hero
					// branches skip it.
					Singleton<Game>.Instance.lorrofenUtil.buy("504", 4, null);
					SendEvent("EB_NEWTips", new ToastArgs { text = "购买成功！" });
				}
				else
				{
					bb = "钻石不足！";
					SendEvent("EB_NEWTips", new ToastArgs { text = bb });
				}

				break;
			case 2:
				if (Saver.GetRes("S_Diamond") >= buyNum * EnergyCoin)
				{
					PlayerPrefs.SetInt("BuyEnergy_BE", PlayerPrefs.GetInt("BuyEnergy_BE", 0) + buyNum);
					braveEnergy_All = braveEnergy_free + PlayerPrefs.GetInt("BuyEnergy_BE");
					txt_Energys[1].text =
						(braveEnergy_All - PlayerPrefs.GetInt("Consume_BE", 0)) +
						"/" + braveEnergy_All;
					AddEnergyPanel.SetActive(false);
					ReduceResourceArgs braveReduce = new ReduceResourceArgs();
					braveReduce.id = -1;
					braveReduce.eventName = string.Empty;
					braveReduce.resNum = new Dictionary<string, int>();
					braveReduce.resNum.Add("S_Diamond", buyNum * EnergyCoin);
					SendEvent("E_ReduceResource", braveReduce);
					buyNum = 1;
					SendEvent("EB_NEWTips", new ToastArgs { text = "购买成功！" });
				}
				else
				{
					bb = "钻石不足！";
					SendEvent("EB_NEWTips", new ToastArgs { text = bb });
				}

				break;
			case 3:
				if (Saver.GetRes("S_Diamond") >= buyNum * EnergyCoin)
				{
					PlayerPrefs.SetInt("BuyEnergy_HE", PlayerPrefs.GetInt("BuyEnergy_HE", 0) + buyNum);
					heroEnergy_All = heroEnergy_free + PlayerPrefs.GetInt("BuyEnergy_HE");
					txt_Energys[2].text =
						(heroEnergy_All - PlayerPrefs.GetInt("Consume_HE", 0)) +
						"/" + heroEnergy_All;
					AddEnergyPanel.SetActive(false);
					ReduceResourceArgs heroReduce = new ReduceResourceArgs();
					heroReduce.id = -1;
					heroReduce.eventName = string.Empty;
					heroReduce.resNum = new Dictionary<string, int>();
					heroReduce.resNum.Add("S_Diamond", buyNum * EnergyCoin);
					SendEvent("E_ReduceResource", heroReduce);
					buyNum = 1;
					SendEvent("EB_NEWTips", new ToastArgs { text = "购买成功！" });
				}
				else
				{
					bb = "钻石不足";
					SendEvent("EB_NEWTips", new ToastArgs { text = bb });
				}

				break;
		}
	}

	/// <summary>
	/// Closes the purchase panel without charging anything and discards the staged count.
	/// </summary>
	public void AddEnergyNo()
	{ 
		Singleton<Game>.Instance.Sound.FmodPlayEffect("event:/ui/ui_button");
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
		Singleton<Game>.Instance.Sound.PlayEffect("sfx_button_down");
		AddEnergyPanel.SetActive(false);
		buyNum = 1;
	}

	void FixedUpdate()
	{
		// While offline, all three countdowns show a fixed message and the reset check is skipped,
		// so no reset can fire without a connection.
		if (Application.internetReachability == NetworkReachability.NotReachable)
		{
			txt_Countdowns[0].text = "请连接网络";
			txt_Countdowns[1].text = "请连接网络";
			txt_Countdowns[2].text = "请连接网络";
			return;
		}
		// Seconds left until the reset; a negative value is clamped to 0 for display only.
		long time = FixedUndateTime - Singleton<Game>.Instance.ResourcesTime.GameResourcesTime;
		long showTime = time > 0 ? time : 0;
		// Splits the seconds into hours, minutes and seconds, e.g. 3725 gives 1, 125 / 60 = 2 and
		// 5.
		string h = (showTime / 3600).ToString();
		string m = (showTime % 3600 / 60).ToString();
		string s = (showTime % 60).ToString();
		// Pads each part to two digits by taking its digit characters, so 1, 2 and 5 become
		// "01:02:05". Only one- or two-digit parts are handled.
		string timerStr = string.Format("{0}{1}:{2}{3}:{4}{5}",
			h.Length == 2 ? int.Parse(h.Substring(0, 1)) : 0,
			h.Length == 2 ? int.Parse(h.Substring(1, 1)) : int.Parse(h.Substring(0, 1)),
			m.Length == 2 ? int.Parse(m.Substring(0, 1)) : 0,
			m.Length == 2 ? int.Parse(m.Substring(1, 1)) : int.Parse(m.Substring(0, 1)),
			s.Length == 2 ? int.Parse(s.Substring(0, 1)) : 0,
			s.Length == 2 ? int.Parse(s.Substring(1, 1)) : int.Parse(s.Substring(0, 1)));
		txt_Countdowns[0].text = timerStr;
		txt_Countdowns[1].text = timerStr;
		txt_Countdowns[2].text = timerStr;
		if (time <= 0)
		{
			// Moves the deadline forward by one day (86400 s) and persists it before raising
			// EB_UpdateEnergy, so the reset fires once per deadline.
			FixedUndateTime += 86400;
			PlayerPrefs.SetString("FixedUndateTime", FixedUndateTime.ToString());
			SendEvent("EB_UpdateEnergy", null);
		}
	}
	
	//订阅更新精力方法
	public void UpdateEnergy()
	{
		// Zeroes the purchased and consumed counts for all three modes, then calls Loading so the
		// totals and labels match the cleared values.
		PlayerPrefs.SetInt("BuyEnergy_GE", 0);
		PlayerPrefs.SetInt("BuyEnergy_BE", 0);
		PlayerPrefs.SetInt("BuyEnergy_HE", 0);
		PlayerPrefs.SetInt("Consume_GE", 0);
		PlayerPrefs.SetInt("Consume_BE", 0);
		PlayerPrefs.SetInt("Consume_HE", 0);
		Loading();
	}
	
	/// <summary>
	/// 进入金币挑战
	/// </summary>
	/// <param name="type"></param>
	void EnterGoldChallenge(int type)
	{
		// Enters only while remaining gold energy is positive. Energy is not charged here; the
		// EB_QuitFight handler charges it.
		if (goldEnergy_All - PlayerPrefs.GetInt("Consume_GE", 0) > 0)
		{
			if (PlayerPrefs.GetString("BeginnerGuide") == "true")
				SendEvent("E_NextGuide", null);	
			// HeroGroup is a '|' separated list of hero ids; each id becomes an enemy entry of
			// [id, level from the row, star from the hero description].
			string[] hero = Singleton<Game>.Instance.StaticData.ChallengeGoldInfo[type].HeroGroup.Split('|');
			DoubtfulArgs data = new DoubtfulArgs();
			data.reward = new List<List<fAward>>();
			data.MonsterComb = new List<List<int[]>>();
			List<int[]> teamsInfo = new List<int[]>();
			for (int i = 0; i < hero.Length; i++)
			{
				int[] t = new int[3];
				t[0] = int.Parse(hero[i]);
				t[1] = Singleton<Game>.Instance.StaticData.ChallengeGoldInfo[type].HeroLv;
				t[2] = DataTools.GetAboutHeroDes(int.Parse(hero[i])).m_star;
				teamsInfo.Add(t);
			}

			data.MonsterComb.Add(teamsInfo);
			var awards = new List<fAward>();
			fAward zyAward = new fAward();
			zyAward.kind = new List<int>();
			zyAward.kind.Add((int) AwardType.GOODS);
			zyAward.kindId = new List<List<int>>();
			zyAward.kindId.Add(new List<int>() {1});
			zyAward.num = new List<int[]>();
			// The reward is one GOODS entry with kind id 1. Its amount is gold1 from
			// ChallengeInfo, a table separate from the ChallengeGoldInfo used for the enemies,
			// filled in twice.
			zyAward.num.Add(new[]
			{
				Singleton<Game>.Instance.StaticData.ChallengeInfo[type].gold1,
				Singleton<Game>.Instance.StaticData.ChallengeInfo[type].gold1
			});
			awards.Add(zyAward);
			data.reward.Add(awards);
			// Sets the mode marker both on the fight arguments and on DataTools; EB_QuitFight
			// later reads DataTools.custom2 to know which energy to charge.
			data.custom2 = Consts.fight_shipGold;
			DataTools.custom2 = Consts.fight_shipGold;
			
			// The IsOpenUIheroPlay flag stops a second fight screen from opening. EB_Doubtful is
			// sent only after the prefab is loaded and parented, so it can receive the data.
			if (!Singleton<Game>.Instance.IsOpenUIheroPlay)
			{
				Singleton<Game>.Instance.IsOpenUIheroPlay = true;
				GameObject go = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
                go.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
                go.transform.localScale = Vector2.one;
                go.transform.localPosition = Vector3.zero;
				MVC.SendEvent("EB_Doubtful", data);
			}
		}
		else
		{
			SendEvent("EB_NEWTips", new ToastArgs { text = "挑战次数不足" });
		}
		
	}
	
	/// <summary>
	/// 进入勇者挑战
	/// </summary>
	/// <param name="type"></param>
	void EnterBraveChallenge(int type)
	{
		// Brave entry follows the gold path, but its reward is GOODS kind id 33 from resources1,
		// plus a kind id 6 entry when resources2 is positive. It also makes sure the loaded screen
		// is active.
		if (braveEnergy_All - PlayerPrefs.GetInt("Consume_BE", 0) > 0)
		{
			string[] hero = Singleton<Game>.Instance.StaticData.ChallengeBraveInfo[type].HeroGroup.Split('|');
			DoubtfulArgs data = new DoubtfulArgs();
			data.MonsterComb = new List<List<int[]>>();
			List<int[]> teamsInfo = new List<int[]>();
			data.reward = new List<List<fAward>>();
			var awards = new List<fAward>();
			for (int i = 0; i < hero.Length; i++)
			{
				int[] t = new int[3];
				t[0] = int.Parse(hero[i]);
				t[1] = Singleton<Game>.Instance.StaticData.ChallengeBraveInfo[type].HeroLv;
				t[2] = DataTools.GetAboutHeroDes(int.Parse(hero[i])).m_star;
				teamsInfo.Add(t);
			}

			data.MonsterComb.Add(teamsInfo);
			fAward zyAward = new fAward();
			zyAward.kind = new List<int>();
			zyAward.kind.Add((int) AwardType.GOODS);
			zyAward.kindId = new List<List<int>>();
			zyAward.kindId.Add(new List<int>() {33});
			zyAward.num = new List<int[]>();
			zyAward.num.Add(new[]
			{
				Singleton<Game>.Instance.StaticData.ChallengeInfo[type].resources1,
				Singleton<Game>.Instance.StaticData.ChallengeInfo[type].resources1
			});
			awards.Add(zyAward);
			// The second reward entry is added only when resources2 is greater than 0, so a zero
			// value yields a single-entry reward list.
			if (Singleton<Game>.Instance.StaticData.ChallengeInfo[type].resources2 > 0)
			{
				fAward molingshi = new fAward();
				molingshi.kind = new List<int>();
				molingshi.kind.Add((int) AwardType.GOODS);
				molingshi.kindId = new List<List<int>>();
				molingshi.kindId.Add(new List<int>() {6});
				molingshi.num = new List<int[]>();
				molingshi.num.Add(new[]
				{
					Singleton<Game>.Instance.StaticData.ChallengeInfo[type].resources2,
					Singleton<Game>.Instance.StaticData.ChallengeInfo[type].resources2
				});
				awards.Add(molingshi);
			}
			data.reward.Add(awards);
			data.custom2 = Consts.fight_shipBrave;
			DataTools.custom2 = Consts.fight_shipBrave;
			if (!Singleton<Game>.Instance.IsOpenUIheroPlay)
			{
				Singleton<Game>.Instance.IsOpenUIheroPlay = true;
				GameObject go = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
                go.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
                go.transform.localScale = Vector2.one;
                go.transform.localPosition = Vector3.zero;
				MVC.SendEvent("EB_Doubtful", data);
				if (go.activeSelf == false)
				{
					go.SetActive(true);
				}
			}
		}
		else
		{
			SendEvent("EB_NEWTips", new ToastArgs { text = "挑战次数不足" });
		}
		
	}
	
	/// <summary>
	/// 进入英雄挑战
	/// </summary>
	/// <param name="type"></param>
	void EnterHeroChallenge(int type)
	{
		// Hero entry uses WarDefine.data_nine as the reward kind, with id 1 from hero1 and, when
		// hero2 is positive, a second entry with id 2.
		if (heroEnergy_All - PlayerPrefs.GetInt("Consume_HE", 0) > 0)
		{
			string[] hero = Singleton<Game>.Instance.StaticData.ChallengeHeroInfo[type].HeroGroup.Split('|');
			DoubtfulArgs data = new DoubtfulArgs();
			data.reward = new List<List<fAward>>();
			data.MonsterComb = new List<List<int[]>>();
			List<int[]> teamsInfo = new List<int[]>();
			for (int i = 0; i < hero.Length; i++)
			{
				int[] t = new int[3];
				t[0] = int.Parse(hero[i]);
				t[1] = Singleton<Game>.Instance.StaticData.ChallengeHeroInfo[type].HeroLv;
				t[2] = DataTools.GetAboutHeroDes(int.Parse(hero[i])).m_star;
				teamsInfo.Add(t);
			}

			data.MonsterComb.Add(teamsInfo);
			var awards = new List<fAward>();
			fAward zyAward = new fAward();
			zyAward.kind = new List<int>();
			zyAward.kind.Add(WarDefine.data_nine);
			zyAward.kindId = new List<List<int>>();
			zyAward.kindId.Add(new List<int>() {1});
			zyAward.num = new List<int[]>();
			zyAward.num.Add(new[]
			{
				Singleton<Game>.Instance.StaticData.ChallengeInfo[type].hero1,
				Singleton<Game>.Instance.StaticData.ChallengeInfo[type].hero1
			});
			awards.Add(zyAward);
			if (Singleton<Game>.Instance.StaticData.ChallengeInfo[type].hero2 > 0)
			{
				fAward lingHun = new fAward();
				lingHun.kind = new List<int>();
				lingHun.kind.Add(WarDefine.data_nine);
				lingHun.kindId = new List<List<int>>();
				lingHun.kindId.Add(new List<int>() {2});
				lingHun.num = new List<int[]>();
				lingHun.num.Add(new[]
				{
					Singleton<Game>.Instance.StaticData.ChallengeInfo[type].hero2,
					Singleton<Game>.Instance.StaticData.ChallengeInfo[type].hero2
				});
				awards.Add(lingHun);
			}

			data.reward.Add(awards);
			data.custom2 = Consts.fight_shipHero;
			DataTools.custom2 = Consts.fight_shipHero;
			if (!Singleton<Game>.Instance.IsOpenUIheroPlay)
			{
				Singleton<Game>.Instance.IsOpenUIheroPlay = true;
				GameObject go = PrefabsKey.Load(PrefabsKey.UIHeroPlay);
                go.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
                go.transform.localScale = Vector2.one;
                go.transform.localPosition = Vector3.zero;
				MVC.SendEvent("EB_Doubtful", data);
				if (go.activeSelf == false)
				{
					go.SetActive(true);
				}
			}
		}
		else
		{
			SendEvent("EB_NEWTips", new ToastArgs { text = "挑战次数不足" });
		}
		
	}

	public void OnClickChallengeBtn(int i)
	{
		// Tolggs[i - 1] must be on, so a toggle that is switching off does nothing. i is expected
		// to be 1..3.
		if (!Tolggs[i - 1].isOn)
			return;
		if (i != 1)
			comIn = 0;
		if (comIn == 0)
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		// Stores the tab for the buy panel (challengeType) and, at the end, for Show (type).
		challengeType = i;
		switch (i)
		{
			case 1:
				// All three containers are cleared before one is rebuilt, so switching tabs leaves
				// no stale items in the hidden panels.
				DestroyChallengeGold();
				DestroyChallengeBrave();
				DestroyChallengeHero();
				GoldChallenge();
				ChallengeItem[0].SetActive(true);
				ChallengeItem[1].SetActive(false);
				ChallengeItem[2].SetActive(false);
				break;
			
			case 2:
				DestroyChallengeGold();
				DestroyChallengeBrave();
				DestroyChallengeHero();
				BraveChallenge();
				ChallengeItem[0].SetActive(false);
				ChallengeItem[1].SetActive(true);
				ChallengeItem[2].SetActive(false);
				break;
			
			case 3:
				DestroyChallengeGold();
				DestroyChallengeBrave();
				DestroyChallengeHero();
				HeroChallenge();
				ChallengeItem[0].SetActive(false);
				ChallengeItem[1].SetActive(false);
				ChallengeItem[2].SetActive(true);
				break;
		}
		type = i;
	}

	private void DestroyChallengeGold()
	{
		// Destroy only takes effect at the end of the frame, so childCount stays fixed during the
		// loop and indexing by i reaches every child.
		for (int i = 0; i < GroupItems[0].transform.childCount; i++)
		{
			Destroy(GroupItems[0].transform.GetChild(i).gameObject);
		}
	}
	
	private void DestroyChallengeBrave()
	{
		for (int i = 0; i < GroupItems[1].transform.childCount; i++)
		{
			Destroy(GroupItems[1].transform.GetChild(i).gameObject);
		}
	}
	
	private void DestroyChallengeHero()
	{
		for (int i = 0; i < GroupItems[2].transform.childCount; i++)
		{
			Destroy(GroupItems[2].transform.GetChild(i).gameObject);
		}
	}

	public void Show()
	{
		// Refreshes energy before rebuilding the remembered tab, then shows the object, so labels
		// and items are current when it appears.
		Loading();
		OnClickChallengeBtn(type);
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		// Only the visible panel has its items destroyed on hide.
		if (ChallengeItem[0].activeSelf)
		{
			DestroyChallengeGold();
			ChallengeItem[0].SetActive(false);
		}
		if (ChallengeItem[1].activeSelf)
		{
			DestroyChallengeBrave();
			ChallengeItem[1].SetActive(false);
		}
		if (ChallengeItem[2].activeSelf)
		{
			DestroyChallengeHero();
			ChallengeItem[2].SetActive(false);
		}
		gameObject.SetActive(false);
	}

	public override void RegisterEvents()
	{
		// The same six names are added here and removed in UnRegisterEvents, and each one has a
		// case in HandleEvent.
		AttentionEvents.Add("E_UIXunBaoChuan");
		AttentionEvents.Add("EB_GoldChallenge");
		AttentionEvents.Add("EB_BraveChallenge");
		AttentionEvents.Add("EB_HeroChallenge");
		AttentionEvents.Add("EB_QuitFight");
		AttentionEvents.Add("EB_UpdateShipUI");
	}

	public override void UnRegisterEvents()
	{
		AttentionEvents.Remove("E_UIXunBaoChuan");
		AttentionEvents.Remove("EB_GoldChallenge");
		AttentionEvents.Remove("EB_BraveChallenge");
		AttentionEvents.Remove("EB_HeroChallenge");
		AttentionEvents.Remove("EB_QuitFight");
		AttentionEvents.Remove("EB_UpdateShipUI");
	}

	//点击获得金币指引面板按钮
	public void OnClickGoldPointing()
	{
		SendEvent("E_UIGoldPointing", null);
	}
	//点击跳转商城VIP界面
	public void OnClickShopVip()
	{
		SendEvent("E_UIShopVip", null);
	}

	public void onClickHide()
	{
		// Sends E_OpenLeader only when isOpenLeader is false, then E_RenWuRefresh, and hands the
		// object back to cacheUtil instead of destroying it.
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
		if(isOpenLeader==false)
			SendEvent("E_OpenLeader", null);
		SendEvent("E_RenWuRefresh", null);
		Singleton<Game>.Instance.cacheUtil.DelGameObject(PrefabsKey.UITreasureShip,this.gameObject);
            
		isOpenLeader = false;
	}
	
	//点击打开寻宝船帮助
	public void OnClickHelpInfo()
	{
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
		// Loads the help prefab under the UITop-tagged object, passes 4 through E_Help and
		// activates it if the prefab arrived inactive.
		GameObject st = PrefabsKey.Load(PrefabsKey.UIHelp);
		st.transform.SetParent(GameObject.FindGameObjectWithTag("UITop").transform);
		st.transform.localScale = Vector2.one;
		st.transform.localPosition = Vector2.zero;
		SendEvent("E_Help", 4);
		if (st.activeSelf == false)
		{
			st.SetActive(true);
		}
	}

	public override void HandleEvent(string eventName, object data)
	{
		switch (eventName)
		{
			case "E_UIXunBaoChuan":
				// Both branches play the same sound, show the screen and send E_CloseLeader; the
				// first sends E_CloseLeader before Show, the second after it.
				if (data != null || aaaaa != 0)
				{
					Singleton<Game>.Instance.Sound.PlayEffect("town_entry_treasure");
					SendEvent("E_CloseLeader", null);
					Show();
				}
				else
				{
					Singleton<Game>.Instance.Sound.PlayEffect("town_entry_treasure");
					Show();
					SendEvent("E_CloseLeader", null);
				}
				break;
			case "EB_UpdateShipUI":
				// Reloads only while the screen is active; an inactive screen is refreshed by
				// Show's own Loading call.
				if (gameObject.activeSelf)
					Loading();
				break;
			case "EB_GoldChallenge":
				// The event data must be a boxed int (the challenge index); any other type makes
				// the cast throw.
				EnterGoldChallenge((int) data);
				break;
			case "EB_BraveChallenge":
				EnterBraveChallenge((int) data);
				break;
			case "EB_HeroChallenge":
				EnterHeroChallenge((int) data);
				break;
			case "EB_QuitFight":
				SendEvent("E_CloseLeader", null);
				// Each fight quit raises the "Mission" counter for AwardType.XBC. Only when
				// DataTools.custom is 1 does it also consume one energy of the mode recorded in
				// DataTools.custom2 and refresh that mode's label.
				if (DataTools.custom2 == Consts.fight_shipGold)
				{
					//任务
					if (DataTools.custom == 1)
					{
						PlayerPrefs.SetInt("Mission" + (int) AwardType.XBC,
							PlayerPrefs.GetInt("Mission" + (int) AwardType.XBC, 0) + 1);
						// Consumption is only ever increased here; Loading and the labels derive
						// remaining energy as total minus this count, e.g. 5 - 1 = 4 after one
						// charged run.
						PlayerPrefs.SetInt("Consume_GE", PlayerPrefs.GetInt("Consume_GE", 0) + 1);
						txt_Energys[0].text =
							(goldEnergy_All - PlayerPrefs.GetInt("Consume_GE", 0)) +
							"/" + goldEnergy_All;
					}
					else
					{
						PlayerPrefs.SetInt("Mission" + (int) AwardType.XBC,
							PlayerPrefs.GetInt("Mission" + (int) AwardType.XBC, 0) + 1);
					}
				}

				if (DataTools.custom2 == Consts.fight_shipBrave)
				{
					//任务
					if (DataTools.custom == 1)
					{
						PlayerPrefs.SetInt("Mission" + (int) AwardType.XBC,
							PlayerPrefs.GetInt("Mission" + (int) AwardType.XBC, 0) + 1);
						PlayerPrefs.SetInt("Consume_BE", PlayerPrefs.GetInt("Consume_BE", 0) + 1);
						txt_Energys[1].text =
							(braveEnergy_All - PlayerPrefs.GetInt("Consume_BE", 0)) +
							"/" + braveEnergy_All;
					}
					else
					{
						PlayerPrefs.SetInt("Mission" + (int) AwardType.XBC,
							PlayerPrefs.GetInt("Mission" + (int) AwardType.XBC, 0) + 1);
					}
				}

				if (DataTools.custom2 == Consts.fight_shipHero)
				{
					if (DataTools.custom == 1)
					{
						PlayerPrefs.SetInt("Mission" + (int) AwardType.XBC,
							PlayerPrefs.GetInt("Mission" + (int) AwardType.XBC, 0) + 1);
						PlayerPrefs.SetInt("Consume_HE", PlayerPrefs.GetInt("Consume_HE", 0) + 1);
						txt_Energys[2].text =
							(heroEnergy_All - PlayerPrefs.GetInt("Consume_HE", 0)) +
							"/" + heroEnergy_All;
					}
					else
					{
						PlayerPrefs.SetInt("Mission" + (int) AwardType.XBC,
							PlayerPrefs.GetInt("Mission" + (int) AwardType.XBC, 0) + 1);
					}
				}
				break;
		}
	}
}
