/*
 * On click, hides the rectangle ad and reloads the "Game" scene with Application.LoadLevel.
 */
using UnityEngine;

public class RestartClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Restart Click");

		m_MainManager.HideRectAd ();
		Application.LoadLevel("Game");
	
	}
}
