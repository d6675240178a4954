/*
 * Shows the exploration progress in a dialog together with its reward icons. On confirm it grants
 * the rewards listed in Saver.getAward, updates counters and flags, and closes the dialog. Init
 * has to run first, because OnClickOk closes the dialog that Init stores.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 探索进度奖励
/// </summary>
public class UIExploreProgress:MonoBehaviour
{
    public Slider progress;
    public Transform scroll;
    public Button ok;
    private UIAlertDialog dialog;
    public Text progText;

    public void Init(string title,float progress)
    {
        GameObject go_Main = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
        this.dialog = go_Main.GetComponent<UIAlertDialog>();
        this.dialog.ShowWindow(656, 430, title, this.gameObject);

        this.progress.value = progress;
        // The percentage is truncated, so 0.856 shows as 85%.
        this.progText.text = (int)(progress * 100f) + "%";
        // The stored value defaults to "ok", so a checkpoint with no saved entry also leaves the
        // button disabled. The button stays enabled only at 80% or more with a stored value other
        // than "ok".
        if(progress < 0.8f || PlayerPrefs.GetString("ExpProgress_"+ Saver.Checkpoint, "ok").Equals("ok"))
        {
            this.ok.interactable = false;
        }
        for(int i = 0; i < Saver.getAward.Count; i++)
        {
            GameObject go = PrefabsKey.Load(PrefabsKey.UIComItem);
            go.transform.SetParent(scroll);
            go.transform.localScale = new Vector3(0.7f, 0.7f);
            go.transform.position = Vector3.zero;
            // Each award entry passes its first three values to build its icon.
            UIComItemArgs e = Saver.GetUIComItemArgs(Saver.getAward[i][0], Saver.getAward[i][1], Saver.getAward[i][2]);
            go.GetComponent<UIComItem>().Init(e);

            // 防止出现遮挡Bug
            if (!go.activeSelf)
                go.SetActive(true);
        }
        // 防止出现遮挡Bug
        if (!go_Main.activeSelf)
            go_Main.SetActive(true);
    }

    public void OnClickOk()
    {
        MVC.SendEvent("EB_MapPlayerMove", null);

        Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_getAward);
        SQLSevenActivity sevenActivity = Singleton<Game>.Instance.Create.SQLSevenActivity[1];
        Singleton<Game>.Instance.Create.ModifySQL("SevenActivity", new string[1] { "TanSuoBox" },
                new string[1] { "" + (sevenActivity.tanSuoBox + 1) }, "ID", "=", "" + 1);
        List<UIComItemArgs> list = new List<UIComItemArgs>();
        for (int i = 0; i < Saver.getAward.Count; i++)
        {
            // The same entries are granted and listed for the toast, so the toast shows exactly
            // what was added.
            Saver.getKindAdd(Saver.getAward[i][0], Saver.getAward[i][1], Saver.getAward[i][2], false,false);
            list.Add(Saver.GetUIComItemArgs(Saver.getAward[i][0], Saver.getAward[i][1], Saver.getAward[i][2]));
        }
        Saver.alreadyAward = 1;
        Saver.saveMapProg = -1;
        Singleton<Game>.Instance.Create.ModifySQL("achievement", new string[] { "num" }, new string[] { "" + (Singleton<Game>.Instance.Create.SQLAchi[1].num + 1) }, "ID", "=", "2");
        Saver.savePortal = 1;
        ToastArgs toast = new ToastArgs { text = "获得以下奖励", args = list };
        MVC.SendEvent("EB_NEWTips", toast);
        MVC.SendEvent("EB_SearchAwardOK", 2);
        // Marking the checkpoint "ok" makes a later Init for it disable the button.
        PlayerPrefs.SetString("ExpProgress_" + Saver.Checkpoint, "ok");
        this.dialog.Close();
    }
}
