/*
 * Holds the slot transforms where UISchool places production college buttons, one per slot.
 */
using UnityEngine;

public class SchProductionItem : MonoBehaviour {

	public Transform[] Point;
}
