/*
 * Slot transforms for one combat panel; UISchool hides Img on its sixth panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class UICombatItem : MonoBehaviour {

	public Transform[] Point;
	public Image Img;
}
