/*
 * Declares an empty public class with no members or behaviour.
 */
using UnityEngine;

public class Enums {

}
