// Stand-ins for the ad SDKs (the UM_ ad manager, Chartboost, AppLovin, Five, i-mobile, AMoAd and
// nend): they show nothing and keep only the state their callers read. No ad is ever loaded.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UM_AdManager : SA_Singleton<UM_AdManager>
{
	int m_LastId;
	public bool IsInited { get; private set; }
	public void Init() { IsInited = true; }
	public int CreateAdBanner(TextAnchor anchor) { return ++m_LastId; }
	public int CreateRectAd(TextAnchor anchor) { return ++m_LastId; }
	public void DestroyBanner(int id) { }
	public void StartInterstitialAd() { }
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { }
		public static bool hasInterstitial(CBLocation location) { return false; }
		public static void showInterstitial(CBLocation location) { }
	}
}

public static class AppLovin
{
	public static void SetSdkKey(string key) { }
	public static void InitializeSdk() { }
	public static void PreloadInterstitial() { }
	public static bool HasPreloadedInterstitial() { return false; }
	public static void ShowInterstitial() { }
}

public enum FiveAdFormat { StaticInterstitial, SplashInterstitial }

public enum FiveAdErrorCode { NO_AD }

public class FiveAdConfig
{
	public string appId;
	public HashSet<FiveAdFormat> formats;
	public bool isTest;
	public FiveAdConfig(string appId) { this.appId = appId; }
}

public interface FiveAdListener
{
	void OnFiveAdError(FiveAdInterface f, FiveAdErrorCode errorCode);
}

public interface FiveAdInterface
{
	string GetSlotId();
}

public static class FiveAd
{
	public const int STATE_READY = 1;
	public static void Initialize(FiveAdConfig config, GameObject listener) { }
	public static void EnableLoading(bool enable) { }
	public static void EnableSound(bool enable) { }
}

/// <summary>A Five ad slot that never gets an ad: loading reports NO_AD to the listener.</summary>
public class FiveAdInterstitial : FiveAdInterface
{
	readonly string m_SlotId;
	FiveAdListener m_Listener;
	public FiveAdInterstitial(string slotId) { m_SlotId = slotId; }
	public string GetSlotId() { return m_SlotId; }
	public void SetListener(FiveAdListener listener) { m_Listener = listener; }
	public void LoadAd() { m_Listener?.OnFiveAdError(this, FiveAdErrorCode.NO_AD); }
	public int GetState() { return 0; }
	public bool Show() { return false; }
}

public class FiveAdW320H180 : FiveAdInterstitial
{
	readonly int m_Width;
	public FiveAdW320H180(string slotId, int width) : base(slotId) { m_Width = width; }
	public int GetWidth() { return m_Width; }
	public int GetHeight() { return m_Width * 180 / 320; }
	public void Add(int x, int y) { }
	public void Remove() { }
}

public static class IMobileSdkAdsUnityPlugin
{
	public enum AdType { Banner, MediumRectangle }
	public enum AdAlignPosition { Center }
	public enum AdValignPosition { Top }
	static int s_LastId;

	public static void registerFullScreen(string partnerId, string mediaId, string spotId) { }
	public static void registerInline(string partnerId, string mediaId, string spotId) { }
	public static void start(string spotId) { }
	public static void show(string spotId) { }
	public static int show(string spotId, AdType type, AdAlignPosition align, AdValignPosition valign, bool sizeAdjust) { return ++s_LastId; }
	public static void setVisibility(int adViewId, bool visible) { }
}

public static class AMoAdUnityPlugin
{
	public enum BannerSize { SP }
	public enum HorizontalAlign { Center }
	public enum VerticalAlign { Bottom }
	public enum AdjustMode { Dynamic }
	public enum RotateTransition { None }
	public enum ClickTransition { None }
	public enum AndroidRotateTransition { None }
	public enum AndroidClickTransition { None }

	public static void RegisterInterstitialAd(string sid, int timeout) { }
	public static void LoadInterstitialAd(string sid) { }
	public static void Register(string sid, BannerSize size, HorizontalAlign horizontal, VerticalAlign vertical, AdjustMode adjust,
		RotateTransition rotate, ClickTransition click, string image, float x, float y,
		AndroidRotateTransition androidRotate, AndroidClickTransition androidClick, int timeout) { }
	public static void Show(string sid) { }
	public static void Hide(string sid) { }
	public static bool IsLoadedInterstitialAd(string sid) { return false; }
	public static void ShowInterstitialAd(string sid) { }
}

namespace NendUnityPlugin.Common
{
	public enum NendAdInterstitialStatusCode { SUCCESS, FAILED_AD_REQUEST }

	public static class NendUtils
	{
		static Dictionary<string, AD.NendAdBanner> s_Banners = new Dictionary<string, AD.NendAdBanner>();

		public static AD.NendAdBanner GetBannerComponent(string name)
		{
			if (!s_Banners.TryGetValue(name, out var banner))
				s_Banners[name] = banner = new AD.NendAdBanner();
			return banner;
		}
	}
}

namespace NendUnityPlugin.AD
{
	public class NendAdBanner
	{
		public bool Shown { get; private set; }
		public void Show() { Shown = true; }
		public void Hide() { Shown = false; }
		public void Destroy() { Shown = false; }
	}

	public class NendAdInterstitialLoadEventArgs : EventArgs
	{
		public Common.NendAdInterstitialStatusCode StatusCode;
	}

	public class NendAdInterstitial
	{
		public static readonly NendAdInterstitial Instance = new NendAdInterstitial();
		public event EventHandler<NendAdInterstitialLoadEventArgs> AdLoaded;

		public void Load(string apiKey, string spotId)
		{
			AdLoaded?.Invoke(this, new NendAdInterstitialLoadEventArgs { StatusCode = Common.NendAdInterstitialStatusCode.FAILED_AD_REQUEST });
		}

		public void Show() { }
	}
}
