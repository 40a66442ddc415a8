using UnityEngine;

/// <summary>
/// The in-play music on "BGM": Start_BossBGM plays it at Global_FT.BGM_Volume, Stop_BGM stops it.
/// </summary>
public class BGM_FT : MonoBehaviour {

	public void Stop_BGM()
	{
		GetComponent<AudioSource>().Stop();
	}

	public void Start_BossBGM()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.volume = Global_FT.BGM_Volume;
		source.Play();
	}
}
