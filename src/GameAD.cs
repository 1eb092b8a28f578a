/*
 * Wraps the MoPub Android plugin in static helpers for banner, interstitial and rewarded video
 * ads. Awake subscribes to MoPub events, then configures and starts the SDK, and the init callback
 * sets the flag that IsReady returns. Load calls go through NewReq, which stamps a request time
 * for each ad unit and drops repeats within five seconds; the loaded and failed callbacks clear
 * that stamp. Rewarded units that finish loading stay in loadList until they are shown. Public
 * methods given a null adUnit use the first id of the matching MoPubAdUnit array.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameAD : MonoBehaviour {
	/// <summary>
	/// Set only by the init callback and never cleared in this class; being static, it is shared by
	/// every instance.
	/// </summary>
	static bool isReadyMoPub = false;

	/// <summary>
	/// Pending load requests, mapping each ad unit id to the Time.time at which its request was
	/// sent.
	/// </summary>
	static Dictionary<string, float> loadingDic = new Dictionary<string, float> ();
	/// <summary>
	/// Rewarded units that reported loaded and have not been shown since, kept without duplicates.
	/// </summary>
	static List<string> loadList = new List<string> ();
	static float loadTimeout = 5f;
	private void Awake ()
	{
		MoPubManager.OnSdkInitializedEvent += MoPubManager_OnSdkInitializedEvent;
		MoPubManager.OnAdLoadedEvent += MoPubManager_OnAdLoadedEvent;
		MoPubManager.OnAdFailedEvent += MoPubManager_OnAdFailedEvent;
		MoPubManager.OnInterstitialLoadedEvent += MoPubManager_OnInterstitialLoadedEvent;
		MoPubManager.OnInterstitialFailedEvent += MoPubManager_OnInterstitialFailedEvent;
		MoPubManager.OnRewardedVideoLoadedEvent += MoPubManager_OnRewardedVideoLoadedEvent;
		MoPubManager.OnRewardedVideoFailedEvent += MoPubManager_OnRewardedVideoFailedEvent;
		InitSDK ();
	}

	void InitSDK ()
	{
		// Throws if BannerAdUnits is empty; the configuration takes the first banner id.
		var bannerAdUnit = MoPubAdUnit.BannerAdUnits [0];
		var sdkConfiguration = new MoPubBase.SdkConfiguration ();
		sdkConfiguration.AdUnitId = bannerAdUnit;
		sdkConfiguration.AdvancedBidders = new MoPubBase.AdvancedBidder[] { };
		sdkConfiguration.NetworksToInit = new[]
		{
			MoPubBase.RewardedNetwork.Unity, MoPubBase.RewardedNetwork.Facebook, MoPubBase.RewardedNetwork.AdMob, MoPubBase.RewardedNetwork.AppLovin
		};
		// AdMob's npa extra is set to 1, which asks for non-personalized ads.
		sdkConfiguration.MediationSettings =
		new[]
		{
				new MoPubBase.MediationSetting.AdMob
				{
					{"npa", "1"}
				}
		};
		MoPubAndroid.InitializeSdk (sdkConfiguration);

		MoPubAndroid.LoadBannerPluginsForAdUnits (MoPubAdUnit.BannerAdUnits);
		MoPubAndroid.LoadInterstitialPluginsForAdUnits (MoPubAdUnit.InterstitialAdUnits);
		MoPubAndroid.LoadRewardedVideoPluginsForAdUnits (MoPubAdUnit.RewardedVideoAdUnits);
		MoPubAndroid.LoadRewardedVideoPluginsForAdUnits (MoPubAdUnit.RewardedRichMediaAdUnits);
	}

	private void MoPubManager_OnSdkInitializedEvent (string obj)
	{
		isReadyMoPub = true;
	}

	private void MoPubManager_OnAdFailedEvent (string arg1, string arg2)
	{
	}

	private void MoPubManager_OnAdLoadedEvent (string arg1, float arg2)
	{
	}

	/// <summary>
	/// Clearing the stamp lets the next load for this unit go out at once, instead of waiting until
	/// the timeout has passed.
	/// </summary>
	private void MoPubManager_OnInterstitialLoadedEvent (string adUnit)
	{
		DeleteReq (adUnit);
	}

	private void MoPubManager_OnInterstitialFailedEvent (string adUnit, string arg2)
	{
		DeleteReq (adUnit);
	}

	private void MoPubManager_OnRewardedVideoLoadedEvent (string adUnit)
	{
		if (!loadList.Contains (adUnit)) {
			loadList.Add (adUnit);
		}

		DeleteReq (adUnit);
	}

	private void MoPubManager_OnRewardedVideoFailedEvent (string adUnit, string arg2)
	{
		DeleteReq (adUnit);
	}

	/// <summary>
	/// Returns whether a load may be sent, and restamps the unit when it may. Example: a unit
	/// stamped at 10.0 s and called at 13.0 s gives 3 ≤ 5, so it returns false; called at 15.5 s it
	/// gives 5.5 &gt; 5, so it restamps and returns true.
	/// </summary>
	static bool NewReq (string unitId)
	{
		if (loadingDic.ContainsKey (unitId)) {
			float time = loadingDic [unitId];
			float deltaTime = Time.time - time;
			// The test is strictly greater, so a call at exactly five seconds is still blocked.
			if (deltaTime > loadTimeout) {
				loadingDic [unitId] = Time.time;
				return true;
			} else {
				return false;
			}
		} else {
			loadingDic.Add (unitId, Time.time);
			return true;
		}
	}

	static void DeleteReq (string unitId)
	{
		if (loadingDic.ContainsKey (unitId)) {
			loadingDic.Remove (unitId);
		}
	}

	public static bool IsReady ()
	{
		return isReadyMoPub;
	}

	public static void CreateBanner (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.BannerAdUnits [0];

		MoPubAndroid.CreateBanner (adUnit, MoPubBase.AdPosition.BottomCenter);

	}

	public static void DestroyBanner (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.BannerAdUnits [0];

		MoPubAndroid.DestroyBanner (adUnit);
	}

	public static void ShowBanner (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.BannerAdUnits [0];

		MoPubAndroid.ShowBanner (adUnit, true);
	}

	public static void HideBanner (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.BannerAdUnits [0];

		MoPubAndroid.ShowBanner (adUnit, false);
	}

	public static void LoadInterInterstitial (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.InterstitialAdUnits [0];

		if (NewReq(adUnit))
		{
			MoPubAndroid.RequestInterstitialAd(adUnit, string.Empty, string.Empty);
		}
	}

	public static void ShowInterInterstitial (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.InterstitialAdUnits [0];
			
		MoPubAndroid.ShowInterstitialAd (adUnit);
	}

	public static void LoadRewardedVideo (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.RewardedVideoAdUnits [0];

		if (NewReq(adUnit))
		{
			MoPubAndroid.RequestRewardedVideo (adUnit);
		}
	}	

	public static void ShowRewardedVideo (string adUnit = null)
	{
		if (adUnit == null)
			adUnit = MoPubAdUnit.RewardedVideoAdUnits [0];

		// The unit is removed before the show call, so IsLoadRewardedVideo stays false until
		// another load completes, even if this show fails.
		if (loadList.Contains (adUnit)) {
			loadList.Remove (adUnit);
		}

		MoPubAndroid.ShowRewardedVideo (adUnit);
	}

	public static bool IsLoadRewardedVideo (string adUnit = null)
	{
		// In the editor this returns true for any unit, whether or not anything has loaded.
		if (Application.isEditor)
			return true;
		if (adUnit == null)
			adUnit = MoPubAdUnit.RewardedVideoAdUnits [0];
		
		return loadList.Contains (adUnit);
	}
}
