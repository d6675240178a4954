using UnityEngine;

/// <summary>
/// This component has empty Start and Update methods and holds no state.
/// </summary>
public class SkillEffcel : MonoBehaviour {

    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
