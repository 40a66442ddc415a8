/*
 * Pauses play: swaps the banner for a rectangle ad, sets Time.timeScale to 0, shows the dark
 * overlay with play and replay buttons, and hides the timer, clock and pause button.
 */
using UnityEngine;

public class PauseClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Pause Click");

		m_MainManager.HideBanner ();
		m_MainManager.ShowRectangleAd ();
		Time.timeScale = 0;
		
		m_MainManager.m_Black.SetActive(true);
		
		m_MainManager.btnPlay.SetActive(true);
		m_MainManager.btnReplay.SetActive(true);
		
		m_MainManager.m_TimerObject.SetActive(false);
		m_MainManager.m_ClockObject.SetActive(false);
		m_MainManager.btnPause.SetActive(false);
	}
}
