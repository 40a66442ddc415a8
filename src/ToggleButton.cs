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
		MainManager m_MainManager = MainManager.Instance;

		if(IsMusic())
		{
			m_MainManager.bMusic = !m_MainManager.bMusic;
			PlayerPrefs.SetInt("MUSIC", m_MainManager.bMusic ? 1 : 0);
			Global_FT.BGM_Volume = m_MainManager.bMusic ? 1.0f : 0.0f;

			if(m_MainManager.m_MusicSource)
			{
				m_MainManager.m_MusicSource.volume = Global_FT.BGM_Volume;
				if(m_MainManager.bMusic)
					m_MainManager.m_MusicSource.Play();
			}
		}
		else
		{
			m_MainManager.bSound = !m_MainManager.bSound;
			PlayerPrefs.SetInt("SOUND", m_MainManager.bSound ? 1 : 0);
			Global_FT.FX_Volume = m_MainManager.bSound ? 1.0f : 0.0f;

			if(m_MainManager.m_SoundSource)
			{
				m_MainManager.m_SoundSource.volume = Global_FT.FX_Volume;
			}
		}
		PlayerPrefs.Save();

		Debug.Log("Toggle: " + gameObject.name + " " + m_MainManager.bMusic + " " + m_MainManager.bSound);
		UpdateButton();
	}

	void UpdateButton()
	{
		bool bOn = IsMusic() ? MainManager.Instance.bMusic : MainManager.Instance.bSound;
		GetComponent<UISprite>().spriteName = bOn ? "toggle_on" : "toggle_off";
	}
}
