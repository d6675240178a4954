/*
 * Drives one reusable icon slot. Init and change read an ImageBoxArgs and show, hide or fill each
 * child widget, while the college methods tie the slot to the research row with this ID in
 * Game.Instance.Create.SQLCollege. Init rebuilds every widget, whereas change mostly leaves a
 * widget alone when its field is null. For research, InitCollege applies the stored state and
 * onClickCollege binds the click to UICollege.Research. startCollegeCD marks the row as in
 * progress and starts a one-second polling coroutine, and stopCollegeCD hides the timer widgets
 * and stops that coroutine by the same name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ImageBox : MonoBehaviour
{

	public Text centertext;
	public Image imgBox;
	public GameObject numObj;
	public GameObject numObj2;
	public GameObject mask;
	public GameObject campObj;
	public GameObject tipObj;
	public Text lvText;
	public GameObject starObj;
	public GameObject[] star;
	public GameObject selectBox;
	public GameObject smallPic;
	public GameObject date_fx;
	public GameObject bloodBg;
	public Image img;
	public Text numText;
	public Image imgCamp;
	public Text smallPicLv;
    public Image Img_SignInOk;
    public Image Img_Max;
	public Image blood;
	public Image empty;
	public int ID;
	public GameObject collegeObj;
	public GameObject timingText;
	public GameObject addendBtn;

	private int m_sqlId = -1;
	public int upperID = -1;
	public int sqlId
	{
		set
		{
			m_sqlId = value;
		}
		get{
			return m_sqlId;
		}
	}

    /// <summary>
    /// Full rebuild of the slot: each widget is shown only when its field in e is set, so a default
    /// args object hides nearly everything. The material is set twice, and the mask check runs
    /// last, so it alone picks the final material.
    /// </summary>
    public void Init(ImageBoxArgs e)
	{
		gameObject.SetActive(true);
		if (e.empty != null)
		{
			empty.gameObject.SetActive(true);
			empty.sprite = e.empty;
			empty.SetNativeSize();
		}
		else
		{
			empty.gameObject.SetActive(false);
		}
		img.material = null;
		if (e.blood != -1)
		{
			bloodBg.SetActive(true);
			if (e.blood == 0)
			{
				img.material = Saver.grepMat;
			}
			// Fraction of health left; for example, blood 30 with maxBlood 120 gives 0.25.
			blood.fillAmount = e.blood / (e.maxBlood * 1.0f);
		}
		else
		{
			bloodBg.SetActive(false);
		}

		if (!e.date_fx)
		{
			date_fx.SetActive(false);
		}
		else
		{
			date_fx.SetActive(true);
		}

		if (e.skillLv == null)
		{
			smallPic.SetActive(false);
		}
		else
		{
			smallPic.SetActive(true);
			smallPicLv.text = e.skillLv;
		}
		if (e.mask == null)
		{
            img.material = null;
		}
		else
		{
			img.material = Saver.grepMat;
		}
		if (e.centertext == null)
		{
			centertext.gameObject.SetActive(false);
		}
		else
		{
			centertext.gameObject.SetActive(true);
			centertext.text = e.centertext;
		}
		if (e.img == null)
		{
			img.gameObject.SetActive(false);
		}
		else
		{
			img.gameObject.SetActive(true);
			img.sprite = e.img;
		}
		if (e.imgBox == null)
		{
			imgBox.gameObject.SetActive(false);
		}
		else
		{
			imgBox.gameObject.SetActive(true);
			imgBox.sprite = e.imgBox;
		}

		if (e.campImg == null)
		{
			campObj.SetActive(false);
		}
		else
		{
			// When the camp sprite is the same as the main sprite, it is not drawn twice, so the
			// badge stays hidden.
			if (e.campImg == e.img)
			{
				campObj.SetActive(false);
			}
			else
			{
				campObj.SetActive(true);
				imgCamp.sprite = e.campImg;
			}

		}
		if (e.imgSignInOk == null)
		{
			Img_SignInOk.gameObject.SetActive(false);
		}
		else
		{
			Img_SignInOk.gameObject.SetActive(true);
		}
		// This is assigned outside the branch, so a null field also clears the sprite.
		Img_SignInOk.sprite = e.imgSignInOk;
        if (e.img_max == null)
		{
			Img_Max.gameObject.SetActive(false);
		}
		else
		{
			Img_Max.gameObject.SetActive(true);
			Img_Max.sprite = e.img_max;
		}

		if (e.tips == null)
		{
			tipObj.SetActive(false);
		}
		else
		{
			tipObj.SetActive(true);
		}
		if (e.lv == null)
		{
			lvText.gameObject.SetActive(false);
		}
		else
		{
			lvText.gameObject.SetActive(true);
			lvText.text = e.lv;
		}

		//显示右下角数值
		if (e.num2 == null)
		{
			numObj2.SetActive(false);
		}
		else
        {
			numObj2.SetActive(true);
			numObj2.GetComponent<Text>().text = e.num2;
		}
		//显示右上角数值
		if (e.num == null)
		{
			numObj.SetActive(false);
		}
		else
		{
			numObj.SetActive(true);
			numText.text = e.num;
		}
		if (e.selectBox == null)
		{
			selectBox.SetActive(false);
		}
		else
		{
			selectBox.SetActive(true);
		}
		//显示星级
		if (e.star == null || e.star == "0")
		{
			starObj.SetActive(false);
		}
		else
		{
			starObj.SetActive(true);
			foreach (var s in star)
			{
				s.SetActive(false);
			}
			int starNum = int.Parse(e.star);
			int jumpNum = 0;
			// Icons are grouped by tier: 7 gives jumpNum 5 and lights star[5] and star[6]; 12
			// gives jumpNum 9 and lights star[9] to star[11]; 3 lights star[0] to star[2].
			if (starNum > 5 && starNum < 10)
			{
				jumpNum = 5;
			}
			else if (starNum >= 10)
			{
				jumpNum = 9;
			}
			for (int i = jumpNum; i < starNum; i++)
			{
				star[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Partial update of a slot that is already set up. Most null fields leave their widget as it
	/// is, but date_fx, skillLv, imgSignInOk, tips, num and num2 are always rewritten, so callers
	/// must resend them every time.
	/// </summary>
	public void change(ImageBoxArgs e)
	{
		if (e.empty == empty)
		{
			empty.gameObject.SetActive(false);
		}
		else if (e.empty != null)
		{
			empty.gameObject.SetActive(true);
			empty.sprite = e.empty;
			empty.SetNativeSize();
		}
		// The bar updates only with a real value and a non-zero max. A maxBlood of -1 hides it,
		// and any other combination leaves the bar as it was.
		if (e.blood != -1 && e.maxBlood != 0)
		{
			bloodBg.SetActive(true);
			if (e.blood == 0)
			{
				img.material = Saver.grepMat;
			}
			else {
				img.material = null;
			}
			blood.fillAmount = e.blood / (e.maxBlood * 1.0f);
		}
		else if (e.maxBlood == -1)
		{
			bloodBg.SetActive(false);
		}
		if (e.date_fx)
		{
			date_fx.SetActive(true);
		}
		else
		{
			date_fx.SetActive(false);
		}

		if (e.skillLv != null)
		{
			smallPic.SetActive(true);
			smallPicLv.text = e.skillLv;
		}
		else
		{
			smallPic.SetActive(false);
		}
		if (e.selectBox != null)
		{
			// A non-null selectBox toggles the frame rather than setting it, so sending it twice
			// restores the original state.
			selectBox.SetActive(!selectBox.activeSelf);
		}
		if (e.mask != null)
		{
			if (img.material != null)
			{
				img.material = Saver.grepMat;
			}
			else
			{
				img.material = null;
			}
		}
		if (e.centertext != null)
		{
			centertext.text = e.centertext;
		}
		if (e.img != null)
		{
			
				img.sprite = e.img;
			
			
		}
        

        if (e.imgBox != null)
		{
			imgBox.sprite = e.imgBox;
		}
		
        if (e.campImg != null)
		{
			// Same rule as in Init, but a different sprite only replaces the badge image; it does
			// not re-show a hidden campObj.
			if (e.campImg == e.img)
			{
				campObj.SetActive(false);
			}
			else
			{
				imgCamp.sprite = e.campImg;
			}
		}
		if (e.imgSignInOk != null)
		{
			Img_SignInOk.gameObject.SetActive(true);
			Img_SignInOk.sprite = e.imgSignInOk;
		}
		else
		{
			Img_SignInOk.gameObject.SetActive(false);
		}
		if (e.img_max != null)
		{
			Img_Max.sprite = e.img_max;
		}
		if (e.tips != null)
		{
			tipObj.SetActive(true);
		}
		else
		{
			tipObj.SetActive(false);
		}
		if (e.lv != null)
		{
			// Here an empty string hides the level text, while null keeps the current text.
			if (e.lv == string.Empty)
			{
				lvText.gameObject.SetActive(false);
			}
			else
			{
				lvText.gameObject.SetActive(true);
				lvText.text = e.lv;
			}

		}
		if (e.num != null)
		{
			numObj.SetActive(true);
			numText.text = e.num;
		}
		else
		{
			numObj.SetActive(false);
		}

		if (e.num2 != null)
		{
			numObj2.SetActive(true);
			numObj2.GetComponent<Text>().text = e.num2;
		}
		else
		{
			numObj2.SetActive(false);
		}

		if (e.star != null && e.star != "0" && e.star != string.Empty)
		{
			starObj.SetActive(true);
			foreach (var s in star)
			{
				s.SetActive(false);
			}
			int starNum = int.Parse(e.star);
			int jumpNum = 0;
			if (starNum > 5 && starNum < 10)
			{
				jumpNum = 5;
			}
			else if (starNum >= 10)
			{
				jumpNum = 9;
			}
			for (int i = jumpNum; i < starNum; i++)
			{
				star[i].SetActive(true);
			}

		}
	}

	public void InitCollege(int _id, GameObject _collegeObj)
	{
		ID = _id;
		collegeObj = _collegeObj;
		stateCollege();
		lower();
	}
	public void stateCollege()
	{
		// research values: 0 leaves the slot as built, 1 and 2 hide imgBox, and 3 also hides mask;
		// any other value changes nothing.
		switch (Game.Instance.Create.SQLCollege[ID].research)
		{
			case 0:
				break;
			case 1:
				imgBox.gameObject.SetActive(false);
				break;
			case 2:
				imgBox.gameObject.SetActive(false);
				break;
			case 3:
				imgBox.gameObject.SetActive(false);
				mask.gameObject.SetActive(false);
				break;
		}
	}
	/// <summary>
	/// 降级
	/// </summary>
	public void lower()
	{
		// Acts only on finished research (state 3), hiding the timer, the add button and the mask
		// if the mask is still showing.
		if (Game.Instance.Create.SQLCollege[ID].research != 3)
		{
			return;
		}
		if (mask.activeSelf)
		{
			timingText.SetActive(false);
			addendBtn.SetActive(false);
			mask.SetActive(false);
		}
		Dictionary<int, CollegeInfo> Coll = Game.Instance.StaticData.CollegeInfo;
		int ss = Coll[ID].Unlock;
		int beforeUnlock = (from q in Coll select q.Value.Unlock).Max();
	}
	/// <summary>
	/// 解锁物品
	/// </summary>
	public void unlock()
	{
		imgBox.gameObject.SetActive(false);
	}
	/// <summary>
	/// 点击按钮
	/// </summary>
	public void onClickCollege(int _id, GameObject college)
	{
		ID = _id;
		// Removing old listeners first keeps a reused slot from firing Research for an earlier ID.
		gameObject.GetComponent<Button>().onClick.RemoveAllListeners();
		gameObject.GetComponent<Button>().onClick.AddListener(() =>
		{
			college.GetComponent<UICollege>().Research(ID, this.gameObject);
		});
	}
	/// <summary>
	/// 开始研究
	/// </summary>
	public void startCollegeData()
	{
		// The key joins GameResourcesTime and this slot's ID with a hyphen.
		Saver.SetResearchStartTime(Game.Instance.ResourcesTime.GameResourcesTime + "-" + ID, 0);
	}
	/// <summary>
	/// 开始研究的倒计时
	/// </summary>
	public void startCollegeCD()
	{
		timingText.SetActive(true);
		addendBtn.SetActive(true);
		// Moves the database row from state 1 to state 2, so restarting the timer does not write
		// again.
		if (Game.Instance.Create.SQLCollege[ID].research == 1)
		{
			Game.Instance.Create.ModifySQL("College", new string[] { "research" }, new string[] { "2" }, "ID", "=", Convert.ToString(ID));
		}
		// Started by name so that stopCollegeCD can stop it with the matching string.
		StartCoroutine("CollegeCD");
	}
	/// <summary>
	/// 停止研究的倒计时
	/// </summary>
	public void stopCollegeCD()
	{
		timingText.SetActive(false);
		addendBtn.SetActive(false);
		mask.SetActive(false);
		lower();
		// This is also reached from inside CollegeCD itself, and stopping by name ends that loop.
		StopCoroutine("CollegeCD");
	}

	private IEnumerator CollegeCD()
	{
		CollegeInfo College = Game.Instance.StaticData.CollegeInfo[ID];
		while (true)
		{
			List<long> startTime = Saver.GetResearchStartTime(0);
			// Polled once a second; the countdown counts as done when the mask Image has drained
			// to zero fill.
			if(mask.GetComponent<Image>().fillAmount == 0)
            {
				stopCollegeCD();
            }
			yield return new WaitForSeconds(1);
		}
	}
	public void onClickTiming()
	{
		Timing(ID, collegeObj);
	}
	public void Timing(int _id, GameObject college)
	{
		// Passes this slot's stored ID field and its own GameObject to the panel's UICollege.
		college.GetComponent<UICollege>().onClickTiming(ID, gameObject);
	}
}
