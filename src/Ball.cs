/*
 * Tracks a thrown ball: its collider is on only while it falls, and once a fallen ball drops below
 * y = -50 its combo count feeds the boom meter before the ball is destroyed.
 */
using UnityEngine;


public class Ball : MonoBehaviour {
	
	public GameObject BallSprite;
	public int combo_count;
	// Use this for initialization
	private bool bFalling;
	private bool bComboDisp;
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// With the collider off while rising, the ball passes up through boards, so only a
		// descending ball can land on one.
		if(GetComponent<Rigidbody>().velocity.y < 0)
		{
			GetComponent<Collider>().enabled = true;
			if (bFalling == false)
			{
				bFalling = true;
				BallSprite.transform.position = new Vector3(BallSprite.transform.position.x,BallSprite.transform.position.y,-15);
			}
		}
		else
		{
			GetComponent<Collider>().enabled = false;
		}
		if(transform.position.y < -50 && bFalling == true)
		{
			// bComboDisp stops the bonus repeating during the one-second destroy delay; e.g. combo
			// 3 adds 7.5, and reaching the cap of 100 moves BoomBtn into place.
			if(combo_count > 1 && bComboDisp == false)
			{
				bComboDisp = true;
				Global_FT.boom_count += 2.5f * combo_count;
				if(Global_FT.boom_count >= 100)
				{
					Global_FT.boom_count = 100;
					GameObject.Find("BoomBtn").transform.position = new Vector3(129,-70,-35);
				}
				Debug.Log("Global_FT.boom_count=" + Global_FT.boom_count);
				GameObject.Find("GameManager").GetComponent<GameManager_FT>().DispCombo(combo_count);
			}
			Destroy(gameObject,1);
		}
	}



	public void BallGoalIn()
	{
		combo_count ++;
		Debug.Log("combo_count=" + combo_count);
	}
}
