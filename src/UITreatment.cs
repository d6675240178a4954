/*
 * Rest overlay shown after a successful EB_Treatment event. It fades in, types a fixed message one
 * character at a time and bumps the MapEncamp counter in SevenActivity row 1. When the message is
 * complete it sends E_TreatOK, fades out and deactivates itself. Holding the pointer down speeds
 * the typing from 0.2 to 0.05 seconds per character.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using DG.Tweening;

//传送界面回城界面处理
public class UITreatment : View {

	public Text showText;
	string showString;
	/// <summary>
	/// Seconds between typed characters. PressDown and PressUp switch this value while the
	/// coroutine reads it on every step.
	/// </summary>
	private float goTime = 0.2f;
	private string currString = "经过了一夜的休整，您感觉到疲累尽消，可以继续您的征程了！";

	public override string Name {
		get {
			return "V_UITreatMent";
		}
	}

	void Awake(){
		gameObject.AddComponent<EventTrigger> ();
		EventTrigger trigger = gameObject.GetComponent<EventTrigger> ();
		UnityEngine.Events.UnityAction<BaseEventData> callback = (newData) =>
		{
			PressDown();
		};
		EventTrigger.Entry entry = new EventTrigger.Entry();
		entry.eventID = EventTriggerType.PointerDown;
		entry.callback.AddListener(callback);
		trigger.triggers.Add(entry);
		UnityEngine.Events.UnityAction<BaseEventData> callback2 = (newData) =>
		{
			PressUp();
		};
		EventTrigger.Entry entry2 = new EventTrigger.Entry();
		entry2.eventID = EventTriggerType.PointerUp;
		entry2.callback.AddListener(callback2);
		trigger.triggers.Add(entry2);
	}
	public void PressDown(){
		goTime = 0.05f;
	}
	public void PressUp(){
		goTime = 0.2f;
	}
	IEnumerator updateShow(){
		int index = 0;

		// The loop stops once the whole message is built. showString must start empty, as
		// HandleEvent sets it, so that each step appends the next character of currString.
		while(showString!=currString){
			showString =showString+ currString.Substring (index, 1);
			index++;
			showText.text = showString;
			yield return new WaitForSeconds (goTime);
		}
		//写入已恢复的标志
		SendEvent ("E_TreatOK");
		showText.DOFade (0, 0.7f);
		GetComponent <Image>().DOFade (0, 0.7f).OnComplete(()=>{
			this.gameObject.SetActive(false);
			});	
	}
	public override void UnRegisterEvents(){
		AttentionEvents.Remove("EB_Treatment");
	}
	public override void RegisterEvents(){
		AttentionEvents.Add ("EB_Treatment");
	}
	public override void HandleEvent(string eventName, object data) {

		switch (eventName){
		case "EB_Treatment":
			int id = (int)data;
			// A fail code shows a resource-shortage toast instead of the overlay.
			if (id != Consts.ReduceFail) {
				showString = string.Empty;
				gameObject.SetActive(true);
				this.GetComponent<RectTransform> ().offsetMax = new Vector2 (10, 0);
				this.GetComponent<RectTransform> ().offsetMin = new Vector2 (-10, 0);
				// Alpha is snapped to 0 at once and then faded in over 0.7 s, and typing starts
				// only when that fade completes.
				gameObject.GetComponent <Image>().DOFade (0, 0);
				showText.DOFade (1, 0);
				showText.text = showString;
				gameObject.GetComponent <Image>().DOFade (1, 0.7f).OnComplete(()=>{
					StartCoroutine(updateShow());
					});
				SQLSevenActivity sql_7 = Singleton <Game>.Instance .Create.SQLSevenActivity[1];
				Singleton <Game>.Instance .Create.ModifySQL("SevenActivity",new string[]{"MapEncamp"},new string[]{string.Empty+(sql_7.mapEncamp+1)},"ID","=",string.Empty+1);
			}else {
				ToastArgs ta = new ToastArgs();
				ta.text = "资源不足！";
				SendEvent ("EB_NEWTips", ta);
			}
			break;
		}
	}
	void OnDestroy(){
		MVC.UnRegisterView(this);
	}
}
