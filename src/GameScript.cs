/*
 * Sets up and runs the title and play scene. Awake hooks purchase events and starts billing. Start
 * then loads saved premium, high score and sound settings, picks the UI language and sets up ad
 * networks for non-premium players. It also caches scene objects into the MainManager singleton,
 * hides the gameplay UI and resets the static Global_FT state. Each frame, Update copies the score
 * and runs the timer. A promotion chain runs alongside: LoadAWAS picks a game from a remote list,
 * DownloadImage sets bAWASReady, and Update then calls ShowAWAS once.
 */
using ChartboostSDK;
using SimpleJSON;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameScript : MonoBehaviour
{
	/// <summary>
	/// Shared MainManager singleton; Start fills its object references and flags, and Update reads
	/// and updates them every frame.
	/// </summary>
	MainManager			m_MainManager;
	/// <summary>
	/// Seconds of scaled time since this component started; compared with MainManager.fAWASTime
	/// before the promotion panel may appear.
	/// </summary>
	float				fAWASWait = 0;
    public AudioClip EndSound;

	void	Awake()
	{
		// Listeners and billing Init are set up in Awake, ahead of Start, and are registered again
		// each time this scene loads.
		SA_Singleton<UM_InAppPurchaseManager>.instance.addEventListener("on_purchase_flow_finished", OnPurchaseFinished);
		SA_Singleton<UM_InAppPurchaseManager>.instance.addEventListener("on_billing_connect_finished", OnConnectFinished);
		// Static event; the handler removes itself on its first call, so each subscription logs
		// one connection result.
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction += OnBillingConnectFinishedAction;
		
		SA_Singleton<UM_InAppPurchaseManager>.instance.Init();
	}
	void OnPlayerConnected()
	{
		Debug.Log("Player Connected");
	}
	
	void OnPlayerDisconnected()
	{
		Debug.Log("Player Disconnected");	
	}

	void	Start () 
	{
		// Time scale is reset on every load of this scene, because the timer in Update only runs
		// while it is above zero.
		Time.timeScale = 1.0f;

		m_MainManager = MainManager.Instance;
		m_MainManager.m_EndSound = EndSound;

		// OnPurchaseFinished writes PREMIUM as 1; a missing key or any other value keeps the ad
		// path below enabled.
		if(PlayerPrefs.GetInt("PREMIUM", 0) == 1)
		{
			Debug.Log("PREMIUM OK");
			m_MainManager.bPremium = true;
		}

		// Must run before the ad block, because it sets bForJapan. It must also run before the
		// steps below deactivate 03_play and Label - Highscore, because GameObject.Find does not
		// return inactive objects.
		DoLocalization();

		m_MainManager.iHighScore = PlayerPrefs.GetInt ("HIGHSCORE", 0);
		Debug.Log("Highscore: " + m_MainManager.iHighScore);
		
		{
			if(!m_MainManager.bPremium)
			{
				// ---------------------------------------- AD INITIALIZE ---------------------------------------- //
				if(!SA_Singleton<UM_AdManager>.instance.IsInited)
				{
					SA_Singleton<UM_AdManager>.instance.Init();
				}
				
				// bAdInited is kept on the MainManager, so network setup is skipped when this
				// Start runs again while the banner is still shown each time.
				if(!m_MainManager.bAdInited)
				{
					// Non-Japanese devices use AdMob for all three slots plus Chartboost and
					// AppLovin interstitials. Japanese devices use NEND banners, FIVE full-screen
					// ads and AdMob rectangles, and also register i-mobile and AMoAd units.
					if(!m_MainManager.bForJapan)
					{
						m_MainManager.banner_state = MainManager.BannerState.ADMOB;
						m_MainManager.rect_ad_state = MainManager.RectAdState.ADMOB;
						m_MainManager.full_banner_state = MainManager.FullBannerState.ADMOB;


                        Chartboost.cacheInterstitial(CBLocation.Default);
						AppLovin.SetSdkKey("YOUR_APPLOVIN_SDK_KEY");
						AppLovin.InitializeSdk();
						AppLovin.PreloadInterstitial ();
					}
					else if(m_MainManager.bForJapan)
					{
						m_MainManager.banner_state = MainManager.BannerState.NEND;
						m_MainManager.rect_ad_state = MainManager.RectAdState.ADMOB;
						m_MainManager.full_banner_state = MainManager.FullBannerState.FIVE;

						// FIVE
						FiveAdConfig config = new FiveAdConfig(MainManager.FIVE_ANDROID_APP_ID);
						config.formats = new HashSet<FiveAdFormat>();
						config.formats.Add(FiveAdFormat.StaticInterstitial);
						config.formats.Add(FiveAdFormat.SplashInterstitial);
						config.isTest = false;

						FiveAd.Initialize(config, GameObject.Find("FiveAdObject"));
						FiveAd.EnableLoading(true);

						// I-MOBILE
						IMobileSdkAdsUnityPlugin.registerFullScreen(MainManager.IMOBILE_PARTNER_ID, MainManager.IMOBILE_ANDROID_MEDIA_ID, MainManager.IMOBILE_ANDROID_FULL_AD_ID);
						IMobileSdkAdsUnityPlugin.start(MainManager.IMOBILE_ANDROID_FULL_AD_ID);

						IMobileSdkAdsUnityPlugin.registerInline(MainManager.IMOBILE_PARTNER_ID, MainManager.IMOBILE_ANDROID_MEDIA_ID, MainManager.IMOBILE_ANDROID_BANNER_ID);
						IMobileSdkAdsUnityPlugin.start(MainManager.IMOBILE_ANDROID_BANNER_ID);

						IMobileSdkAdsUnityPlugin.registerInline(MainManager.IMOBILE_PARTNER_ID, MainManager.IMOBILE_ANDROID_MEDIA_ID, MainManager.IMOBILE_ANDROID_RECT_AD_ID);
						IMobileSdkAdsUnityPlugin.start(MainManager.IMOBILE_ANDROID_RECT_AD_ID);

						// AMOAD
						AMoAdUnityPlugin.RegisterInterstitialAd(MainManager.AMOAD_ANDROID_FULL_AD_SID, 30000);
						AMoAdUnityPlugin.LoadInterstitialAd(MainManager.AMOAD_ANDROID_FULL_AD_SID);

						AMoAdUnityPlugin.Register(MainManager.AMOAD_ANDROID_BANNER_SID, AMoAdUnityPlugin.BannerSize.SP, AMoAdUnityPlugin.HorizontalAlign.Center, AMoAdUnityPlugin.VerticalAlign.Bottom
						                          , AMoAdUnityPlugin.AdjustMode.Dynamic, AMoAdUnityPlugin.RotateTransition.None, AMoAdUnityPlugin.ClickTransition.None
						                          , "banner.gif", 0.0f, 0.0f, AMoAdUnityPlugin.AndroidRotateTransition.None, AMoAdUnityPlugin.AndroidClickTransition.None
						                          , 30000);
					}
					
					m_MainManager.bAdInited = true;
				}
				
				// Reached on every non-premium Start, including when the network setup above was
				// skipped.
				m_MainManager.ShowBanner();
			}
		}
		
		
		// References are cached while these objects are still active, because the steps below
		// switch many of them off and GameObject.Find could not reach them afterwards.
		m_MainManager.m_Black = GameObject.Find("black");
		m_MainManager.m_Title = GameObject.Find("title");
		m_MainManager.btnStart = GameObject.Find("btn_start");
		m_MainManager.m_Penguin = GameObject.Find("penguin");
		m_MainManager.m_Infopopup = GameObject.Find("Infopopup");
		
		// GAME OBJECTS
		m_MainManager.m_TimerObject = GameObject.Find("Label - Timer");
		// The timer, clock and score objects are fetched, their components cached, their tweens
		// disabled, and the objects hidden.
		m_MainManager.lblTimer = m_MainManager.m_TimerObject.GetComponent<UILabel>();
		m_MainManager.m_TimerObject.SetActive(false);

		m_MainManager.m_ClockObject = GameObject.Find("clock");
		m_MainManager.m_TweenColor = m_MainManager.m_ClockObject.GetComponent<TweenColor>();
		m_MainManager.m_TweenColor.enabled = false;
		m_MainManager.m_TweenScale = m_MainManager.m_ClockObject.GetComponent<TweenScale>();
		m_MainManager.m_TweenScale.enabled = false;
		m_MainManager.m_ClockObject.SetActive(false);

		m_MainManager.m_ScoreObject = GameObject.Find("Label - Score");
		m_MainManager.lblScore = m_MainManager.m_ScoreObject.GetComponent<UILabel>();
		// Shows strScore from DoLocalization, e.g. "SKOR: " on a Turkish device, followed by the
		// manager's current iScore, which is reset to 0 further down.
		m_MainManager.lblScore.text = m_MainManager.strScore + ": "+m_MainManager.iScore;
		m_MainManager.m_ScoreObject.SetActive(false);

		m_MainManager.btnPause = GameObject.Find("pause");
		m_MainManager.btnPlay = GameObject.Find("btn_play");
		m_MainManager.btnReplay = GameObject.Find("btn_replay");
		
		m_MainManager.btnPause.SetActive(false);
		m_MainManager.btnPlay.SetActive(false);
		m_MainManager.btnReplay.SetActive(false);

		m_MainManager.m_Endpopup = GameObject.Find("Endpopup");
		m_MainManager.lblEndScore = GameObject.Find("Label - End Score").GetComponent<UILabel>();
		m_MainManager.lblEndScore.text = "0";
		m_MainManager.lblBestScore = GameObject.Find("Label - Best Score").GetComponent<UILabel>();

		m_MainManager.m_HighscoreObject = GameObject.Find("Label - Highscore");
		m_MainManager.m_HighscoreObject.SetActive(false);

		m_MainManager.m_BestscoreObject = GameObject.Find("Label - Best Score");
		m_MainManager.m_BestscoreObject.SetActive(false);

		m_MainManager.m_EndEffectObject = GameObject.Find("fx_effect");
		m_MainManager.m_EndEffectObject.SetActive(false);

		m_MainManager.m_Settings = GameObject.Find("Settings");
		m_MainManager.btnMore = GameObject.Find("btn_more");
		m_MainManager.btnSettings = GameObject.Find("btn_settings");
		m_MainManager.btnRestore = GameObject.Find("btn_restore");
		m_MainManager.btnNoAds = GameObject.Find("btn_noads");
		m_MainManager.m_RestoreCover = GameObject.Find("restore_cover");

		m_MainManager.m_AWAS = GameObject.Find("AWAS");
		// m_Banner is the SpriteRenderer that DownloadImage fills with the promotion image.
		m_MainManager.m_Banner = GameObject.Find("banner").GetComponent<SpriteRenderer>();

		// The promotion panel starts hidden; ShowAWAS is the only place here that turns it on.
		m_MainManager.m_AWAS.SetActive(false);

		m_MainManager.m_UI = GameObject.Find("UI");
		m_MainManager.m_Board_Line1_Top = GameObject.Find("Board_Line1_Top");
		m_MainManager.m_Board_Line2_Middle = GameObject.Find("Board_Line2_Middle");
		m_MainManager.m_Board_Line3_Bottom = GameObject.Find("Board_Line3_Bottom");
		
		m_MainManager.m_Character = GameObject.Find("Character");
		m_MainManager.m_MousePoint = GameObject.Find("MousePoint");
		
		// The restore button and its cover are hidden in both cases; premium players also lose the
		// No Ads button.
		if(m_MainManager.bPremium == true)
		{
			m_MainManager.btnNoAds.SetActive(false);
			m_MainManager.btnRestore.SetActive(false);
			m_MainManager.m_RestoreCover.SetActive(false);
		}
		else
		{
			m_MainManager.btnRestore.SetActive(false);
			m_MainManager.m_RestoreCover.SetActive(false);
		}
		
		// Deactivated only after DoLocalization, which looks up 03_play by name.
		GameObject.Find("01_home").SetActive(false);
		GameObject.Find("03_play").SetActive(false);
		
		// SoundSource1 is also the object Global_FT.PlayClip uses as its first effect channel, so
		// PlayClip resets this volume from FX_Volume whenever it plays there.
		m_MainManager.m_MusicSource	= GameObject.Find("SoundSource").GetComponent<AudioSource>();
		m_MainManager.m_SoundSource	= GameObject.Find("SoundSource1").GetComponent<AudioSource>();
		
		// Sets bMusic and bSound before the two toggle buttons are told to update.
		CheckSound();
		
		GameObject.Find("toggle_on").GetComponent<ToggleButton>().SendMessage("UpdateButton");
		GameObject.Find("toggle_on2").GetComponent<ToggleButton>().SendMessage("UpdateButton");
								  
		// Global_FT fields are static and outlive scene loads. Every game value is zeroed here, or
		// a replay would start with the previous run's score, level, board counts and timers.
		m_MainManager.iScore = 0;
		m_MainManager.SetScore();
		Global_FT.GameScore = 0;
		
		m_MainManager.m_Settings.SetActive(false);
		m_MainManager.m_Endpopup.SetActive(false);
		m_MainManager.m_Black.SetActive(false);
		m_MainManager.m_UI.SetActive(false);
		m_MainManager.m_Board_Line1_Top.SetActive(false);
		m_MainManager.m_Board_Line2_Middle.SetActive(false);
		m_MainManager.m_Board_Line3_Bottom.SetActive(false);
		m_MainManager.m_Character.SetActive(false);
		
		// Update's countdown stays idle until something sets bRunning.
		m_MainManager.bRunning = false;
		
		Global_FT.GameLevel = 1;
		Global_FT.GameScore = 0;
		Global_FT.GameScore_AtScene = 0;
		
		Global_FT.BoardCount_Wide = 0;
		Global_FT.BoardCount_Super = 0;
		Global_FT.BoardCount_Slow = 0;
		Global_FT.BoardCount_Time = 0;
		
		Global_FT.time_game = 0;
		
		Global_FT.boom_count = 0;
		Global_FT.time_slow = 0;
		Global_FT.time_wide = 0;
		Global_FT.time_super = 0;
		Global_FT.time_superbg = 0;
		Global_FT.index_superbg = 0;
		Global_FT.bSlowState = false;
		Global_FT.bSuperState = false;
		Global_FT.bWideState = false;

		// Runs alongside the scene; nothing else in Start waits for it.
		StartCoroutine(LoadAWAS());
	}
	
	void	Update ()
	{
		// Global_FT.GameScore is the value other code changes; it is copied into MainManager every
		// frame before SetScore displays it.
		m_MainManager.iScore = Global_FT.GameScore;
		m_MainManager.SetScore();
		
		// The countdown stops while timeScale is 0 or no round is running; otherwise fTimeLeft
		// drops by each frame's scaled delta.
		if(Time.timeScale > 0 && m_MainManager.bRunning)
		{
			m_MainManager.fTimeLeft -= Time.deltaTime;
			m_MainManager.UpdateTimer();
		}

		// The cross-promotion panel shows once, over the title screen, when its banner is ready.
		fAWASWait += Time.deltaTime;
		// With fAWASTime at 3, the panel appears on the first frame at least three scaled seconds
		// after start. The image must have finished loading by then and the title must still be
		// visible. If the title is hidden, the panel waits until it is shown again.
		if(!m_MainManager.bAWASShown && m_MainManager.bAWASReady && m_MainManager.m_Title.activeSelf && fAWASWait >= m_MainManager.fAWASTime)
		{
			m_MainManager.bAWASShown = true;
			ShowAWAS();
		}
	}
	
    /// <summary>
    /// Sets English text first, then overrides it for Japanese or Turkish system languages. Every
    /// other language returns before the sprite swaps, so those keep their scene sprites and
    /// bForJapan stays false. Sprite names mix the full language name (menu_Turkish) with the
    /// two-letter code (noads_tr).
    /// </summary>
    void DoLocalization()
	{
		string systemLanguage = Application.systemLanguage.ToString();
		string ext = "en";

		m_MainManager.strScore = "SCORE";
		m_MainManager.strBestScore = "BEST SCORE: ";

		UILabel desc_label = GameObject.Find("Label - Info Text").GetComponent<UILabel>();
		UILabel score_label = GameObject.Find("Label - Score Text").GetComponent<UILabel>();
		
		score_label.text = "SCORE";
		UILabel hs_label = GameObject.Find("Label - Highscore").GetComponent<UILabel>();
		hs_label.text = "HIGHSCORE !";

		UISprite share_sprite = GameObject.Find("03_play").GetComponent<UISprite>();
		share_sprite.spriteName = "share_en";

		UISprite info_sprite = GameObject.Find("info 1").GetComponent<UISprite>();
		info_sprite.spriteName = "frame1";

		// [POINT] and [LINK] are tokens left in the text for whatever builds the share message.
		m_MainManager.strShare = "I got [POINT] points in SUPER BASKETBALL SHOOT! [LINK]";
		
		// Reset on each call, so a changed device language takes effect on the next Start.
		m_MainManager.bForJapan = false;
		

		if(systemLanguage == "Japanese")
		{
			m_MainManager.bForJapan = true;
			ext = "ja";
			
			desc_label.text = "";
			info_sprite.spriteName = "frame1_japanese";
			
			m_MainManager.strScore = "SCORE";
			m_MainManager.strBestScore = "BEST SCORE: ";
			
			score_label.text = "SCORE";
			hs_label.text = "HIGHSCORE !";

			m_MainManager.strShare = "スーパー バスケットシュートで[POINT]ポイントを獲得しました！ [LINK]";
		}
		else if(systemLanguage == "Turkish")
		{
			ext = "tr";

			desc_label.text = "Potaya dokunarak basket atın. Bonusları toplayarak daha yüksek skor yapın. Zamana dikkat edin!";
			desc_label.fontSize = 25;
			
			m_MainManager.strScore = "SKOR";
			m_MainManager.strBestScore = "EN IYI SKOR: ";
			
			score_label.text = "SKOR";
			hs_label.text = "YUKSEK SKOR !";

			m_MainManager.strShare = "SÜPER BASKET ATIŞI oyununda [POINT] puan aldım! [LINK]";

			share_sprite.spriteName = "share_tr";
		}
		else
		{
			return;
		}
		
		UISprite main_menu_sprite = GameObject.Find("title").GetComponent<UISprite>();
		main_menu_sprite.spriteName = "menu_" + systemLanguage;

		UISprite main_start_sprite = GameObject.Find("btn_start").GetComponent<UISprite>();
		main_start_sprite.spriteName = "start_" + systemLanguage;

		UISprite btn_more_sprite = GameObject.Find("btn_more").GetComponent<UISprite>();
		btn_more_sprite.spriteName = "moregames_" + ext;

		UISprite btn_noads_sprite = GameObject.Find("btn_noads").GetComponent<UISprite>();
		btn_noads_sprite.spriteName = "noads_" + ext;

		UISprite btn_restore_sprite = GameObject.Find("restore_cover").GetComponent<UISprite>();
		btn_restore_sprite.spriteName = "restore_" + systemLanguage;

		UISprite btn_settings_sprite = GameObject.Find("settings_bg").GetComponent<UISprite>();
		// The settings sprite name carries an extra @sprite suffix, e.g. settings_Japanese@sprite.
		btn_settings_sprite.spriteName = "settings_" + systemLanguage + "@sprite";

		UISprite newgame_sprite = GameObject.Find("awas_bg").GetComponent<UISprite>();
		newgame_sprite.spriteName = "newgame_" + systemLanguage;

		UISprite playnow_sprite = GameObject.Find("btn_playnow").GetComponent<UISprite>();
		playnow_sprite.spriteName = "play_" + systemLanguage;
	}

	/// <summary>
	/// On success, hides the banner, saves PREMIUM=1 at once and reloads the Game scene. Start then
	/// runs with bPremium set, skipping ads and hiding No Ads. A failure only logs.
	/// </summary>
	private void OnPurchaseFinished(UnionAssets.FLE.CEvent e) {
		UM_PurchaseResult result = e.data as UM_PurchaseResult;
		if(result.isSuccess ) {
			Debug.Log("Product " + result.product.id + " purchase Success");

			m_MainManager.HideBanner();
			m_MainManager.bPremium = true;
			PlayerPrefs.SetInt("PREMIUM", 1);
			PlayerPrefs.Save();

			Application.LoadLevel("Game");
		} else {
			Debug.Log("Product " + result.product.id + " purchase Failed");
		}
	}
	
	private void OnConnectFinished(UnionAssets.FLE.CEvent e) {
		UM_BillingConnectionResult result = e.data as UM_BillingConnectionResult;
		if(result.isSuccess) {
			Debug.Log("Billing init Success");
		} else {
			Debug.Log("Billing init Failed");
		}
	}
	
	/// <summary>
	/// Unsubscribes itself first, so each subscription handles a single purchase result.
	/// </summary>
	void OnPurchaseFlowFinishedAction(UM_PurchaseResult result) {
		UM_InAppPurchaseManager.OnPurchaseFlowFinishedAction -= OnPurchaseFlowFinishedAction;
		
		if(result.isSuccess) {
			Debug.Log("Product2 " + result.product.id + " purchase Success");
		} else {
			Debug.Log("Product2 " + result.product.id + " purchase Failed");
		}
	}
	
	
	void OnBillingConnectFinishedAction(UM_BillingConnectionResult result) {
		UM_InAppPurchaseManager.OnBillingConnectFinishedAction -= OnBillingConnectFinishedAction;
		if(result.isSuccess) {
			Debug.Log("Connected");
		} else {
			Debug.Log("Failed to connect");
		}
	}
	
	/// <summary>
	/// Each setting treats 1 as on, any other stored value as off, and a missing key as on. Results
	/// go to the MainManager flags, to Global_FT volumes (FX_Volume scales every PlayClip channel)
	/// and to the two AudioSources. Music is started only when on; the effects source only gets its
	/// volume.
	/// </summary>
	void	CheckSound()
	{
		if(PlayerPrefs.HasKey ("MUSIC"))
		{
			if(PlayerPrefs.GetInt ("MUSIC", 0) == 1)
			{
				Debug.Log("MUSIC ON");
				m_MainManager.bMusic = true;
				Global_FT.BGM_Volume = 1.0f;
				
				// Unity's bool test on the source skips this when no AudioSource was found on the
				// object.
				if(m_MainManager.m_MusicSource)
				{
					m_MainManager.m_MusicSource.volume = 1.0f;
					m_MainManager.m_MusicSource.Play();
				}
			}
			else
			{
				Debug.Log("MUSIC OFF");
				m_MainManager.bMusic = false;
				Global_FT.BGM_Volume = 0.0f;
				
				if(m_MainManager.m_MusicSource)
				{
					m_MainManager.m_MusicSource.volume = 0.0f;
				}
			}
		}
		else
		{
			Debug.Log("MUSIC NOT EXIST");
			m_MainManager.bMusic = true;
			Global_FT.BGM_Volume = 1.0f;

			if(m_MainManager.m_MusicSource)
			{
				m_MainManager.m_MusicSource.volume = 1.0f;
				m_MainManager.m_MusicSource.Play();
			}
		}
			
		if(PlayerPrefs.HasKey ("SOUND"))
		{
			if(PlayerPrefs.GetInt ("SOUND", 0) == 1)
			{
				Debug.Log("SOUND ON");
				m_MainManager.bSound = true;
				Global_FT.FX_Volume = 1.0f;
				if(m_MainManager.m_SoundSource)
				{
					m_MainManager.m_SoundSource.volume = 1.0f;
				}
			}
			else
			{
				Debug.Log("SOUND OFF");
				m_MainManager.bSound = false;
				Global_FT.FX_Volume = 0.0f;

				if(m_MainManager.m_SoundSource)
				{
					m_MainManager.m_SoundSource.volume = 0.0f;
				}
			}
		}
		else
		{
			Debug.Log("SOUND NOT EXIST");
			m_MainManager.bSound = true;
			Global_FT.FX_Volume = 1.0f;

			if(m_MainManager.m_SoundSource)
			{
				m_MainManager.m_SoundSource.volume = 1.0f;
			}
		}
		
		Debug.Log("Check Sound: "+m_MainManager.bSound+" "+m_MainManager.bMusic);
	}

	/// <summary>
	/// Fetches the promotion list, picks an entry, stores its index and Android link, and starts
	/// DownloadImage for that entry's banner. A failed or empty response ends quietly and leaves
	/// bAWASReady false, so the panel never shows.
	/// </summary>
	IEnumerator	LoadAWAS()
	{
		Debug.Log("LoadAWAS");

		// -1 means no earlier pick was stored, so the branch that avoids repeating the last pick
		// is skipped.
		int last_idx = -1;
		if(PlayerPrefs.HasKey ("LAST_IDX"))
		{
			last_idx = PlayerPrefs.GetInt ("LAST_IDX", -1);
		}

		Debug.Log("last idx: " + last_idx);

		string lang = Application.systemLanguage.ToString();
		
		// Same language-to-code rule as DoLocalization; it selects which localized banner image is
		// requested.
		string ext = "en";
		
		if(lang == "Japanese")
		{
			ext = "ja";
		}
		else if(lang == "Turkish")
		{
			ext = "tr";
		}

		string url = "http://www.studio-portal.example/AWAS/new_games.json";
		WWW www = new WWW (url);
		yield return www;

		// The response must have bytes and non-empty text before it is parsed.
		if((www != null) && www.isDone && (www.bytesDownloaded > 0) && (www.text != null) && (www.text.Length > 0))
		{
			Debug.Log("Response: " + www.text);

			JSONNode data = JSONNode.Parse(www.text);

			if(data != null && data.Count > 0)
			{
				JSONNode games_array = data["games"];

				if(games_array != null && games_array.Count > 0)
				{
					Debug.Log("AWAS Data: " + games_array.Count);

					int idx = 0;

					// Games other than this one: the loops below look for one only where it exists.
					int nOther = 0;
					for(int i = 0; i < games_array.Count; i++)
					{
						if(String.Compare((string)games_array[i]["image"], m_MainManager.strAWAS) != 0)
						{
							nOther++;
						}
					}

					// Redraws until the pick is not this game and, when two or more other games
					// exist, is not the last pick. Example: entries [A, this game, B] with
					// last_idx 0 give nOther 2, so only index 2 ends the loop. With one other game
					// a repeat is allowed; with a single entry idx stays 0.
					if(last_idx != -1)
					{
						if(games_array.Count > 1)
						{
							idx = UnityEngine.Random.Range (0, games_array.Count);

							Debug.Log("AWAS check: " + idx + " " + last_idx + " " + (string)games_array[idx]["image"] + " " + m_MainManager.strAWAS);
							while((idx == last_idx && nOther > 1) || (nOther > 0 && String.Compare((string)games_array[idx]["image"], m_MainManager.strAWAS) == 0))
							{
								idx = UnityEngine.Random.Range (0, games_array.Count);
								Debug.Log("AWAS check2: " + idx + " " + last_idx + " " + (string)games_array[idx]["image"] + " " + m_MainManager.strAWAS);
							}
						}
					}
					else
					{
						// On a first run, any entry except this game's own is accepted, unless
						// every entry is this game.
						idx = UnityEngine.Random.Range (0, games_array.Count);

						while(nOther > 0 && String.Compare((string)games_array[idx]["image"], m_MainManager.strAWAS) == 0)
						{
							idx = UnityEngine.Random.Range (0, games_array.Count);
							Debug.Log("AWAS check3: " + idx + " " + last_idx + " " + (string)games_array[idx]["image"] + " " + m_MainManager.strAWAS);
						}
					}



					// Saved for the next launch's repeat check; it is a position in the list, so a
					// reordered list changes which game it refers to.
					PlayerPrefs.SetInt ("LAST_IDX", idx);
					
					Debug.Log("AWAS idx: " + idx);
					Debug.Log("AWAS image: " + (string)games_array[idx]["image"]);
					Debug.Log ("AWAS ios: " + (string)games_array[idx]["ios"]);
					Debug.Log ("AWAS android: " + (string)games_array[idx]["android"]);

					// The image name plus the language code form the banner file name; image "x"
					// on a Turkish device ends in x_tr.jpg.
					m_MainManager.strAWASURL = (string) games_array[idx]["android"];
					string image_url = "http://www.studio-portal.example/AWAS/new_banners/"+(string)games_array[idx]["image"]+"_"+ext+".jpg";

					StartCoroutine(DownloadImage(image_url));
				} 
			}
		}		
	}

	/// <summary>
	/// Starts from a 1x1 texture that LoadImageIntoTexture resizes to the downloaded image; success
	/// is judged only by a non-zero byte count.
	/// </summary>
	IEnumerator	DownloadImage(string url)
	{
		Debug.Log("DownloadImage: " + url);

		Texture2D texture = new Texture2D(1, 1);

		WWW www = new WWW (url);
		yield return www;

		if(www.isDone && (www.bytesDownloaded > 0))
		{
			www.LoadImageIntoTexture(texture);

			if(texture)
			{
				// Pivot at the centre and 1 pixel per world unit, so the sprite's size in units
				// matches the image's pixel size.
				Sprite image = Sprite.Create(texture, new Rect(0f, 0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 1.0f);

				m_MainManager.m_Banner.sprite = image;	
				m_MainManager.bAWASReady = true; // LOAD DONE
			}
		}
	}

	/// <summary>
	/// Hides the title screen's pieces and shows the panel; Update sets bAWASShown before calling
	/// this, so it runs once per MainManager.
	/// </summary>
	void	ShowAWAS()
	{
		m_MainManager.m_Title.SetActive(false);
		m_MainManager.m_Penguin.SetActive(false);
		m_MainManager.m_Infopopup.SetActive(false);
		m_MainManager.btnStart.SetActive(false);
		m_MainManager.btnMore.SetActive(false);
		m_MainManager.btnSettings.SetActive(false);
		m_MainManager.btnNoAds.SetActive(false);
		
		m_MainManager.m_AWAS.SetActive(true);
		
		// Looked up only after the panel is switched on; if btn_playnow sits inside it, Find could
		// not have reached it earlier.
		GameObject.Find("btn_playnow").GetComponent<TweenScale>().enabled = true;
		GameObject.Find("btn_playnow").GetComponent<TweenScale>().Play();
	}
    
}
