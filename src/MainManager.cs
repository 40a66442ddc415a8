using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

#if UNITY_WP8
using WPSA;
#endif

using DarkArtsStudios.ScreenshotCreator.Runtime;

using System;

using NendUnityPlugin.AD;
using NendUnityPlugin.Common;

public class MainManager : MonoBehaviour {

    public enum BannerState
    {
		ADMOB = 0,
        NEND,
        IMOBILE,
		AMOAD
    }

    public enum FullBannerState
    {
		ADMOB = 0,
        FIVE,
        NEND,
        IMOBILE,
        CHARTBOOST,
        APPLOVIN,
		AMOAD
    }

    public enum RectAdState
    {
		ADMOB = 0,
        FIVE,
        NEND,
        IMOBILE
    }

	public static readonly string FIVE_IOS_APP_ID = "YOUR_FIVE_IOS_APP_ID";
	public static readonly string FIVE_IOS_RECT_AD_ID = "YOUR_FIVE_IOS_RECT_AD_ID";
	public static readonly string FIVE_IOS_FULL_AD_ID = "YOUR_FIVE_IOS_FULL_AD_ID";

	public static readonly string FIVE_ANDROID_APP_ID = "YOUR_FIVE_ANDROID_APP_ID";
	public static readonly string FIVE_ANDROID_RECT_AD_ID = "YOUR_FIVE_ANDROID_RECT_AD_ID";
	public static readonly string FIVE_ANDROID_FULL_AD_ID = "YOUR_FIVE_ANDROID_FULL_AD_ID";

    public static readonly string IMOBILE_PARTNER_ID = "YOUR_IMOBILE_PARTNER_ID"; // PartnerID
    public static readonly string IMOBILE_IOS_MEDIA_ID = "YOUR_IMOBILE_IOS_MEDIA_ID"; // MediaID
    public static readonly string IMOBILE_IOS_BANNER_ID = "YOUR_IMOBILE_IOS_BANNER_ID"; // 320*50 banner zone
    public static readonly string IMOBILE_IOS_RECT_AD_ID = "YOUR_IMOBILE_IOS_RECT_AD_ID"; // 300*250 banner zone
    public static readonly string IMOBILE_IOS_FULL_AD_ID = "YOUR_IMOBILE_IOS_FULL_AD_ID"; // 全画面 banner zone

    public static readonly string IMOBILE_ANDROID_MEDIA_ID = "YOUR_IMOBILE_ANDROID_MEDIA_ID"; // MediaID
    public static readonly string IMOBILE_ANDROID_BANNER_ID = "YOUR_IMOBILE_ANDROID_BANNER_ID"; // 320*50 banner zone
    public static readonly string IMOBILE_ANDROID_RECT_AD_ID = "YOUR_IMOBILE_ANDROID_RECT_AD_ID"; // 300*250 banner zone
    public static readonly string IMOBILE_ANDROID_FULL_AD_ID = "YOUR_IMOBILE_ANDROID_FULL_AD_ID"; // 全画面 banner zone

    public static readonly string NEND_IOS_FULL_AD_API_KEY = "YOUR_NEND_IOS_FULL_AD_API_KEY";
	public static readonly string NEND_IOS_FULL_AD_SPOT_ID  = "YOUR_NEND_IOS_FULL_AD_SPOT_ID";
	
	public static readonly string NEND_ANDROID_FULL_AD_API_KEY = "YOUR_NEND_ANDROID_FULL_AD_API_KEY";
	public static readonly string NEND_ANDROID_FULL_AD_SPOT_ID  = "YOUR_NEND_ANDROID_FULL_AD_SPOT_ID";

	public static readonly string AMOAD_IOS_BANNER_SID = "YOUR_AMOAD_IOS_BANNER_SID";
	public static readonly string AMOAD_IOS_FULL_AD_SID = "YOUR_AMOAD_IOS_FULL_AD_SID";

