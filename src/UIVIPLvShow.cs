/*
 * Every frame, shows the stored VIP level and fills the bar with current experience divided by
 * VipInfo[level+1].vipExp, printed as a percentage; for example, 150 of 600 shows 25%.
 */
using UnityEngine;
using UnityEngine.UI;


public class UIVIPLvShow: MonoBehaviour {


    public Image SliderImg;                          //更改当前VIP显示条
    public Text Lv;                                  //当前VIP等级显示
    public Text Num;                                 //VIP等级显示百分比

	// Update is called once per frame
	public void Update () {
            Lv.text = PlayerPrefs.GetInt("VipLv",0).ToString();
            SliderImg.fillAmount = (float)PlayerPrefs.GetInt("CurrentVipExp",0) / (float)Singleton<Game>.Instance.StaticData.VipInfo[(PlayerPrefs.GetInt("VipLv", 0) + 1)].vipExp;
             Num.text = (float)(SliderImg.fillAmount * 100) + "%";

    }
}
