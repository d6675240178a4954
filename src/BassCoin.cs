/*
 * Keeps a text showing the S_Hun resource count, set in Start and again whenever the V_Boss event
 * arrives; the view registers itself with MVC in Awake under the name V_Boss.
 */
using UnityEngine;
using UnityEngine.UI;

public class BassCoin : View
{
	public Text BassNum;

	private void Awake() {
		MVC.RegisterView (this);
	}

	void Start(){
		BassNum.text = Saver.GetRes ("S_Hun").ToString ();
	}

	public override string Name{
		get {
			return "V_Boss";
		}
	}

	public override void HandleEvent (string eventName, object data)
	{
		switch (eventName) {
		case "V_Boss":
			BassNum.text = Saver.GetRes ("S_Hun").ToString ();
			break;
		}
	}

	public override void RegisterEvents ()
	{
		AttentionEvents.Add ("V_Boss");
	}
	public override void UnRegisterEvents ()
	{
		AttentionEvents.Remove ("V_Boss");
	}
}
