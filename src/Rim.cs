/*
 * Handles one rim part of a hoop. A ball collision plays a bounce sound and a no-goal rim clip.
 * Entering the trigger scores once, tells the board and the ball, and later plays the goal clip.
 * The bGoaled and bRamed flags block repeats while the delayed coroutines run, and each clip
 * change clears the animator's callbacks first. The wide or normal version of each clip follows
 * Global_FT.bWideState.
 */
using UnityEngine;
using System.Collections;

public class Rim : MonoBehaviour 
{
	public GameObject objBoard = null;

	public tk2dSpriteAnimator board_tk2dSprite = null;
	public tk2dSpriteAnimator rim_tk2dSprite = null;

	/// <summary>
	/// Set on the first trigger entry and cleared one second later; while it is set, further goals
	/// and rim collisions are ignored.
	/// </summary>
	bool bGoaled = false;
	/// <summary>
	/// Set on a rim collision and cleared when the half-second restore coroutine ends, so one
	/// bounce plays one sound and one clip.
	/// </summary>
	bool bRamed = false;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	void OnBecomeWide()
	{
		// The two side ring colliders move their box center by -8 on x for RingLeft and +8 for
		// RingRight instead of animating; any other object plays the wide rim clip.
		if(gameObject.name == "RingLeft")
		{
        	gameObject.GetComponent<BoxCollider>().center = new Vector3(-8.0f, 0.0f, 0.0f);
		}
		else if(gameObject.name == "RingRight")
		{
        	gameObject.GetComponent<BoxCollider>().center = new Vector3(8.0f, 0.0f, 0.0f);
		}
		else
		{
			rim_tk2dSprite.AnimationCompleted = null;
			rim_tk2dSprite.AnimationEventTriggered = null;
			rim_tk2dSprite.Play("Wide_Rim");
		}
	}

	void OnBecomeNormal()
	{
		if(gameObject.name == "RingLeft")
		{
        	gameObject.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.0f, 0.0f);		
		}
		else if(gameObject.name == "RingRight")
		{
        	gameObject.GetComponent<BoxCollider>().center = new Vector3(0.0f, 0.0f, 0.0f);		
		}
		else
		{
			rim_tk2dSprite.AnimationCompleted = null;
			rim_tk2dSprite.AnimationEventTriggered = null;
			rim_tk2dSprite.Play("Normal_Rim");
		}
	}

    void OnCollisionEnter(Collision collision)
    {
        if(bGoaled)
        {
            return;
        }

        if(bRamed)
        {
            return;
        }

        bRamed = true;


        if(objBoard.GetComponent< Board >().boardType != Board.BoardType.Normal)
        {
            Global_FT.PlayClip("specialringsound", -1);
        }
        else
        {
            Global_FT.PlayClip("ballbounce", -1);
        }

		rim_tk2dSprite.Stop();
		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;
		
		if(Global_FT.bWideState)
		{
			rim_tk2dSprite.Play( "Wide_Rim_NoGoal" );
		}
		else
		{
			rim_tk2dSprite.Play( "Normal_Rim_NoGoal" );
		}

        // After the delay the rim returns to its idle clip for the current wide or normal state,
        // unless a goal has come in.
        StartCoroutine(waitforsec_ram(0.5f));
    }

    public IEnumerator waitforsec_ram(float delay)
    {
        yield return new WaitForSeconds(delay);

		// A goal that came in meanwhile keeps its clip; AnimDone_Goalin restores the idle one.
		if(bGoaled)
		{
			bRamed = false;
			yield break;
		}

		rim_tk2dSprite.Stop();
		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;
		
		if(Global_FT.bWideState)
		{
			rim_tk2dSprite.Play( "Wide_Rim" );
		}
		else
		{
			rim_tk2dSprite.Play( "Normal_Rim" );
		}

        bRamed = false;
    }

    void OnTriggerEnter(Collider other) 
	{
        if(bGoaled)
        {
            return;
        }

        bGoaled = true;

		Global_FT.PlayClip("goalin", -1);

        // The goal clip starts after 0.2 s, while the goal lockout lasts 1 s.
        StartCoroutine(waitforsec_goalin_ani(0.2f));
        StartCoroutine(waitforsec_goalin(1.0f));

		objBoard.GetComponent< Board >().GoalIn();

		// DontRequireReceiver stops this from raising an error when the entering object has no
		// BallGoalIn handler.
		other.transform.SendMessage( "BallGoalIn", SendMessageOptions.DontRequireReceiver );
    }


    public IEnumerator waitforsec_goalin_ani(float delay)
    {
        yield return new WaitForSeconds(delay);

		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;

		if(rim_tk2dSprite.Playing)
		{
			rim_tk2dSprite.Stop();
		}
		
		// Set after clearing and stopping, so AnimDone_Goalin is the only completion handler when
		// the goal clip ends.
		rim_tk2dSprite.AnimationCompleted = AnimDone_Goalin;
		rim_tk2dSprite.AnimationEventTriggered = null;

		if(Global_FT.bWideState)
		{
			rim_tk2dSprite.Play( "Wide_Rim_Goal" );
		}
		else
		{
			rim_tk2dSprite.Play( "Normal_Rim_Goal" );
		}

    }

	void AnimDone_Goalin(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		// Unhooks itself first so the idle clip that follows does not call back here when it
		// completes.
		rim_tk2dSprite.AnimationCompleted = null;
		rim_tk2dSprite.AnimationEventTriggered = null;

		if(rim_tk2dSprite.Playing)
		{
			rim_tk2dSprite.Stop();
		}

		if(Global_FT.bWideState)
		{
			rim_tk2dSprite.Play( "Wide_Rim" );
		}
		else
		{
			rim_tk2dSprite.Play( "Normal_Rim" );
		}
	}

    public IEnumerator waitforsec_goalin(float delay)
    {
        yield return new WaitForSeconds(delay);


        bGoaled = false;
    }
}
