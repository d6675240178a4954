/*
 * Fills a reward dialog with one UIComItem for each entry in the toast's item list, placed under
 * ViewPoint, and closes through the Close delegate when OnClick is called.
 */
using System.Collections.Generic;
using static Delegate;
using UnityEngine;

public class UIHeroDialog : MonoBehaviour {
	public GameObject ViewPoint;
	public FuncClose Close;

	/// <summary>
	/// Builds a new item for each entry; an empty list adds nothing.
	/// </summary>
	public void Init (ToastArgs args) {
		List<UIComItemArgs> listargs = args.args;
		if (listargs.Count > 0) {
			for (int i = 0; i < listargs.Count; i++) {
				var item = PrefabsKey.Load(PrefabsKey.UIComItem);
				item.transform.SetParent (ViewPoint.transform);
				// SetParent keeps the world transform by default, so the local scale is set back
				// afterward.
				item.transform.localScale = new Vector3 (1,1);
				item.GetComponent<UIComItem> ().Init (listargs[i]);
				// A loaded item may start inactive; it is switched on so it shows in the list.
				if (!item.activeSelf) {
					item.SetActive (true);
				}
			}
		}
	}
	public  void OnClick(){
		Close();
	}
}
