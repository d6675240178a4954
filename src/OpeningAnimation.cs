/*
 * Plays an intro of three story pages, each with its own background sprite and seven text lines
 * that fade in one second apart. Loading fills the texts for the current page, Update waits ten
 * seconds after the last fade and then advances, and OnCilckNext advances at once. The shared
 * counter num selects the page. Once it reaches 4 the intro ends by sending the leader, close and
 * guide events and storing PlayerPrefs flags.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OpeningAnimation : MonoBehaviour
{

    public Image img_bg;
    public Text[] txt_info;
    public Button btn_next;

    /// <summary>
    /// Set once all seven lines have faded in. It gates the ten-second countdown in Update and is
    /// cleared when Loading restarts.
    /// </summary>
    private bool IsBool = false;

    private float timer = 0;

    //所有剧情总数，此处为：1，2，3
    private int num = 1;
    float speed = 240.0f;    
    private void Start()
    {
        Debug.Log("新版本");
        PlayerPrefs.SetFloat("GuideVersion", 1.1f);

        StartCoroutine("Loading");
    }
    IEnumerator Loading()
    {
        // Resetting both here gives each page a fresh ten-second wait, counted only after its
        // texts finish.
        timer = 0;
        IsBool = false;
        switch (num)
        {
            case 1:
                for (int i = 0; i < txt_info.Length; i++)
                {
                    // OpenAnimInfo is read from key 1 upward, so text slot i shows entry i+1, and
                    // alpha 0 hides each line until its fade.
                    txt_info[i].text = Singleton<Game>.Instance.StaticData.OpenAnimInfo[i+1].info1;
                    txt_info[i].color = new Color(255, 255, 255, 0);
                }
                break;
            case 2:
                for (int i = 0; i < txt_info.Length; i++)
                {
                    txt_info[i].text = Singleton<Game>.Instance.StaticData.OpenAnimInfo[i + 1].info2;
                    txt_info[i].color = new Color(255, 255, 255, 0);
                }
                break;
            case 3:
                for (int i = 0; i < txt_info.Length; i++)
                {
                    txt_info[i].text = Singleton<Game>.Instance.StaticData.OpenAnimInfo[i + 1].info3;
                    txt_info[i].color = new Color(255, 255, 255, 0);
                }
                break;
        }

        img_bg.overrideSprite= Resources.Load("Atals_new/OpeningAnimation/start_bg_" + num, typeof(Sprite)) as Sprite;

        // The first page waits 0.8 s before fading and later pages 0.5 s; realtime waits ignore
        // the time scale.
        if (num == 1)
        {
            yield return new WaitForSecondsRealtime(0.8f);
        }
        else
        {
            yield return new WaitForSecondsRealtime(0.5f);
        }

        // Fixed indices 0 to 6 mean txt_info needs at least seven entries.
        txt_info[0].DOPlay();
        txt_info[0].DOFade(1, 1.0f).SetAutoKill(true);
        yield return new WaitForSecondsRealtime(1.0f);

        txt_info[1].DOPlay();
        txt_info[1].DOFade(1, 1.0f).SetAutoKill(true);
        yield return new WaitForSecondsRealtime(1.0f);

        txt_info[2].DOPlay();
        txt_info[2].DOFade(1, 1.0f).SetAutoKill(true);
        yield return new WaitForSecondsRealtime(1.0f);

        txt_info[3].DOPlay();
        txt_info[3].DOFade(1, 1.0f).SetAutoKill(true);
        yield return new WaitForSecondsRealtime(1.0f);

        txt_info[4].DOPlay();
        txt_info[4].DOFade(1, 1.0f).SetAutoKill(true);
        yield return new WaitForSecondsRealtime(1.0f);

        txt_info[5].DOPlay();
        txt_info[5].DOFade(1, 1.0f).SetAutoKill(true);
        yield return new WaitForSecondsRealtime(1.0f);

        txt_info[6].DOPlay();
        txt_info[6].DOFade(1, 1.0f).SetAutoKill(true);
        yield return new WaitForSecondsRealtime(1.0f);

        IsBool = true;

        btn_next.enabled = true;
    }

	private void Update()
	{
		if(IsBool)
		{
            timer += Time.deltaTime;
            if(timer>=10.0f)
            {
                num++;
                if (num >= 4)
                {
                    MVC.SendEvent("E_OpenLeader");
                    MVC.SendEvent("E_CloseOpenAnim");


                    PlayerPrefs.SetString("openingAnimation", "close");

                    MVC.SendEvent("E_BeginnerGuide", "ClickBack1");
                    PlayerPrefs.SetString("BeginnerGuide", "true");

                    return;
                }
                StartCoroutine("Loading");
            }
        }
    }

	public void OnCilckNext()
    {
        // Example: on page 3 a click makes num 4 and ends the intro. Otherwise the running page
        // and every DOTween tween are stopped before the next page loads, so earlier fades do not
        // carry over.
        num++;
        if (num >= 4)
        {
            MVC.SendEvent("E_OpenLeader");
            MVC.SendEvent("E_CloseOpenAnim");


            PlayerPrefs.SetString("openingAnimation", "close");

            MVC.SendEvent("E_BeginnerGuide", "ClickBack1");
            PlayerPrefs.SetString("BeginnerGuide", "true");
            return;
        }
        StopCoroutine("Loading");
        DOTween.KillAll(false);
        StartCoroutine("Loading");
    }
}
