/*
 * Moves a board along one of three horizontal lanes, wraps it at x = ±180, and on each wrap may
 * turn it into a Wide, Slow, Time or Super board. Global_FT.BoardCount_* counts live special
 * boards across all Board instances: RollEventBoard increments it, and SetToNormalBoard or
 * waitforsec_goalin decrements it when the board reverts. GoalIn adds score, redraws the five
 * score digits and, 0.1 s later, applies the board's effect through Global_FT or MainManager.
 */
using UnityEngine;
using System;
using System.Collections;

public class Board : MonoBehaviour {

	public enum BoardType{Normal = 0, Wide, Slow, Time, Super};
	public BoardType boardType;
	public int boardIndex;
	public tk2dSpriteAnimator board_tk2dSprite;
	
	public float speed = 100.0f;
	public float speed_level_top = 1.0f;
	public float speed_level_mid = 2.0f;
	public float speed_level_bottom = 3.0f;

	// Use this for initialization
	void Start () {
		boardType = BoardType.Normal;
		board_tk2dSprite = GetComponent<tk2dSpriteAnimator>();
	}

	// Update is called once per frame
	void Update () {
		// Speed halves to 50 while Global_FT.bSlowState is set; at 60 fps the top lane moves 100 *
		// 0.0167 * 1 / 5 ≈ 0.33 units per frame.
		if(Global_FT.bSlowState)
			speed = 50;
		else
			speed = 100;
		// Lanes 0 and 2 move right and lane 1 moves left; any other boardIndex neither moves nor
		// wraps.
		if(boardIndex == 0)
		{
			float dist = speed * Time.deltaTime * speed_level_top / 5.0f;
			transform.Translate(dist, 0, 0);
		}
		else if(boardIndex == 1)
		{
			float dist = speed * Time.deltaTime * speed_level_mid / 5.0f;
			transform.Translate(-dist, 0, 0);
		}
		else if(boardIndex == 2)
		{
			float dist = speed * Time.deltaTime * speed_level_bottom / 5.0f;
			transform.Translate(dist, 0, 0);
		}


		if(boardIndex == 0)
		{
			// Respawns at a random x within 10 units of the opposite edge, then rolls a new board
			// type.
			if(transform.position.x > 180)
			{
				transform.position = new Vector3(UnityEngine.Random.Range(-180f, -170f),transform.position.y,transform.position.z);
				RollEventBoard();
			}
		}
		else if(boardIndex == 1)
		{
			if(transform.position.x < -180)
			{
				transform.position = new Vector3(UnityEngine.Random.Range(170f, 180f),transform.position.y,transform.position.z);
				RollEventBoard();
			}
		}
		else if(boardIndex == 2)
		{
			if(transform.position.x > 180)
			{
				transform.position = new Vector3(UnityEngine.Random.Range(-180f, -170f),transform.position.y,transform.position.z);
				RollEventBoard();
			}
		}
	}

	private void RollEventBoard()
	{
		// A special board lasts a single pass: the next wrap reverts it to Normal and skips the
		// roll.
		if(boardType != BoardType.Normal)
		{
			SetToNormalBoard();
			return;
		}
		// Seeds 0–4 give Wide, 5–9 Slow and 10–14 Time (5% each), 15 gives Super (1%), and 16–99
		// stay Normal; a roll whose type is at its cap (two each, one Super) also stays Normal.
		int seed = UnityEngine.Random.Range(0, 100);
		if(seed < 5)
		{
			if(Global_FT.BoardCount_Wide < 2)
			{
				boardType = BoardType.Wide;
				Global_FT.BoardCount_Wide++;
				board_tk2dSprite.Play("Wide");
			}
		}
		else if(seed < 10)
		{
			if(Global_FT.BoardCount_Slow < 2)
			{
				boardType = BoardType.Slow;
				Global_FT.BoardCount_Slow++;
				board_tk2dSprite.Play("Slow");
			}
		}
		else if(seed < 15)
		{
			if(Global_FT.BoardCount_Time < 2)
			{
				boardType = BoardType.Time;
				Global_FT.BoardCount_Time++;
				board_tk2dSprite.Play("+Time");
			}
		}
		else if(seed < 16)
		{
			if(Global_FT.BoardCount_Super < 1)
			{
				boardType = BoardType.Super;
				Global_FT.BoardCount_Super++;
				board_tk2dSprite.Play("Super");
			}
		}
	}

