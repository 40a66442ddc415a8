using UnityEngine;

public class BoomBar : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// The bar's x scale runs from 0 to 10 as boom_count goes from 0 to 100.
		transform.localScale = new Vector3(Global_FT.boom_count / 100 * 10, 10, 1);
	}
}
