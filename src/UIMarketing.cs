/*
 * Shows a panel when V_UIMarketingShow arrives. It activates the object, sends E_CloseLeader and
 * fills titleGroupRoll with six copies of titleBox. spawnedTitles remembers the copies, so each
 * showing destroys the previous batch before adding new ones.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class UIMarketing : View
{
	public override string Name
	{
		get { return "V_UIMarketing"; }
	}

	public GameObject titleBox;
	public GameObject titleGroupRoll;
	/// <summary>
	/// Holds the copies made by the latest onStart. Entries already destroyed elsewhere compare
	/// equal to null and are skipped.
	/// </summary>
	private List<GameObject> spawnedTitles = new List<GameObject>();

	// Use this for initialization
	void Start ()
	{
	}
		
	void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}

	/// <summary>
	/// Adds 6 placeholder achievement entries that all use the same sprite. Each show replaces
	/// the entries added by the previous show.
	/// </summary>
	void onStart(){
			// Destroy is deferred, so the old copies stay visible until frame end, but the list is
			// cleared now.
			foreach (GameObject old in spawnedTitles) {
					if (old != null) Destroy (old);
			}
			spawnedTitles.Clear ();

			//模拟循环成就奖励的图片和父级         >> 子物体>图片对应子物体的对应图片
			for (int i = 0; i < 6; i++) {
					GameObject achievementTitle_ = Instantiate (titleBox);
					achievementTitle_.transform.Find ("icon").GetComponent<Image> ().sprite = Resources.Load ("Atlas/UIMarketing/chengjiu_tips_wancheng", typeof(Sprite)) as Sprite;
					achievementTitle_.transform.Find ("tip").GetComponent<Image> ().sprite = Resources.Load ("Atlas/UIMarketing/chengjiu_tips_wancheng", typeof(Sprite)) as Sprite;
					// SetParent keeps the world position by default, which is why scale and local
					// position are set again below.
					achievementTitle_.transform.SetParent (titleGroupRoll.transform);
					spawnedTitles.Add (achievementTitle_);
					achievementTitle_.transform.Find ("icon").GetComponent<Image> ().SetNativeSize ();
					achievementTitle_.transform.Find ("tip").GetComponent<Image> ().SetNativeSize ();
					achievementTitle_.transform.localScale = Vector2.one;
					// Vector2.one converts to the local position (1, 1, 0), not to the parent's
					// origin.
					achievementTitle_.transform.localPosition = Vector2.one;
			}
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName)
		{
		case "V_UIMarketingShow":
			gameObject.SetActive(true);
			// The leader view is closed before the entries are rebuilt.
			SendEvent("E_CloseLeader",null);
			onStart();
			break;
		default:
			break;
		}
	}


	#region 注册事件
	public void UnRegisterEvents()
	{
		AttentionEvents.Remove("V_UIMarketingShow");
	}

	public override void RegisterEvents()
	{
		AttentionEvents.Add("V_UIMarketingShow");
	}
	#endregion
}
