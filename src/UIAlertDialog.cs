/*
 * Provides a shared dialog frame. ShowWindow places caller-supplied content inside it, sets the
 * title and padded size, and attaches the frame to a UI layer chosen by type. Close runs the
 * optional callback and plays a sound. It then sends EB_MapPlayerMove and hides the frame after
 * 0.05 s, and destroys the frame after 0.2 s.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using static Delegate;

public class UIAlertDialog : MonoBehaviour
{
	public Image window;
	public GameObject content;
	public Text title;
	public Button Btn;

	[HideInInspector]
	public FuncClose CloseCallBack;

	public void ShowWindow (float w, float h, string title, GameObject content, int type=0)
	{
		content.transform.SetParent (this.content.transform);
		content.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		content.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		content.transform.localScale = Vector2.one;
		content.transform.localPosition = Vector3.zero;
		content.SetActive (true);
		
		this.title.text = title;
		// Padding is added around the content. For example, 590×300 gives a 600×370 window.
		window.rectTransform.sizeDelta = new Vector2 (w + 10, h + 70);
		// Type 1 uses the MidUI layer and type 2 the UI layer; any other value uses UITop.
		if (type == 1) {
			this.gameObject.transform.SetParent (GameObject.FindGameObjectWithTag ("MidUI").transform);
		} else if(type == 2){
			this.gameObject.transform.SetParent (GameObject.FindGameObjectWithTag ("UI").transform);
		}else
        {
			this.gameObject.transform.SetParent (GameObject.FindGameObjectWithTag ("UITop").transform);
		}
		this.gameObject.SetActive (true);
		this.gameObject.GetComponent<RectTransform> ().offsetMin = Vector2.zero;
		this.gameObject.GetComponent<RectTransform> ().offsetMax = Vector2.zero;
		this.gameObject.transform.localScale = Vector2.one;
		this.gameObject.transform.localPosition = Vector3.zero;
	}
	
	public void Close ()
	{
		if (CloseCallBack != null) {
			CloseCallBack ();
		}
		Singleton<Game>.Instance.Sound.PlayMusic (SoundKey.sfx_button_close);
		
		// The destroy is delayed 0.2 s, so the 0.05 s coroutine still runs and sends its event
		// first.
		GameObject.Destroy (this.gameObject, 0.2f);
		StartCoroutine (WaiteTime ());
	}

	IEnumerator WaiteTime()
	{
		yield return new WaitForSeconds(0.05f);
		MVC.SendEvent (EventString.EB_MapPlayerMove);
		this.gameObject.SetActive (false);
	}
}
