/*
 * Leaves the title screen for a round: hides the title UI, shows the score, timer, clock, pause
 * button and gameplay UI, activates the three board lanes and the character, and sets the timer to
 * 60 seconds.
 */
using UnityEngine;

public class StartClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Start Click");

		m_MainManager.m_Black.SetActive(false);

		m_MainManager.m_Title.SetActive(false);
		m_MainManager.m_Penguin.SetActive(false);

		m_MainManager.m_Infopopup.SetActive(false);

		m_MainManager.btnStart.SetActive(false);
		m_MainManager.btnMore.SetActive(false);
		m_MainManager.btnSettings.SetActive(false);
		m_MainManager.btnNoAds.SetActive(false);

		m_MainManager.btnPause.SetActive(true);

		m_MainManager.m_ScoreObject.SetActive(true);
		m_MainManager.m_TimerObject.SetActive(true);
		m_MainManager.m_ClockObject.SetActive(true);

		m_MainManager.fTimeLeft = 60;

		m_MainManager.m_UI.SetActive(true);
		m_MainManager.m_Board_Line1_Top.SetActive(true);
		m_MainManager.m_Board_Line2_Middle.SetActive(true);
		m_MainManager.m_Board_Line3_Bottom.SetActive(true);
		m_MainManager.m_Character.SetActive(true);

		// Restores normal time speed, then sets bRunning, which Character_FT checks before
		// accepting throws, and replaces the current BGM with the boss BGM.
		Time.timeScale = 1;

		m_MainManager.bRunning = true;
		GameObject.Find("BGM").GetComponent<BGM_FT>().Stop_BGM();
		GameObject.Find("BGM").GetComponent<BGM_FT>().Start_BossBGM();

	}
}
