/*
 * Fills a map detail panel and hosts it inside an alert dialog. Init reads the description for
 * Saver.Checkpoint, loads a dialog, keeps its Close method, shows this object in it and calls
 * ShowLoad. ShowLoad replaces the award items, draws recommended power as digit sprites through
 * CombatNum, and sets the unlock hint and shop button from mapNum. OnClickGoToShop relies on the
 * Close delegate stored by Init.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIMapDetail : MonoBehaviour {
    #region Property
    public Text monsterLv; // 怪物等级
    public Text mapDes; // 地图描述
    public Transform awardShow; // 通关展示
    public Transform forceNum; //推荐战力
	public Text storyDes; // 传说
	public Transform txtCon;
	public Text txtCondition;
	public Button Btn;
	UIAlertDialog dialog;
    #endregion
    #region event
    public Delegate.FuncClose Close;
	#endregion
	public void Init(string mapNum)
    {
		// The content comes from Saver.Checkpoint, not from mapNum, which only drives the unlock
		// hint.
		mapDesArgs mapDes =  DataTools.getMapDes(Saver.Checkpoint);
		GameObject obj = PrefabsKey.Load (PrefabsKey.UIAlertDialog);
		dialog = obj.GetComponent<UIAlertDialog> ();
		Close = obj.GetComponent<UIAlertDialog>().Close;
		// The size is 630 by 550, with the map name as the title.
		dialog.ShowWindow (630f , 550f , mapDes.mapName, this.gameObject, 0);
		ShowLoad (mapDes, mapNum);
		if (!obj.activeSelf)
		{
			obj.SetActive (true);
		}
    }
    public void ShowLoad(mapDesArgs mapDes, string mapNum)
    {
        monsterLv.text = mapDes.monsterLv;
        this.mapDes.text = mapDes.mapDes;
        this.storyDes.text = mapDes.storyDes;
        // Destroy is deferred to the end of the frame, so childCount and the child indices stay
        // stable while this loop runs.
        for (int i = 0; i < awardShow.childCount; i++)
        {
            awardShow.GetChild(i).gameObject.SetActive(false);
            GameObject.Destroy(awardShow.GetChild(i).gameObject);
        }
        for (int i = 0; i < mapDes.awardShow.Count; i++)
        {
			GameObject item = PrefabsKey.Load (PrefabsKey.UIComItem);
			// Each award entry supplies its first two values to build the item.
			UIComItemArgs itemArgs = Saver.GetUIComItemArgs (mapDes.awardShow [i] [0], mapDes.awardShow [i] [1], -1);
			item.GetComponent<UIComItem> ().Init (itemArgs);
			item.transform.SetParent (awardShow);
			item.transform.localScale = new Vector3 (0.8f, 0.8f);
			if (!item.activeSelf)
			{
				item.SetActive (true);
			}
        }
		CombatNum (int.Parse (mapDes.forceNum), forceNum);
		// For "1", neither the hint nor the button is touched. "2" to "5" show the
		// previous-chapter hint, and any other value shows the shop hint with the button.
		if (mapNum != "1")
        {
            if (mapNum == "2" || mapNum == "3" || mapNum == "4" || mapNum == "5")
            {
                txtCondition.text = "通关前一章地图";
				Btn.gameObject.SetActive (false);
            }              
            else
            {
                txtCondition.text = "商城购买地图解锁";
                Btn.gameObject.SetActive(true);
                
                Btn.onClick.AddListener(()=> { OnClickGoToShop(); });
            }
        }
        
    }
	/// <summary>
	/// Clears the panel, then adds one native-size Image per decimal digit. For example, 1250 adds
	/// sprites num_zhanli_1, 2, 5 and 0 in order. num must not be negative, or int.Parse fails on
	/// "-".
	/// </summary>
	void CombatNum(int num, Transform combatPanel)
	{
		for (int i = 0; i < combatPanel.childCount; i++)
		{
            GameObject.Destroy(combatPanel.GetChild(i).gameObject);
		}
		int combatNum = num;
		string str = combatNum.ToString();
		for (int i = 0; i < str.Length; i++)
		{
			GameObject obj = new GameObject();
            obj.AddComponent<Image>();
			Image img = obj.GetComponent<Image> ();
			img.overrideSprite = Resources.Load ("Atlas/Common/num/num_zhanli_" + int.Parse (str.Substring (i, 1)),typeof(Sprite)) as Sprite;
            img.SetNativeSize();
            obj.transform.SetParent (combatPanel);
			obj.transform.localScale = Vector2.one;
		}
	}

	public void OnClickGoToShop()
	{
		// Close is assigned in Init, so Init must run before this is clicked.
		Close();
		GameObject goldSource = PrefabsKey.Load(PrefabsKey.UIShop);
		goldSource.transform.SetParent(GameObject.FindGameObjectWithTag("MidUI").transform);
		goldSource.GetComponent<UIShop>().IsCloseLeader = false;
        goldSource.transform.localScale = Vector2.one;
        goldSource.transform.localPosition = Vector3.zero;
        // Insets the shop panel horizontally by the same Util.Adapt() amount on both sides.
        int i = Util.Adapt();
        goldSource.GetComponent<RectTransform>().offsetMax = new Vector2(-i, 0);
        goldSource.GetComponent<RectTransform>().offsetMin = new Vector2(i, 0);
        if (!goldSource.activeSelf)
        {
			goldSource.SetActive(true);
        }
        MVC.SendEvent("E_Refresh", null);
	}
   
}
