/*
 * Turns tip events into short-lived UI objects under this view. General tips and toasts share one
 * prefab, map tips use a text prefab, and camp descriptions use a third one. VisibleTips holds
 * only the most recent instance. desTip is kept so that a new camp tip replaces the old one and
 * the close event can hide it. Each handler casts its payload to TipsArgs, except EB_NEWTips,
 * which expects ToastArgs.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class UITips : View
{
    public override string Name { get { return "V_UITips"; } }
    public GameObject Prefabs;
    public GameObject MapPrefabs;
    public GameObject campPrefabs;
    [HideInInspector]
    private GameObject VisibleTips; //现阶段显示的tips

    public GameObject desTip;

    /// <summary>
    /// 创建Tips
    /// </summary>
    /// <param name="describe">文字内容数组</param>
    /// <param name="resList">资源List</param>
    /// <param name="boxList">道具List</param>
    /// <param name="isCommontip">是否是通用tip</param>
    /// <param name="waitTime">消失等待时间</param>
    /// <param name="closeEvent">关闭时出发的事件名</param>
    public void CreateTips(string[] describe, List<ImageBoxArgs> resList, List<ImageBoxArgs> boxList,
                           bool isCommontip, float waitTime, string closeEvent)
    {
        VisibleTips = GameObject.Instantiate(Prefabs);
        // The playEndDelete component receives the content; the instance is then placed under this
        // view at local y 300 with unit scale.
        VisibleTips.GetComponent<playEndDelete>().Init(describe, resList, boxList, isCommontip,1.2f,closeEvent);
        VisibleTips.GetComponent<Transform>().SetParent(this.transform);
        VisibleTips.GetComponent<Transform>().localPosition = new Vector2(0, 300);
        VisibleTips.GetComponent<Transform>().localScale = Vector3.one;
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    public void CreateToast(ToastArgs args)
    {
        VisibleTips = GameObject.Instantiate(Prefabs);
        // A toast passes its item list, no box list, the common style and 2.0 as the timing value,
        // and sits higher, at y 400.
        VisibleTips.GetComponent<playEndDelete>().InitNew(args.text, args.args,null, true, 2.0f, null);
        VisibleTips.GetComponent<Transform>().SetParent(this.transform);
        VisibleTips.GetComponent<Transform>().localPosition = new Vector2(0, 400);
        VisibleTips.GetComponent<Transform>().localScale = Vector3.one;
    }

    public void CreateMapTips(string[] des)
    {
        VisibleTips = (GameObject)Instantiate(MapPrefabs);
        // Only the first description string is shown, so des must hold at least one element.
        VisibleTips.GetComponent<Text>().text = des[0];
        VisibleTips.GetComponent<Transform>().SetParent(this.transform);
        VisibleTips.GetComponent<Transform>().localPosition = new Vector2(0, 187);
        VisibleTips.GetComponent<Transform>().localScale = Vector3.one;
    }

    public void ShowCampTips(Sprite[] headImage, string[] headText, string[] desText, string[] desDText,Vector2 position)
    {
        // Destroying the previous instance first keeps at most one camp tip alive.
        if (desTip != null)
        {
            Destroy(desTip);
        }
        desTip = GameObject.Instantiate(campPrefabs);
        desTip.GetComponent<Transform>().SetParent(this.transform);

        desTip.GetComponent<tipDes>().tipInit(headImage, headText, desText, desDText,position);
    }

    public void closeDesShowTop()
    {
        // Hides without destroying. desTip must already be set, in the inspector or by an earlier
        // ShowCampTips, or this call throws.
        desTip.GetComponent<tipDes>().hide();
    }
    
    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Tips");
        AttentionEvents.Add("EB_NEWTips");
        AttentionEvents.Add("EB_MapTips");
        AttentionEvents.Add("EB_tipDes");
        AttentionEvents.Add("EB_tipDesClose");
    }
    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Tips");
        AttentionEvents.Remove("EB_NEWTips");
        AttentionEvents.Remove("EB_MapTips");
        AttentionEvents.Remove("EB_tipDes");
        AttentionEvents.Remove("EB_tipDesClose");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "EB_Tips":
                // A payload of any other type makes this cast throw.
                TipsArgs arg = (TipsArgs)data;
                CreateTips(arg.describe, arg.resList, arg.boxList, arg.isCommontip, arg.waitTime, arg.closeEvent);
                break;
            case "EB_MapTips":
                arg = (TipsArgs)data;
                CreateMapTips(arg.describe);
                break;
            case "EB_tipDes":
                arg = (TipsArgs)data;
                ShowCampTips(arg.headImg, arg.headTxt, arg.desTxt, arg.desDTxt, arg.position);
                break;
            case "EB_tipDesClose":
                closeDesShowTop();
                break;
            case "EB_NEWTips":
                ToastArgs args = (ToastArgs)data;
                CreateToast(args);
                break;
        }
    }
}
