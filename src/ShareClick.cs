/*
 * On click, hides the rectangle ad and shares a full-screen screenshot with a score message.
 */
using UnityEngine;
using UnionAssets.FLE;
using System.Collections;

public class ShareClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Share Click");
		m_MainManager.HideRectAd ();

		StartCoroutine(PostScreenshot());

	}

	private IEnumerator PostScreenshot()
	{
		// Waiting for the end of the frame lets rendering finish before ReadPixels copies the
		// whole screen into an RGB24 texture with no mipmaps.
		yield return new WaitForEndOfFrame();
		
		var width = Screen.width;
		var height = Screen.height;
		var tex = new Texture2D( width, height, TextureFormat.RGB24, false );
		tex.ReadPixels( new Rect(0, 0, width, height), 0, 0);
		tex.Apply();
		
		// In the strShare template, [POINT] becomes MainManager.iScore and [LINK] a store link.
		var share = m_MainManager.strShare.Replace("[POINT]", "" + m_MainManager.iScore);
		share = share.Replace("[LINK]", "https://itunes.apple.com/app/idYOUR_APP_ID");
		UM_ShareUtility.ShareMedia("SUPER BASKETBALL SHOOT", share, tex);
		
		Destroy(tex);
	}

}