	public static readonly string AMOAD_ANDROID_BANNER_SID = "YOUR_AMOAD_ANDROID_BANNER_SID";
	public static readonly string AMOAD_ANDROID_FULL_AD_SID = "YOUR_AMOAD_ANDROID_FULL_AD_SID";
	
	public string strAWAS = "super_basketball";
	public string strAWASURL = string.Empty;

	public bool bForJapan = false;
	public float fAWASTime = 5.0f;

	public bool bMusic = true;
	public bool bSound = true;

	public string strScore;
	public string strBestScore;
	public string strShare;

	//////// GameObject Reference /////////
	public GameObject m_Pause = null;
	public GameObject m_Black = null;

	//Scene Title 
	public GameObject m_Title = null;
	public GameObject m_Infopopup = null;
	public GameObject m_Penguin = null;
	public GameObject btnStart = null;

	//Scene InGame
	public GameObject btnPause = null;
	public GameObject m_ScoreObject = null;
	public UILabel lblScore = null;
	public float fTimeLeft = 10.0f;

	//Scene Setting
	public GameObject m_Settings = null;
	public GameObject btnPlay = null;
	public GameObject btnReplay = null;

    //Scene Continue
    public GameObject btnMore = null;
    public GameObject btnSettings = null;
    public GameObject btnNoAds = null;
	public GameObject btnRestore = null;

    //Scene EndGame
    public GameObject m_Endpopup = null;
	public GameObject m_HighscoreObject = null;
	public GameObject m_BestscoreObject = null;
	public GameObject m_EndEffectObject = null;
    public GameObject m_TimerObject = null;
    public GameObject m_ClockObject = null;
    public UILabel lblEndScore = null;
	public UILabel lblBestScore = null;
    public UILabel lblTimer = null;

    public GameObject m_RestoreCover = null;
    public GameObject m_AWAS = null;
    public SpriteRenderer m_Banner = null;

    public bool bAWASReady = false;
    public bool bAWASShown = false;

    public GameObject m_UI = null;
    public GameObject m_Board_Line1_Top = null;
    public GameObject m_Board_Line2_Middle = null;
    public GameObject m_Board_Line3_Bottom = null;
    public GameObject m_Character = null;
    public GameObject m_MousePoint = null;
    
    public long iScore = 0;
    public long iHighScore = 0;
    public bool bPremium = false;

    //Ad
    public bool bShowAd = false;    
    public int iShowAd = 0;
    public int iBannerID = 0;

    public BannerState banner_state = BannerState.NEND;
    public FullBannerState full_banner_state = FullBannerState.IMOBILE;
    
    public NendAdBanner m_NendBanner = null;
    public FiveAdW320H180 m_FiveBanner = null;
    public int iMobileAd = 0;

    public RectAdState rect_ad_state = RectAdState.ADMOB;

    public AudioSource m_MusicSource;
    public AudioSource m_SoundSource;
    public AudioClip m_EndSound;

    //Ball Spawn
    public bool bRunning = false;

    //Tween
    public TweenColor m_TweenColor = null;
    public TweenScale m_TweenScale = null;



    public static MainManager _instance;
    public static MainManager Instance
    {
        get 
        {
            if (_instance == null)
            {
                _instance = (MainManager)FindObjectOfType(typeof(MainManager));
                if (_instance == null)
                {
                    GameObject gameObject = new GameObject("Main Manager");
                    _instance = gameObject.AddComponent<MainManager>();
                    DontDestroyOnLoad(gameObject);
                }
            }
            return _instance; 
        }
    }


	public bool bAdInited = false;

	void Start () 
	{
	}

    	
	public void SetScore()
	{
		lblScore.text = strScore + ": " + iScore;
	}

    public void UpdateTimer()
    {
        lblTimer.text = fTimeLeft.ToString( "00" );

        if (fTimeLeft <= 0.0f)
        {
            Debug.Log("Game Over !");
            fTimeLeft = 0.0f;

            bRunning = false;

            GameOver();
        }

        Global_FT.time_game = fTimeLeft;
    }

