/*
 * Shows help text chosen by id. An E_Help event carries an int id, the info text of that HelpInfo
 * entry is loaded into txt_Info, and then the panel is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIHelp : View
{
    public Text txt_Info;
    public override string Name
    {
        get { return "V_UIHelp"; }
    }

    void loadingText(int id)
    {
        txt_Info.text = Singleton<Game>.Instance.StaticData.HelpInfo[id].info;
        // The help text stores line breaks as a backslash followed by n, and these are turned into
        // real newlines here.
        txt_Info.text = txt_Info.text.Replace("\\n", "\n");
    }

    void Awake ()
    {
        MVC.RegisterView(this);
    }

    void OnDestroy()
    {
        MVC.UnRegisterView(this);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);
        gameObject.SetActive(false);
    }

    public override void UnRegisterEvents()
    {
        AttentionEvents.Remove("E_Help");
    }//取消事件注册

    public override void RegisterEvents()
    {
        AttentionEvents.Add("E_Help");
    }//注册事件
    public override void HandleEvent(string eventName, object data)
    {
        switch (eventName)
        {
            case "E_Help":
                // The payload must be a boxed int, as the senders pass 12 and 20; any other type
                // makes this cast throw.
                int id = (int)data;
                loadingText(id);
                Show();
                break;
            default:
                break;
        }
    }//事件处理
}
