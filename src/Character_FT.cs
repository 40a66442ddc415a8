/*
 * Reads a mouse click in the editor or touches on devices, and on each accepted press plays the
 * Shoot clip and launches a ball whose upward impulse grows with the tapped height. time_throw is
 * a cooldown counted down every running frame; a throw needs it below zero and resets it to 1 s,
 * or to 0.2 s while Global_FT.bSuperState is set. Boom, wired to boombtn, spends a full boom meter
 * on ten balls spread horizontally. AnimProcess moves between Idle, Run and Turn from a
 * translation value, and the completion callbacks return the animation to Idle.
 */
using UnityEngine;
using System.Collections;

public class Character_FT : MonoBehaviour {
	public GameObject ball;
	public GameObject mousepoint;
	private GameObject clone;
	public GameObject objSprite;
	public tk2dSpriteAnimator tk2dSprite_char;
	public GameObject objCharacter;
	public enum AnimState{Idle = 0, Run, Shoot, Turn};
	public AnimState animState;
	public tk2dUIItem boombtn;
	private float time_throw = 1;
	public float speed = 100.0f;
	
	void Start () {
		
	}
	void OnEnable()
	{
		// Subscribing here and unsubscribing in OnDisable keeps one Boom handler per enable;
		// without the removal, each re-enable would add another and a single click would run Boom
		// several times.
		boombtn.OnClick += Boom;
	}
	void OnDisable()
	{
		boombtn.OnClick -= Boom;
	}

