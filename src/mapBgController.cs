/*
 * At Awake, picks the combat background from Resources/Atlas/BG_combat. It uses the sprite named
 * by Saver.Checkpoint when that is set, and otherwise a tower or ship image chosen by
 * DataTools.custom2. If none of these cases match, the Image keeps its current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class mapBgController : MonoBehaviour {

	void Awake () {
		if (Saver.Checkpoint != null) {
			GetComponent<Image> ().sprite = Resources.Load ("Atlas/BG_combat/" + Saver.Checkpoint, typeof(Sprite)) as Sprite;
		} else if (DataTools.custom2 == Consts.fight_tower) {
			GetComponent<Image> ().sprite = Resources.Load ("Atlas/BG_combat/a", typeof(Sprite)) as Sprite;
		} else if (DataTools.custom2 == Consts.fight_shipGold || DataTools.custom2 == Consts.fight_shipBrave || DataTools.custom2 == Consts.fight_shipHero) {
			GetComponent<Image> ().sprite = Resources.Load ("Atlas/BG_combat/ship", typeof(Sprite)) as Sprite;
		} 
	}

}
