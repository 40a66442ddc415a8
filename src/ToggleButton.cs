using UnityEngine;

/// <summary>
/// The music toggle (on "toggle_on") or the sound toggle (on "toggle_on2") in the settings: flips
/// the setting, keeps it in PlayerPrefs where GameScript.CheckSound reads it, and shows its state.
/// </summary>
public class ToggleButton : MonoBehaviour {

	bool IsMusic()
	{
		return gameObject.name == "toggle_on";
	}

	void OnClick()
	{
		MainManager mainManager = MainManager.Instance;

		if(IsMusic())
		{
			mainManager.bMusic = !mainManager.bMusic;
			PlayerPrefs.SetInt("MUSIC", mainManager.bMusic ? 1 : 0);
			Global_FT.BGM_Volume = mainManager.bMusic ? 1.0f : 0.0f;

			if(mainManager.m_MusicSource)
			{
				mainManager.m_MusicSource.volume = Global_FT.BGM_Volume;
				if(mainManager.bMusic)
					mainManager.m_MusicSource.Play();
			}
		}
		else
		{
			mainManager.bSound = !mainManager.bSound;
			PlayerPrefs.SetInt("SOUND", mainManager.bSound ? 1 : 0);
			Global_FT.FX_Volume = mainManager.bSound ? 1.0f : 0.0f;

			if(mainManager.m_SoundSource)
			{
				mainManager.m_SoundSource.volume = Global_FT.FX_Volume;
			}
		}
		PlayerPrefs.Save();

		Debug.Log("Toggle: " + gameObject.name + " " + mainManager.bMusic + " " + mainManager.bSound);
		UpdateButton();
	}

	void UpdateButton()
	{
		bool bOn = IsMusic() ? MainManager.Instance.bMusic : MainManager.Instance.bSound;
		GetComponent<UISprite>().spriteName = bOn ? "toggle_on" : "toggle_off";
	}
}