	// Update is called once per frame
	void Update ()
	{
		// Nothing here runs, not even the cooldown, until StartClick sets MainManager.bRunning.
		if(MainManager.Instance.bRunning == false){
			return;
		}
		time_throw -= Time.deltaTime;
		if (Application.isEditor) {
			if (Input.GetMouseButtonDown (0) && time_throw < 0) {
				Vector3 mousePosition = GameObject.Find ("Main Camera").GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, -30));
				Debug.Log ("MousePos : " + mousePosition);
				// The aim marker takes the character's x and the tapped world y.
				mousepoint.transform.position = new Vector3 (objSprite.transform.position.x, mousePosition.y, -30);
				if (Global_FT.bSuperState) {
					time_throw = 0.2f;
				} else {
					time_throw = 1;
				}
				
				animState = AnimState.Shoot;			
				tk2dSprite_char.AnimationCompleted = AnimDone_Shoot;			
				tk2dSprite_char.AnimationEventTriggered = null;			
				tk2dSprite_char.Play ("Shoot");
				
				ThrowBall (mousePosition.y);
			}
		} else {
			for (int i = 0; i < Input.touchCount; i++) {
				var touch = Input.GetTouch (i);
				if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved || touch.phase == TouchPhase.Stationary) {
					var touchPosition = new Vector3 (touch.position.x, touch.position.y, 0);
					Debug.Log ("touch pos : " + touchPosition);
					// Screen y counts from the bottom, so touches in the bottom third of the
					// screen never throw.
					if (touchPosition.y < Screen.height / 3)
						continue;
					// Only a touch's first frame can throw, so holding a finger down does not
					// repeat throws.
					if (touch.phase == TouchPhase.Began
				    && time_throw < 0) {
						Debug.Log ("touch pos : " + touchPosition);
						Vector3 mousePosition = GameObject.Find ("Main Camera").GetComponent<Camera> ().ScreenToWorldPoint (new Vector3 (touchPosition.x, touchPosition.y, -30));
						Debug.Log ("MousePos : " + mousePosition);
						mousepoint.transform.position = new Vector3 (objSprite.transform.position.x, mousePosition.y, -30);
						if (Global_FT.bSuperState) {
							time_throw = 0.2f;
						} else {
							time_throw = 1;
						}
						
						animState = AnimState.Shoot;
						tk2dSprite_char.AnimationCompleted = AnimDone_Shoot;
						tk2dSprite_char.AnimationEventTriggered = null;
						tk2dSprite_char.Play ("Shoot");
						ThrowBall (mousePosition.y);
					}
				}
			}
		}
}
	void AnimProcess(float translation)
	{
		if(animState == AnimState.Idle)
		{
			// Uses a ±0.1 dead zone: positive translation faces the sprite with a 180° y rotation,
			// negative with 0°.
			if(translation > 0.1f)
			{
				animState = AnimState.Run;
				objSprite.transform.eulerAngles = new Vector3(0,180,0);
				tk2dSprite_char.Play("Run");
			}
			else if(translation < -0.1f)
			{
				animState = AnimState.Run;
				objSprite.transform.eulerAngles = new Vector3(0,0,0);
				tk2dSprite_char.Play("Run");
			}
			else
			{
				
			}
		}

		// Stopping while running plays Turn, and AnimDone_Turn then returns to Idle, so Run can
		// start again only from Idle.
		if(animState == AnimState.Run && (translation < 0.1f && translation > -0.1f))
		{
			animState = AnimState.Turn;
			tk2dSprite_char.AnimationCompleted = AnimDone_Turn;
			tk2dSprite_char.AnimationEventTriggered = null;
			tk2dSprite_char.Play("Turn");
		}
	}

	void AnimDone_Turn(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId)
	{
		tk2dSprite_char.AnimationCompleted = null;
		tk2dSprite_char.AnimationEventTriggered = null;
		if(tk2dSprite_char.Playing)
			tk2dSprite_char.Stop();
		tk2dSprite_char.Play("Idle");
		animState = AnimState.Idle;
	}
	void AnimDone_Shoot(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		tk2dSprite_char.AnimationCompleted = null;
		tk2dSprite_char.AnimationEventTriggered = null;
		if(tk2dSprite_char.Playing)
			tk2dSprite_char.Stop();
		tk2dSprite_char.Play("Idle");
		animState = AnimState.Idle;

	}
	void ThrowBall(float y_pos)
	{
		Debug.Log("ypos : " + y_pos);
		// y is clamped to 30–55, so the impulse runs from 270 * 56 / 73 ≈ 207 at y 30 to 270 *
		// 73.5 / 73 ≈ 272 at y 55.
		if(y_pos > 55)
			y_pos = 55;
		if(y_pos < 30)
			y_pos = 30;
		Global_FT.PlayClip("ballshoot", -1);
		// The ball spawns 3 units above the character at z -20 and is made non-kinematic so the
		// impulse takes effect.
		clone = Instantiate(ball, new Vector3(transform.position.x,transform.position.y + 3,-20), transform.rotation) as GameObject;
		clone.GetComponent<Rigidbody>().isKinematic = false;
		clone.GetComponent<Rigidbody>().AddForce(new Vector3(0, 270 * (y_pos * 0.7f + 35) / 73, 0), ForceMode.Impulse);
	}
	public void Boom()
	{
		// The button moves to x 300 on every press, even when the meter is not full and nothing
		// launches.
		GameObject.Find("BoomBtn").transform.position = new Vector3(300, -70, -35);
		if(Global_FT.boom_count < 100)
			return;
		// Ten launches follow, 0.05 s apart.
		Global_FT.boom_count = 0;
		Global_FT.PlayClip("boom_fallingballs", -1);
		StartCoroutine(waitforsec_boom(0));
		StartCoroutine(waitforsec_boom(0.05f));
		StartCoroutine(waitforsec_boom(0.1f));
		StartCoroutine(waitforsec_boom(0.15f));
		StartCoroutine(waitforsec_boom(0.2f));
		StartCoroutine(waitforsec_boom(0.25f));
		StartCoroutine(waitforsec_boom(0.3f));
		StartCoroutine(waitforsec_boom(0.35f));
		StartCoroutine(waitforsec_boom(0.4f));
		StartCoroutine(waitforsec_boom(0.45f));
	}
	public IEnumerator waitforsec_boom(float delay){
		yield return new WaitForSeconds(delay);
		// The x offset is 140 - (delay + 0.05) * 500: delay 0 gives +115 and delay 0.45 gives
		// -110, so balls step 25 units apart, each with a straight-up impulse of 270.
		clone = Instantiate(ball, new Vector3(transform.position.x + 140 - (delay + 0.05f) * 20 * 25,transform.position.y + 3,-20), transform.rotation) as GameObject;
		clone.GetComponent<Rigidbody>().isKinematic = false;
		clone.GetComponent<Rigidbody>().AddForce(new Vector3(0, 270, 0), ForceMode.Impulse);
	}
}
