/*
 * Holds game-wide state in static fields (score, level, board counts, timers, state flags,
 * volumes) so values survive scene loads. It also plays sound effects through twelve scene
 * AudioSources. The object persists across loads, and an extra copy tagged Global destroys itself
 * in Start. PlayClip finds the sources by name on demand and loads the clip from Resources. It
 * then routes the clip to the first idle source of a shared pool or to a fixed channel; StopClip
 * silences one of those channels.
 */
using UnityEngine;

public class Global_FT : MonoBehaviour {

	public static GameObject soundManager;

	public static bool bSoundOn = true;
	
	public static int GameScore;
	public static int GameScore_AtScene;
	
	public static int GameLevel = 1;

	/// <summary>
	/// Created with 20 slots in Start of the surviving instance; null until then.
	/// </summary>
	public static bool[] bGameDone;
	
	/// <summary>
	/// GameScript.CheckSound sets these to 1 or 0; FX_Volume multiplies every PlayClip volume.
	/// </summary>
	public static float BGM_Volume = 1.0f;
	public static float FX_Volume = 1.0f;

	/// <summary>
	/// Sources 1 to 7 form the shared pool for channelIdx -1, and 8 to 12 are fixed channels. Each
	/// is found on demand from scene objects named SoundSource1 to SoundSource12.
	/// </summary>
	public static AudioSource audiosource1;
	public static AudioSource audiosource2;
	public static AudioSource audiosource3;
	public static AudioSource audiosource4;
	public static AudioSource audiosource5;
	public static AudioSource audiosource6;
	public static AudioSource audiosource7;
	public static AudioSource audiosource8;
	public static AudioSource audiosource9;
	public static AudioSource audiosource10;
	public static AudioSource audiosource11;
	public static AudioSource audiosource12;

	public static AudioClip clip;

	public static int BoardCount_Wide;
	public static int BoardCount_Super;
	public static int BoardCount_Slow;
	public static int BoardCount_Time;

	public static float time_game;

	public static float boom_count;
	public static float time_slow;
	public static float time_wide;	
	public static float time_super;
	public static float time_superbg;	
	public static int index_superbg;	
	public static bool bSlowState;
	public static bool bSuperState;
	public static bool bWideState;
	
	void Awake () {
		// Keeps the object alive across scene loads; Start then removes any duplicate that
		// reloading the scene creates.
		DontDestroyOnLoad (this);
	}
	
	// Use this for initialization
	void Start () 
	{
		GameObject[] objects = GameObject.FindGameObjectsWithTag("Global");

		// Static fields are shared, so the duplicate is removed before it can reallocate bGameDone
		// and wipe the existing flags.
		if (objects.Length > 1)
		{
			DestroyImmediate(this.gameObject);
			return;
		}
		
		bGameDone = new bool[20];
		for(int i=0; i<bGameDone.Length; i++)
		{
			bGameDone[i] = false;
		}
	}
	
	//---------------------------
	public static void	SetGameDone(int index, bool bDone)
	{
		// index must be 0 to 19, and Start must already have created the array.
		bGameDone[index] = bDone;
	}
	
