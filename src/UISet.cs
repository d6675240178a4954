/*
 * Drives the settings panel: three sliders set background, effect and ambient volume, an evaluate
 * button and a group hint are shown according to lorrofenUtil checks, and buttons open the
 * exchange-code and evaluate dialogs. Start copies the current Sound volumes into the sliders, and
 * each slider handler writes its value back to Sound, stores it in PlayerPrefs and shows it as a
 * percentage. EB_SysSet opens the panel, and Hide closes it after a short delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISet : View {
	public GameObject soundChange;
	public GameObject soundOpen;
	public GameObject soundAmbint;
	public GameObject desc;
	public GameObject version;
	public GameObject soundVolume;
	public GameObject soundText;
	public GameObject soundAmText;
	public GameObject TxtQQ;

	public Button Evaluate;
	public Button qqBtn;
	public Text TxtAward;

	public UISet() {}
	public void Awake() {
		// Shows Application.version after a fixed label.
		version.GetComponent<Text>().text = "版本：25-" + Application.version;
	}

	void OnDestroy() {
		MVC.UnRegisterView(this);
	}

	// Use this for initialization
	private void Start() {
		soundChange.GetComponent<Slider>().value = Singleton<Game>.Instance.Sound.BgSound;
		soundOpen.GetComponent<Slider>().value = Singleton<Game>.Instance.Sound.EffectSound;
		soundAmbint.GetComponent<Slider>().value = Singleton<Game>.Instance.Sound.AmbintSound;
		TxtAward.text = "加Q群领取Q群大礼包\n内含高级召唤卷x1,初级英魂x100，金币x5万";
	}

	private void OnEnable() {
		// The evaluate button shows only when CheckMarket passes and the EvaluateOK preference is
		// not 1. Both checks run again each time the panel is enabled, and V_Evaluate hides the
		// button while the panel stays open.
		if (Singleton<Game>.Instance.lorrofenUtil.CheckMarket()) {
			if (PlayerPrefs.GetInt("EvaluateOK") != 1) {
				Evaluate.gameObject.SetActive (true);
			} else {
				Evaluate.gameObject.SetActive (false);
			}
		} else {
			Evaluate.gameObject.SetActive (false);
		}
		if (Singleton<Game>.Instance.lorrofenUtil.CheckQQGroup()) {
			TxtQQ.SetActive (true);
		} else {
			TxtQQ.SetActive (false);
		}
	}

	public override string Name {
		get { return "V_UISet"; }
	}

	public override void RegisterEvents() {
		AttentionEvents.Add("EB_SysSet");
		AttentionEvents.Add ("V_Evaluate");
	}

	public override void UnRegisterEvents() {
		AttentionEvents.Remove("EB_SysSet");
		AttentionEvents.Remove("V_Evaluate");
	}

	public override void HandleEvent(string eventName, object data) {
		switch (eventName) {
			case "EB_SysSet":
				gameObject.SetActive(true);
				//HUAPING STATIC===============================================
				int padding = Util.Adapt();
				// Zero offsets make the panel fill its anchors.
				GetComponent<RectTransform>().offsetMax = Vector2.zero;
				GetComponent<RectTransform>().offsetMin = Vector2.zero;
				break;
			case "V_Evaluate":
				Evaluate.gameObject.SetActive (false);
				break;
		}
	}

	public void Hide() {
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_close);
		StartCoroutine (WaiteTime ());
	}

	/// <summary>
	/// Deactivating the object stops its coroutines, so SetActive(false) comes last, after
	/// EB_MapPlayerMove is sent.
	/// </summary>
	private IEnumerator WaiteTime(){
		yield return new WaitForSeconds (0.05f);
		SendEvent("EB_MapPlayerMove", null);
		gameObject.SetActive(false);
	}

	public void OnChangeSound() {
		Singleton<Game>.Instance.Sound.BgSound = soundChange.GetComponent<Slider>().value;
		float a = soundChange.GetComponent<Slider>().value;
		PlayerPrefs.SetFloat("bgvolume", a);
		// The percentage is truncated, not rounded: a slider value of 0.756 gives 75, shown as
		// 75%.
		int b = (int)(a * 100);
		soundVolume.GetComponent<Text>().text = b + "%";
	}
	public void OnChangeAmbintSound() {
		Singleton<Game>.Instance.Sound.AmbintSound = soundAmbint.GetComponent<Slider>().value;
		float a = soundAmbint.GetComponent<Slider>().value;
		PlayerPrefs.SetFloat("amvolume", a);
		int b = (int)(a * 100);
		soundAmText.GetComponent<Text>().text = b + "%";
	}
	public void OnChangeSoiundOpen() {
		Singleton<Game>.Instance.Sound.EffectSound = soundOpen.GetComponent<Slider>().value;
		// One slider drives both EffectSound and MoveSound, and the value is saved under the
		// single effectvolume key.
		Singleton<Game>.Instance.Sound.MoveSound = soundOpen.GetComponent<Slider>().value;
		float a = soundOpen.GetComponent<Slider>().value;
		PlayerPrefs.SetFloat("effectvolume", a);
		int b = (int)(a * 100);
		soundText.GetComponent<Text>().text = b + "%";
	}

	//点击兑换码
	public void OnClickExchange() {
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);		
		// The settings panel hides itself first. The dialog's Close method is handed to the
		// content as its close callback, and a 600 by 300 window wraps that content.
		this.gameObject.SetActive(false);
		GameObject ADAG = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
		GameObject convert = PrefabsKey.Load(PrefabsKey.UIConver_Num);
		convert.GetComponent<Convert_Num>().Close = new Delegate.FuncClose(ADAG.GetComponent<UIAlertDialog>().Close);
		ADAG.GetComponent<UIAlertDialog>().ShowWindow(600,300, "兑换码", convert,0);
		if(!ADAG.activeSelf) {
			ADAG.SetActive(true);
		}
		if(!convert.activeSelf) {
			convert.SetActive(true);
		}
	}

	public void OnClickEvaluate(){
		Singleton<Game>.Instance.Sound.PlayMusic(SoundKey.sfx_button_down);	
		this.gameObject.SetActive (false);
		GameObject ADAG = PrefabsKey.Load(PrefabsKey.UIAlertDialog);
		GameObject item = PrefabsKey.Load(PrefabsKey.UIEvaluateAlert);
		// Follows the same dialog pattern as the exchange code, with a 600 by 800 window and the
		// dialog's Btn disabled.
		ADAG.GetComponent<UIAlertDialog>().Btn.enabled = false;
		item.GetComponent<UIEvaluateAlert>().Close = new Delegate.FuncClose(ADAG.GetComponent<UIAlertDialog>().Close);
		ADAG.GetComponent<UIAlertDialog>().ShowWindow(600,800, "评价我们", item,0);
		if(!ADAG.activeSelf) {
			ADAG.SetActive(true);
		}
		if(!item.activeSelf) {
			item.SetActive(true);
		}
	}

	public void OnClickAddQQ(){
		// Only forwards the click to lorrofenUtil.JoinQQGroup; the panel stays open.
		Singleton<Game> .Instance.lorrofenUtil.JoinQQGroup ();
	}
}
