/*
 * Declares a MonoBehaviour whose Awake method is empty.
 */
using UnityEngine;

public class SharpGame : MonoBehaviour
{
    void Awake()
    {
    }
}