	public void GameOver()
	{
        if(m_Endpopup.activeSelf)
        {
            return;
        }

        HideBanner();
        ShowRectangleAd();

        GameObject.Find("BGM").GetComponent<BGM_FT>().Stop_BGM();

        if(m_MusicSource)
        {
            m_MusicSource.Stop();
        }

        if(m_SoundSource)
        {
            m_SoundSource.PlayOneShot(m_EndSound);
        }

        bRunning = false;

        m_UI.SetActive(false);
        m_Board_Line1_Top.SetActive(false);
        m_Board_Line2_Middle.SetActive(false);
        m_Board_Line3_Bottom.SetActive(false);
        m_Character.SetActive(false);
        m_MousePoint.SetActive(false);

        m_TimerObject.SetActive(false);

        m_ClockObject.SetActive(false);

        btnPause.SetActive(false);
		m_ScoreObject.SetActive(false);

        m_Black.SetActive(true);

        m_Endpopup.SetActive(true);
        lblEndScore.text = "" + iScore;

        if(iScore >= iHighScore && iScore != 0)
        {
            m_HighscoreObject.SetActive(true);
            m_EndEffectObject.SetActive(true);
            m_BestscoreObject.SetActive(false);

            PlayerPrefs.SetInt("HIGHSCORE", (int)iScore);
        }
        else
        {
            if(iHighScore != 0)
            {
                m_BestscoreObject.SetActive( true );
                lblBestScore.text = strBestScore + "" + iHighScore;
            }
        }
        // Showads
        {
            iShowAd++;

            int gameCount = 1;

            //해외는 1번째에 광고
            if(!bForJapan)
			{
                gameCount = 1;
			}

            if(iShowAd == gameCount)
            {
                ShowFullAd();

                iShowAd = 0;
            }
        }
	}

    public void AWASClose()
    {
        m_AWAS.SetActive( false );


        m_Settings.SetActive(false);

        m_Title.SetActive( true );
        m_Penguin.SetActive( true );
        m_Infopopup.SetActive( true );

        btnStart.SetActive( true );
        btnMore.SetActive( true );
        btnSettings.SetActive( true );
        btnNoAds.SetActive( true );
    }

	public void HideBanner()
	{
        if(bPremium)
        {
            return;
        }

        if(banner_state == BannerState.ADMOB)
        {
            SA_Singleton<UM_AdManager>.instance.DestroyBanner(iBannerID);
        }
        else if(banner_state == BannerState.NEND)
        {
            if (m_NendBanner != null)
            {
                m_NendBanner.Destroy();
            }            
        }
		else if(banner_state == BannerState.IMOBILE)
		{
            Debug.Log("HideBanner IMobile: " + iMobileAd);
            IMobileSdkAdsUnityPlugin.setVisibility(iMobileAd, false);
        }
		else if(banner_state == BannerState.AMOAD)
		{
			AMoAdUnityPlugin.Hide(AMOAD_ANDROID_BANNER_SID);
		}

		if(banner_state == BannerState.NEND)
		{
			banner_state = BannerState.IMOBILE;
		}
		else if(banner_state == BannerState.IMOBILE)
		{
			banner_state = BannerState.AMOAD;
		}
		else if(banner_state == BannerState.AMOAD)
		{
			banner_state = BannerState.ADMOB;
		}
		else if(banner_state == BannerState.ADMOB)
		{
			banner_state = BannerState.NEND;
		}
	}

