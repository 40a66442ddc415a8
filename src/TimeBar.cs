using UnityEngine;

public class TimeBar : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		// The width is proportional to the remaining time: 60 gives scale 10, 30 gives 5, 0 gives
		// 0.
		transform.localScale = new Vector3( Global_FT.time_game / 60.0f * 10.0f, 10.0f, 1.0f );
	}
}
