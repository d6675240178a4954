/*
 * Shows pop-up prompt boxes when the EB_Prompt event arrives: HandleEvent unpacks a PromptArgs and
 * passes its type and text to CreatePrompt, which clones the Prefabs template under this view.
 * Each box closes itself from its own confirm button, and the view unregisters itself from MVC
 * when destroyed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class UIPrompt1 : View
{
    public GameObject Prefabs;
    /// <summary>
    /// Holds only the most recently created box; earlier boxes stay alive but are no longer
    /// referenced here.
    /// </summary>
    private GameObject lack_prompt;       //物品不足提示框

    public override string Name
    {
        get
        {
            return "V_UIPrompt";
        }
    }


    /// <summary>
    /// Only type 1 builds a box; any other type falls through the switch and nothing is created.
    /// </summary>
    public void CreatePrompt(int type, string describe)
    {
        switch (type)
        {
            case 1:
                lack_prompt = Instantiate(Prefabs);//初始化提示框

                //修改内容
                lack_prompt.GetComponent<PromptObjArgs>().name.text = "提示";
                lack_prompt.GetComponent<PromptObjArgs>().txt_prompt.text = describe;

                // Of the three buttons, only btn_determine2 is left visible, which makes this a
                // single-button box.
                lack_prompt.GetComponent<PromptObjArgs>().btn_determine1.SetActive(false);
                lack_prompt.GetComponent<PromptObjArgs>().btn_cancel.SetActive(false);
                lack_prompt.GetComponent<PromptObjArgs>().btn_determine2.SetActive(true);
                lack_prompt.GetComponent<PromptObjArgs>().btn_determine2.GetComponent<Button>().onClick.RemoveAllListeners();
                // Captured in a local so each listener destroys the box it was made for, even
                // after a later prompt overwrites lack_prompt.
                GameObject box = lack_prompt;
                lack_prompt.GetComponent<PromptObjArgs>().btn_determine2.GetComponent<Button>().onClick.AddListener(delegate ()
                {
                    Destroy(box);
                });
                // Parenting keeps the world position, so local position and scale are reset right
                // after to centre the box at unit size.
                lack_prompt.GetComponent<Transform>().SetParent(transform, true);
                lack_prompt.GetComponent<Transform>().localPosition = Vector3.zero;
                lack_prompt.GetComponent<Transform>().localScale = Vector3.one;
                break;
        }

    }
    /// <summary>
    /// 删除提示框
    /// </summary>
    public void deletePrompt()
    {
        // Destroys only the box that lack_prompt currently points to.
        Destroy(lack_prompt.gameObject);
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("EB_Prompt");//提示框
        AttentionEvents.Remove("EB_Prompt_determine");//提示框确定按钮
        AttentionEvents.Remove("EB_Prompt_cancel");//提示框取消按钮
    }

    public override void RegisterEvents()
    {
        AttentionEvents.Add("EB_Prompt");
        AttentionEvents.Add("EB_Prompt_determine");
        AttentionEvents.Add("EB_Prompt_cancel");
    }

    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            //提示
            case "EB_Prompt":
                PromptArgs PrompData = (PromptArgs)data;
                CreatePrompt(PrompData.type, PrompData.describe);
                break;
            //常规提示框界面
            case "EB_Prompt_determine":
                
                break;
            case "EB_Prompt_cancel":
              
                break;
        }
    }
}