	public void GoalIn()
	{
		
		// Clearing the callbacks first keeps an earlier clip's completion handler from firing on
		// the Goal clip.
		board_tk2dSprite.AnimationCompleted = null;
		board_tk2dSprite.AnimationEventTriggered = null;
		board_tk2dSprite.Play("Goal");

		
		Global_FT.GameScore += 100;
		// Splits the score into five digits; e.g. 12300 gives i1=0, i2=0, i3=3, i4=2, i5=1, and a
		// score above 99999 shows only its last five digits.
		int i1 = Mathf.Clamp((Global_FT.GameScore % 10) / 1, 0, 9); 
		int i2 = Mathf.Clamp((Global_FT.GameScore % 100) / 10, 0, 9);   
		int i3 = Mathf.Clamp((Global_FT.GameScore % 1000) / 100, 0, 9);  
		int i4 = Mathf.Clamp((Global_FT.GameScore % 10000) / 1000, 0, 9);    
		int i5 = Mathf.Clamp((Global_FT.GameScore % 100000) / 10000, 0, 9); 
		
		// Each digit sprite plays the clip named by its digit, "0" to "9".
		GameObject.Find("Score_Number1").GetComponent<tk2dSpriteAnimator>().Play(""+i1);
		GameObject.Find("Score_Number10").GetComponent<tk2dSpriteAnimator>().Play(""+i2);
		GameObject.Find("Score_Number100").GetComponent<tk2dSpriteAnimator>().Play(""+i3); 
		GameObject.Find("Score_Number1000").GetComponent<tk2dSpriteAnimator>().Play(""+i4);
		GameObject.Find("Score_Number10000").GetComponent<tk2dSpriteAnimator>().Play(""+i5);

		StartCoroutine(waitforsec_goalin(0.1f));

	}
	public IEnumerator waitforsec_goalin(float delay){
		
		yield return new WaitForSeconds(delay);
		
		// Wide, Slow and Super set a 10-second timer in Global_FT; Wide also sends OnBecomeWide to
		// every Rim-tagged object, and objects without that handler are skipped.
		if(boardType == BoardType.Wide)
		{
			Global_FT.BoardCount_Wide--;
			Global_FT.PlayClip("wide", -1);
			Global_FT.time_wide = 10;
			Global_FT.bWideState = true;
			GameObject[] objlist = GameObject.FindGameObjectsWithTag("Rim");
			for(int i = 0; i < objlist.Length; i ++)
			{
				objlist[i].SendMessage("OnBecomeWide",SendMessageOptions.DontRequireReceiver);
			}
		}
		else if(boardType == BoardType.Slow)
		{
			Global_FT.BoardCount_Slow--;
			Global_FT.PlayClip("slow", -1);
			Global_FT.time_slow = 10;
			Global_FT.bSlowState = true;
		}
		else if(boardType == BoardType.Time)
		{
			Global_FT.BoardCount_Time--;
			Global_FT.PlayClip("timeget", -1);
			// Adds 10 seconds, capped at 60, the same value StartClick sets at the start of a
			// round.
			MainManager.Instance.fTimeLeft += 10;
			if(MainManager.Instance.fTimeLeft > 60)
				MainManager.Instance.fTimeLeft = 60;
		}
		else if(boardType == BoardType.Super)
		{
			Global_FT.BoardCount_Super--;
			Global_FT.PlayClip("super", -1);
			Global_FT.time_super = 10;
			Global_FT.time_superbg = 0.1f;
			Global_FT.index_superbg = 0;
			Global_FT.bSuperState = true;
		}
		// Because the type is reset here, if GoalIn runs twice within the delay only the first
		// coroutine applies the effect and decrements the count.
		boardType = BoardType.Normal;
		board_tk2dSprite.AnimationCompleted = null;
		board_tk2dSprite.AnimationEventTriggered = null;
		if(board_tk2dSprite.Playing)
			board_tk2dSprite.Stop();
		board_tk2dSprite.Play("Normal");

	}
	private void SetToNormalBoard()
	{
		// Frees this board's slot in its type's global count so RollEventBoard can hand out that
		// type again.
		if(boardType == BoardType.Wide)
		{
			Global_FT.BoardCount_Wide--;
		}
		else if(boardType == BoardType.Slow)
		{
			Global_FT.BoardCount_Slow--;
		}
		else if(boardType == BoardType.Time)
		{
			Global_FT.BoardCount_Time--;
		}
		else if(boardType == BoardType.Super)
		{
			Global_FT.BoardCount_Super--;
		}
		boardType = BoardType.Normal;
		board_tk2dSprite.AnimationCompleted = null;
		board_tk2dSprite.AnimationEventTriggered = null;
		if(board_tk2dSprite.Playing)
			board_tk2dSprite.Stop();
		board_tk2dSprite.Play("Normal");
	}
}
