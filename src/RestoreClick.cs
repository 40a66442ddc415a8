/*
 * On click, writes a log line and takes no other action.
 */
using UnityEngine;
using UnionAssets.FLE;

public class RestoreClick : MonoBehaviour {
	void OnClick()
	{
		Debug.Log ("RestoreClick OnClick");
	}
}