	public static void PlayClip(string clipName, int channelIdx)
	{
		// Unity reports a destroyed object as null, so after a scene change each stale source is
		// looked up again. Find must succeed for all twelve names, or GetComponent throws
		// NullReferenceException.
		if(audiosource1 == null)
		{
			audiosource1 = GameObject.Find("SoundSource1").GetComponent<AudioSource>();
		}
		
		if(audiosource2 == null)
		{
			audiosource2 = GameObject.Find("SoundSource2").GetComponent<AudioSource>();
		}
		
		if(audiosource3 == null)
		{
			audiosource3 = GameObject.Find("SoundSource3").GetComponent<AudioSource>();
		}
		
		if(audiosource4 == null)
		{
			audiosource4 = GameObject.Find("SoundSource4").GetComponent<AudioSource>();
		}
		
		if(audiosource5 == null)
		{
			audiosource5 = GameObject.Find("SoundSource5").GetComponent<AudioSource>();
		}
		
		if(audiosource6 == null)
		{
			audiosource6 = GameObject.Find("SoundSource6").GetComponent<AudioSource>();
		}
		
		if(audiosource7 == null)
		{
			audiosource7 = GameObject.Find("SoundSource7").GetComponent<AudioSource>();
		}

		if(audiosource8 == null)
		{
			audiosource8 = GameObject.Find("SoundSource8").GetComponent<AudioSource>();
		}
		
		if(audiosource9 == null)
		{
			audiosource9 = GameObject.Find("SoundSource9").GetComponent<AudioSource>();
		}
		
		if(audiosource10 == null)
		{
			audiosource10 = GameObject.Find("SoundSource10").GetComponent<AudioSource>();
		}

		if(audiosource11 == null)
		{
			audiosource11 = GameObject.Find("SoundSource11").GetComponent<AudioSource>();
		}
		
		if(audiosource12 == null)
		{
			audiosource12 = GameObject.Find("SoundSource12").GetComponent<AudioSource>();
		}
		
		// Loaded again on every call from an FX folder under Resources; an unknown name gives a
		// null clip.
		clip = Resources.Load("FX/"+clipName) as AudioClip;
		
		// -1 takes the first idle source among 1 to 6 and, if all six are busy, cuts off whatever
		// source 7 is playing. Channels 8 to 12 always restart; any other index loads the clip but
		// plays nothing.
		if(channelIdx == -1)
		{
			if(!audiosource1.isPlaying)
			{
				audiosource1.volume = 1.0f * Global_FT.FX_Volume;
				audiosource1.clip = clip;
				audiosource1.Play();
			}
			else if(!audiosource2.isPlaying)
			{
				audiosource2.volume = 1.0f * Global_FT.FX_Volume;
				audiosource2.clip = clip;
				audiosource2.Play();
			}
			else if(!audiosource3.isPlaying)
			{
				audiosource3.volume = 1.0f * Global_FT.FX_Volume;
				audiosource3.clip = clip;
				audiosource3.Play();
			}
			else if(!audiosource4.isPlaying)
			{
				audiosource4.volume = 1.0f * Global_FT.FX_Volume;
				audiosource4.clip = clip;
				audiosource4.Play();
			}
			else if(!audiosource5.isPlaying)
			{
				audiosource5.volume = 1.0f * Global_FT.FX_Volume;
				audiosource5.clip = clip;
				audiosource5.Play();
			}
			else if(!audiosource6.isPlaying)
			{
				audiosource6.volume = 1.0f * Global_FT.FX_Volume;
				audiosource6.clip = clip;
				audiosource6.Play();
			}
			else
			{
				audiosource7.volume = 1.0f * Global_FT.FX_Volume;
				audiosource7.clip = clip;
				audiosource7.Play();
			}
		}
		else if(channelIdx == 8)
		{
			audiosource8.volume = 1.0f * Global_FT.FX_Volume;
			audiosource8.clip = clip;
			audiosource8.Play();
		}
		else if(channelIdx == 9)
		{
			audiosource9.volume = 1.0f * Global_FT.FX_Volume;
			audiosource9.clip = clip;
			audiosource9.Play();
		}
		else if(channelIdx == 10)
		{
			audiosource10.volume = 1.0f * Global_FT.FX_Volume;
			audiosource10.clip = clip;
			audiosource10.Play();
		}		
		else if(channelIdx == 11)
		{
			audiosource11.volume = 1.0f * Global_FT.FX_Volume;
			audiosource11.clip = clip;
			audiosource11.Play();
		}
		else if(channelIdx == 12)
		{
			audiosource12.volume = 1.0f * Global_FT.FX_Volume;
			audiosource12.clip = clip;
			audiosource12.Play();
		}
	}

	public static void StopClip(int channelIdx)
	{
		// Only channel 10 is handled. Its volume is zeroed as well, and the next PlayClip on that
		// channel restores it from FX_Volume.
		if(channelIdx == 10)
		{
			audiosource10.volume = 0f;
			audiosource10.Stop();
		}
	}
}
