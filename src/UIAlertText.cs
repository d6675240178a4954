/*
 * Yes/no prompt that places itself in a 590×260 dialog frame on the UITop layer. Each button runs
 * its own optional callback and then closes the frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Delegate;

public class UIAlertText : MonoBehaviour
{
	public Text content;
	public Text okText;
	public Text noText;
	
	UIAlertDialog dialog;
	
	Func func;
	Func nofunc;
	
	public void Init (string title, Func func, Func nofunc, string content, string ok = "是", string no = "否")
	{
		GameObject go = PrefabsKey.Load (PrefabsKey.UIAlertDialog);
		dialog = go.GetComponent<UIAlertDialog> ();
		dialog.ShowWindow (590, 260, title, this.gameObject);
		
		if (!go.activeSelf) {
			go.SetActive (true);
		}
		
		this.content.text = content;
		this.okText.text = ok;
		this.noText.text = no;
		
		this.func = func;
		this.nofunc = nofunc;
	}
	
	public void OnClickOk ()
	{
		if (func != null) {
			func ();
		}
		
		if (dialog) {
			dialog.Close ();
		}
	}
	
	public void OnClickNo ()
	{
		if (nofunc != null) {
			nofunc ();
		}
		
		if (dialog) {
			dialog.Close ();
		}
		
		
	}
}
