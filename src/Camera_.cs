/*
 * Stores the screen's height, width and height-to-width ratio in fields, and on Start caps the
 * stored width at 750.
 */
using UnityEngine;

public class Camera_ : MonoBehaviour {
    float screenHeight = Screen.height;
    float screenWight = Screen.width;
    float f = (float)Screen.height / Screen.width;

    // Use this for initialization
    void Start() {
        if (screenWight > 750) {
            screenWight = 750;
        }
    }
}
