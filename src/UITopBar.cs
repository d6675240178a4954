/*
 * Keeps the top bar's office level, experience bar and resource counters in step with saved data,
 * and moves the bar upward once at start. Labels are found by resource key in resText and
 * rewritten whenever S_UpdateRes delivers a map from key to amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CreativeSpore.RpgMapEditor;

[Serializable]
public class MyDictionary : SerializableDictionary<string, Text> { };

public class UITopBar : View {
	public override string Name { get { return "V_UITopBar"; } }
    private Camera camera;  //主相机

    public MyDictionary resText;
    public Text lv;
    public Slider lvProg;
    void Start()
    {
        // The bar's maximum is the experience needed at the current office level, read with a
        // default level of 1.
        lvProg.maxValue = Singleton<Game>.Instance.StaticData.OfficeInfo[PlayerPrefs.GetInt("OfficeLv", 1)].exp_OfficeUp;
        lvProg.value = PlayerPrefs.GetInt("OfficeExp", 0);
        lv.text = PlayerPrefs.GetInt("OfficeLv", 1).ToString();
        // Sends E_ReduceResource with id -1, an empty event name and zero coins and diamonds.
        ReduceResourceArgs args = new ReduceResourceArgs()
        {
            id = -1,
            eventName = string.Empty,
        };
        args.resNum = new Dictionary<string, int>();
        args.resNum.Add("S_Coins", 0);
        args.resNum.Add("S_Diamond", 0);
        SendEvent("E_ReduceResource", args);
        //获取主相机
        camera = GameObject.FindWithTag("MainCamera").gameObject.GetComponent<Camera>();
        Camera2DController controller = GameObject.FindWithTag("MainCamera").gameObject.GetComponent<Camera2DController>();
        Vector2 referenceResolution = GameObject.FindGameObjectWithTag("UI").GetComponent<CanvasScaler>().referenceResolution;
        //转换为地图坐标后设置
        transform.localPosition = Vector2.zero + new Vector2(0, camera.pixelHeight * referenceResolution.y / (2 * controller.Zoom * controller.PixelToUnits) / (Screen.height / (2 * controller.Zoom * controller.PixelToUnits)) / 2);
    }

    #region 点击处理事件
    /// <summary>
    /// 快速收集
    /// </summary>
    public void OnClickGoldPointing()
    {
            SendEvent("E_UIGoldPointing");
    }

    public void OnClickShopVip()
    {
        SendEvent("E_UIShopVip");
    }
    #endregion

    #region Event
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("S_UpdateRes");
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("S_UpdateRes");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "S_UpdateRes":
                // Null payloads are ignored, keys without a label in resText are skipped, and
                // amounts are formatted with Saver.scienceNum.
                if (data == null)
                    return;
                Dictionary<string, int> resNum = (Dictionary<string, int>)data;
                {
                    foreach (string key in resNum.Keys)
                    {
                        if (resText.ContainsKey(key))
                        {
                            resText[key].text = Saver.scienceNum(resNum[key]) + "";
                        }
                    }
                }
                break;
        }
    }
    #endregion

	void OnDestroy()
	{
		MVC.UnRegisterView(this);
	}
}
