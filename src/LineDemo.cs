/*
 * On click, loads a numbered effect prefab and places it under desc at a fixed local offset. It
 * then rotates the prefab about Z by the angle Saver.getAngle gives for two fixed points and
 * clears its first child's trail.
 */
using UnityEngine;
using Fenvevex.Game.SqlEntity;
using Fenvevex.Game.Service;

public class LineDemo : MonoBehaviour {
    public Transform desc;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OnClick(int type)
    {
        Vector2 vector = new Vector2(256, 470);
        Vector2 vector2 = new Vector2(-110, -170);
        GameObject ot = Resources.Load<GameObject>("Prefabs/EffectPrefabs/Fight_FX_NEW/turo#skill_" + 43);
        ot = Instantiate(ot);
        // The object is parented before localScale and localPosition are set, which makes those
        // values relative to desc.
        ot.transform.SetParent(desc);
        ot.transform.localScale = Vector3.one;
        ot.transform.localPosition = vector2;
        ot.transform.localEulerAngles = new Vector3(0,0,Saver.getAngle(vector2,vector));
        ot.transform.GetChild(0).GetComponent<TrailRenderer>().Clear();
    }
}
