/*
 * Empty MonoBehaviour: its Awake and Start methods hold no code.
 */
using UnityEngine;
public class Camerass : MonoBehaviour {
    void Awake() {
    }

    void Start() {

    }
}
