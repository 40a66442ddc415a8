/*
 * Reverses PauseClick: sets Time.timeScale back to 1, swaps the rectangle ad for the banner, hides
 * the overlay and its buttons, and shows the timer, clock and pause button again.
 */
using UnityEngine;

public class ResumeClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Resume Click");

		Time.timeScale = 1;

		m_MainManager.HideRectAd ();
		m_MainManager.ShowBanner();

		m_MainManager.m_Black.SetActive(false);
		
		m_MainManager.btnPlay.SetActive(false);
		m_MainManager.btnReplay.SetActive(false);
		
		m_MainManager.m_TimerObject.SetActive(true);
		m_MainManager.m_ClockObject.SetActive(true);
		m_MainManager.btnPause.SetActive(true);
	}
}
