/*
 * On click, shows the leaderboard UI when the game service reports CONNECTED, and otherwise shows
 * a not-signed-in alert.
 */
using UnityEngine;

public class ScoreClick : MonoBehaviour {

	private MainManager m_MainManager;

	// Use this for initialization
	void Start () {
		m_MainManager = MainManager.Instance;
	}
	
	void OnClick()
	{
		Debug.Log ("Score Click");
		var language = Application.systemLanguage.ToString();

		if (UM_GameServiceManager.instance.ConnectionSate == UM_ConnectionState.CONNECTED) {
			UM_GameServiceManager.instance.ShowLeaderBoardsUI();
		} else {
			// The alert is in Japanese or Turkish when the system language matches, and in English
			// otherwise.
			if (language == "Japanese") {
				new MobileNativeMessage ("Game Centerは利用できません", "プレーヤーがサインインしていません");
			} else if (language == "Turkish") {
				new MobileNativeMessage ("Game Center hatası", "Oyuncu giriş yapmadı");
			} else {
				new MobileNativeMessage ("Game Center Unavailable", "Player is not signed in");
			}
		}
	}
}
