/*
 * Content panel for a resource prompt. Init loads a dialog frame, moves this panel into it on the
 * UI layer, fills the labels and icons, and keeps the callback. OnClickOk advances the beginner
 * guide if it is active, runs the callback and closes the frame.
 */
using UnityEngine;
using UnityEngine.UI;
using static Delegate;
using System;

public class UIAlertResAndText : MonoBehaviour
{
	public Text left;
	public Text num;
	public Text num1;
	public Text right;
	public Text btn;
	public Text desc;
	public Image icon;
	public Image icon2;
	
	public Func func;

	UIAlertDialog dialog;

	public void Init (string title, string left, string num, string num1, string right, string btnstr, string desc, Sprite icon, Sprite icon2, Func func, int comeIn = 0)
	{
		GameObject go = PrefabsKey.Load (PrefabsKey.UIAlertDialog);
		
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			// The frame's Btn is disabled while the beginner guide is active, or whenever comeIn
			// is nonzero.
			go.GetComponent<UIAlertDialog>().Btn.enabled = false;
		}
		dialog = go.GetComponent<UIAlertDialog>();

		if (comeIn != 0) {
			go.GetComponent<UIAlertDialog>().Btn.enabled = false;
		}
		dialog.ShowWindow (590, 300, title, this.gameObject,2);
		
		if (!go.activeSelf) {
			go.SetActive (true);
		}
		
		this.func = func;
		
		this.icon.sprite = icon;
		this.icon2.sprite = icon2;
		this.left.text = left;
		this.num.text = num;
		this.num1.text = num1;
		this.right.text = right;
		this.btn.text = btnstr;
		this.desc.text = desc;
	}
	
	public void OnClickOk ()
	{
		if (PlayerPrefs.GetString ("BeginnerGuide") == "true") {
			MVC.SendEvent(EventString.E_NextGuide);
		}
		
		if (func != null) {
			func ();
		}
		
		if (dialog) {
			dialog.Close ();
		}
	}
}
