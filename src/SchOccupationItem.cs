/*
 * Holds the slot transforms where UISchool places occupation college buttons, one per slot.
 */
using UnityEngine;

public class SchOccupationItem : MonoBehaviour {

	public Transform[] Point;
}