    public void HideRectAd()
	{
        if(bPremium)
        {
            return;
        }

        if(rect_ad_state == RectAdState.ADMOB)
        {
            SA_Singleton<UM_AdManager>.instance.DestroyBanner(iBannerID);
        }
        else if(rect_ad_state == RectAdState.NEND)
        {
            if (m_NendBanner != null)
            {
                m_NendBanner.Hide();
            }            
        }
        else if(rect_ad_state == RectAdState.FIVE)
        {
            if(m_FiveBanner != null)
            {
                m_FiveBanner.Remove();
            }
        }
        else if(rect_ad_state == RectAdState.IMOBILE)
        {
            Debug.Log("HideRectAd IMobile: " + iMobileAd);
            IMobileSdkAdsUnityPlugin.setVisibility(iMobileAd, false);
        }

        if(rect_ad_state == RectAdState.ADMOB)
        {
            rect_ad_state = RectAdState.FIVE;
        }
        else if(rect_ad_state == RectAdState.FIVE)
        {
            rect_ad_state = RectAdState.NEND;
        }
        else if(rect_ad_state == RectAdState.NEND)
        {
            rect_ad_state = RectAdState.IMOBILE;
        }
        else if(rect_ad_state == RectAdState.IMOBILE)
        {
            rect_ad_state = RectAdState.ADMOB;
        }
	}

