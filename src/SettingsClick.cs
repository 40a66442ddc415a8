/*
 * Opens settings from the title screen: shows the settings panel and dark overlay, and hides the
 * title, penguin, info popup and all four title buttons.
 */
using UnityEngine;

public class SettingsClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Settings Click");

		m_MainManager.m_Settings.SetActive(true);
		m_MainManager.m_Title.SetActive(false);
		m_MainManager.m_Penguin.SetActive(false);
		m_MainManager.m_Infopopup.SetActive(false);

		m_MainManager.btnStart.SetActive(false);
		m_MainManager.btnMore.SetActive(false);
		m_MainManager.btnSettings.SetActive(false);
		// No Ads is hidden whatever the purchase state; SettingsCloseClick brings it back only for
		// non-premium players.
		m_MainManager.btnNoAds.SetActive(false);

		m_MainManager.m_Black.SetActive(true);
	}
}
