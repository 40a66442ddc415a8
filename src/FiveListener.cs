/*
 * Writes each Five ad event (load, error, click, close, start, pause, resume, view-through,
 * replay) to the Unity console along with the slot id of the ad that raised it. It holds no state
 * and changes nothing, so logging is its only effect.
 */
using UnityEngine;

public class FiveListener : FiveAdListener {

	public void OnFiveAdLoad(FiveAdInterface f){
		Debug.Log ("OnFiveAdLoad: " + f.GetSlotId());
	}

	/// <summary>
	/// The error code is appended through ToString, which gives the member name for a defined
	/// value.
	/// </summary>
	public void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode){
		Debug.Log ("OnFiveAdError: " + f.GetSlotId() + ", errorCode = " + errorCode);
	}

	public void OnFiveAdClick(FiveAdInterface f){
		Debug.Log ("OnFiveAdClick: " + f.GetSlotId());
	}

	public void OnFiveAdClose(FiveAdInterface f){
		Debug.Log ("OnFiveAdClose: " + f.GetSlotId());
	}

	public void OnFiveAdStart(FiveAdInterface f){
		Debug.Log ("OnFiveAdStart: " + f.GetSlotId());
	}

	public void OnFiveAdPause(FiveAdInterface f){
		Debug.Log ("OnFiveAdPause: " + f.GetSlotId());
	}

	public void OnFiveAdResume(FiveAdInterface f){
		Debug.Log ("OnFiveAdResume: " + f.GetSlotId());
	}

	public void OnFiveAdViewThrough(FiveAdInterface f){
		Debug.Log ("OnFiveAdViewThrough: " + f.GetSlotId());
	}

	public void OnFiveAdReplay(FiveAdInterface f){
		Debug.Log ("OnFiveAdReplay: " + f.GetSlotId());
	}
}
