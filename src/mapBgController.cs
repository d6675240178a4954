using UnityEngine;
using UnityEngine.UI;

public class mapBgController : MonoBehaviour {

	/// <summary>
	/// A Saver.Checkpoint background takes precedence over custom2. Other custom2 values keep the
	/// Image's current sprite.
	/// </summary>
	void Awake () {
		if (Saver.Checkpoint != null) {
			GetComponent<Image> ().sprite = Resources.Load ("Atlas/BG_combat/" + Saver.Checkpoint, typeof(Sprite)) as Sprite;
		} else if (DataTools.custom2 == 3) {
			GetComponent<Image> ().sprite = Resources.Load ("Atlas/BG_combat/a", typeof(Sprite)) as Sprite;
		} else if (DataTools.custom2 == 4 || DataTools.custom2 == 5 || DataTools.custom2 == 6) {
			GetComponent<Image> ().sprite = Resources.Load ("Atlas/BG_combat/ship", typeof(Sprite)) as Sprite;
		} 
	}

}