	public void ShowBanner()
	{
        if(bPremium)
        {
            return;
        }

        if(!bForJapan)
        {
            banner_state = BannerState.ADMOB;
        }
        
        if(banner_state == BannerState.ADMOB)
        {
            iBannerID = SA_Singleton<UM_AdManager>.instance.CreateAdBanner(TextAnchor.LowerCenter);
        }
        else if (banner_state == BannerState.NEND)
        {
            m_NendBanner = NendUtils.GetBannerComponent("NendAdBanner");
            m_NendBanner.Show();
        }
		else if(banner_state == BannerState.IMOBILE)
		{
			iMobileAd = IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_BANNER_ID, IMobileSdkAdsUnityPlugin.AdType.Banner, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Top, true);
            Debug.Log( "ShowBanner IMobile: " + iMobileAd );
		}
		else if(banner_state == BannerState.AMOAD)
		{
			AMoAdUnityPlugin.Show(AMOAD_ANDROID_BANNER_SID);
		}
	}

    public void ShowRectangleAd()
	{
        if(bPremium)
        {
            return;
        }

        if(!bForJapan)
        {
            rect_ad_state = RectAdState.ADMOB;
        }

        if(rect_ad_state == RectAdState.ADMOB)
        {
            iBannerID = SA_Singleton<UM_AdManager>.instance.CreateRectAd(TextAnchor.LowerCenter);
        }
        else if (rect_ad_state == RectAdState.NEND)
        {
            m_NendBanner = NendUtils.GetBannerComponent("NendRectAd");
            m_NendBanner.Show();
        }
        else if (rect_ad_state == RectAdState.FIVE)
        {
            FiveAd.EnableSound(false);
            m_FiveBanner = new FiveAdW320H180(FIVE_ANDROID_RECT_AD_ID, Math.Min(Screen.width, Screen.height));
            m_FiveBanner.SetListener(new FiveListener());
            m_FiveBanner.LoadAd();

            if(m_FiveBanner.GetState() == FiveAd.STATE_READY)
            {
                m_FiveBanner.Add(Screen.width/2 - m_FiveBanner.GetWidth() / 2, Screen.height - m_FiveBanner.GetHeight());
            }
        }
		else if(rect_ad_state == RectAdState.IMOBILE)
		{
			iMobileAd = IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_RECT_AD_ID, IMobileSdkAdsUnityPlugin.AdType.MediumRectangle, IMobileSdkAdsUnityPlugin.AdAlignPosition.Center, IMobileSdkAdsUnityPlugin.AdValignPosition.Top, false);
            Debug.Log( "ShowRectangleAd IMobile: " + iMobileAd );
		}
	}

    public void ShowFullAd()
    {
        Debug.Log("ShowFullAd");
        
        if(bPremium)
        {
            return;
        }
        
        if(full_banner_state == FullBannerState.ADMOB)
        {
            SA_Singleton<UM_AdManager>.instance.StartInterstitialAd();
        }
        else if(full_banner_state == FullBannerState.NEND)
        {
            NendAdInterstitial.Instance.AdLoaded += OnFinishLoadInterstitialAd;
            StartCoroutine(LoadNendInterstitialAd());
        }
        else if(full_banner_state == FullBannerState.FIVE)
        {
            FiveAd.EnableSound(true);
            FiveAdInterstitial ad = new FiveAdInterstitial(FIVE_ANDROID_FULL_AD_ID);
            ad.SetListener(new FiveListener());
            ad.LoadAd();
            
            if(ad.GetState() == FiveAd.STATE_READY)
            {
                if(ad.Show())
                {
                    Debug.Log("success");
                }
            }
            else
            {
                Debug.Log("Not Ready");
            }
        }
        else if(full_banner_state == FullBannerState.IMOBILE)
        {
            IMobileSdkAdsUnityPlugin.show(IMOBILE_ANDROID_FULL_AD_ID);
        }
        else if(full_banner_state == FullBannerState.CHARTBOOST)
        {
            Debug.Log("CHARTBOOST: " + ChartboostSDK.Chartboost.hasInterstitial(ChartboostSDK.CBLocation.Default));
            ChartboostSDK.Chartboost.showInterstitial(ChartboostSDK.CBLocation.Default);
        }
        else if(full_banner_state == FullBannerState.APPLOVIN)
        {
            Debug.Log("APPLOVIN: " + AppLovin.HasPreloadedInterstitial());
            AppLovin.ShowInterstitial();
        }
		else if(full_banner_state == FullBannerState.AMOAD)
		{
            Debug.Log("AMOAD: " + AMoAdUnityPlugin.IsLoadedInterstitialAd(AMOAD_ANDROID_FULL_AD_SID));
            AMoAdUnityPlugin.ShowInterstitialAd(AMOAD_ANDROID_FULL_AD_SID);
        }
        
        if(bForJapan)
        {
            if(full_banner_state == FullBannerState.IMOBILE)
            {
                full_banner_state = FullBannerState.FIVE;
            }
			else if(full_banner_state == FullBannerState.FIVE)
			{
				full_banner_state = FullBannerState.ADMOB;
			}
			else if(full_banner_state == FullBannerState.AMOAD)
			{
				full_banner_state = FullBannerState.ADMOB;
			}
			else if(full_banner_state == FullBannerState.ADMOB)
			{
				full_banner_state = FullBannerState.NEND;
			}
			else if(full_banner_state == FullBannerState.NEND)
			{
				full_banner_state = FullBannerState.FIVE;
			}
        }
        else
        {
            if(full_banner_state == FullBannerState.ADMOB)
            {
                full_banner_state = FullBannerState.APPLOVIN;
            }
            else if(full_banner_state == FullBannerState.APPLOVIN)
            {
                full_banner_state = FullBannerState.CHARTBOOST;
            }
            else if(full_banner_state == FullBannerState.CHARTBOOST)
            {
                full_banner_state = FullBannerState.ADMOB;
            }
        }
    }

    private IEnumerator LoadNendInterstitialAd()
    {
        string apiKey = NEND_ANDROID_FULL_AD_API_KEY;
        string spotId = NEND_ANDROID_FULL_AD_SPOT_ID;
        
        yield return new WaitForSeconds(0);
        NendAdInterstitial.Instance.Load(apiKey, spotId);
    }
	
    public void OnFinishLoadInterstitialAd(object sender, NendAdInterstitialLoadEventArgs args)
    {
        switch (args.StatusCode)
        {
            case NendUnityPlugin.Common.NendAdInterstitialStatusCode.SUCCESS:
                Debug.Log ( ">> OnFinishLoadInterstitialAd: SUCCESS" );
                NendAdInterstitial.Instance.AdLoaded -= OnFinishLoadInterstitialAd;
                NendAdInterstitial.Instance.Show();
                break;
            default:
                Debug.Log ( ">> OnFinishLoadInterstitialAd: FAILURE" );
                break;
        }
    }
}
