/*
 * Reverses SettingsClick: hides the settings panel and overlay and restores the title screen.
 */
using UnityEngine;

public class SettingsCloseClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Settings Close Click");

		m_MainManager.m_Settings.SetActive(false);
		m_MainManager.m_Title.SetActive(true);
		m_MainManager.m_Penguin.SetActive(true);
		m_MainManager.m_Infopopup.SetActive(true);

		m_MainManager.btnStart.SetActive(true);
		m_MainManager.btnMore.SetActive(true);
		m_MainManager.btnSettings.SetActive(true);

		m_MainManager.m_Black.SetActive(false);

		// No Ads returns only when MainManager.bPremium is false, so a premium player does not see
		// it after closing settings.
		if(!m_MainManager.bPremium)
			m_MainManager.btnNoAds.SetActive(true);
	}
}
