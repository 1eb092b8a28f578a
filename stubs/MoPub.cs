// Stand-in for the MoPub ads package: no ad network. It keeps the ad units that the game
// registers, answers each ad request on a later frame (loaded for a registered unit, failed for
// another), shows only what has loaded, and prints what it does. In the editor the Android
// plug-in does not run, so no ad loads there.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class MoPubManager
{
    public static Action<string> OnSdkInitializedEvent;
    public static Action<string, float> OnAdLoadedEvent;
    public static Action<string, string> OnAdFailedEvent;
    public static Action<string> OnInterstitialLoadedEvent;
    public static Action<string, string> OnInterstitialFailedEvent;
    public static Action<string> OnRewardedVideoLoadedEvent;
    public static Action<string, string> OnRewardedVideoFailedEvent;
    public static Action<string> OnRewardedVideoShownEvent;
    public static Action<string, string, float> OnRewardedVideoReceivedRewardEvent;
    public static Action<string> OnRewardedVideoClosedEvent;
}

public class MoPubBase
{
    public enum AdPosition { BottomCenter }
    public enum RewardedNetwork { Unity, Facebook, AdMob, AppLovin }

    public class AdvancedBidder
    {
    }

    public class MediationSetting : Dictionary<string, object>
    {
        public class AdMob : MediationSetting
        {
        }
    }

    public class SdkConfiguration
    {
        public string AdUnitId;
        public AdvancedBidder[] AdvancedBidders;
        public RewardedNetwork[] NetworksToInit;
        public MediationSetting[] MediationSettings;
    }
}

public class MoPubAndroid : MoPubBase
{
    static readonly HashSet<string> units = new HashSet<string>(), loaded = new HashSet<string>();
    static readonly Dictionary<string, string> banners = new Dictionary<string, string>();

    internal static void Reset()
    {
        units.Clear();
        loaded.Clear();
        banners.Clear();
    }

    public static void InitializeSdk(SdkConfiguration sdkConfiguration)
    {
        Debug.Log("MoPub: SDK initialized for " + sdkConfiguration.AdUnitId);
        // The event fires inside the call; the real SDK reports initialization later, once its
        // native side has started.
        MoPubManager.OnSdkInitializedEvent?.Invoke(sdkConfiguration.AdUnitId);
    }

    public static void LoadBannerPluginsForAdUnits(string[] adUnitIds) => units.UnionWith(adUnitIds);
    public static void LoadInterstitialPluginsForAdUnits(string[] adUnitIds) => units.UnionWith(adUnitIds);
    public static void LoadRewardedVideoPluginsForAdUnits(string[] adUnitIds) => units.UnionWith(adUnitIds);

    static void Banner(string adUnitId, string state)
    {
        banners[adUnitId] = state;
        Debug.Log("MoPub: banner " + adUnitId + " " + state);
    }

    public static void CreateBanner(string adUnitId, AdPosition position) => Banner(adUnitId, "shown at " + position);

    public static void ShowBanner(string adUnitId, bool shouldShow)
    {
        if (banners.ContainsKey(adUnitId)) Banner(adUnitId, shouldShow ? "shown" : "hidden");
    }

    public static void DestroyBanner(string adUnitId)
    {
        if (banners.Remove(adUnitId)) Debug.Log("MoPub: banner " + adUnitId + " destroyed");
    }

    static void Request(string adUnitId, string kind, Action onLoaded, Action<string> onFailed)
    {
        Debug.Log("MoPub: " + kind + " " + adUnitId + " requested");
        if (Application.isEditor) return;
        Engine.nextFrame.Add(() => {
            if (units.Contains(adUnitId)) {
                loaded.Add(adUnitId);
                Debug.Log("MoPub: " + kind + " " + adUnitId + " loaded");
                onLoaded();
            } else {
                Debug.Log("MoPub: " + kind + " " + adUnitId + " failed");
                onFailed("unknown ad unit");
            }
        });
    }

    public static void RequestInterstitialAd(string adUnitId, string keywords, string userDataKeywords) =>
        Request(adUnitId, "interstitial", () => MoPubManager.OnInterstitialLoadedEvent?.Invoke(adUnitId),
            error => MoPubManager.OnInterstitialFailedEvent?.Invoke(adUnitId, error));

    public static void RequestRewardedVideo(string adUnitId) =>
        Request(adUnitId, "rewarded video", () => MoPubManager.OnRewardedVideoLoadedEvent?.Invoke(adUnitId),
            error => MoPubManager.OnRewardedVideoFailedEvent?.Invoke(adUnitId, error));

    public static void ShowInterstitialAd(string adUnitId)
    {
        // No event is fired. The real package reports a shown and a dismissed interstitial through
        // MoPubManager events, and those events are not declared in this stub.
        if (loaded.Remove(adUnitId)) Debug.Log("MoPub: interstitial " + adUnitId + " shown");
    }

    /// <summary>A loaded video plays through: shown, reward, closed.</summary>
    public static void ShowRewardedVideo(string adUnitId)
    {
        if (!loaded.Remove(adUnitId)) return;
        Debug.Log("MoPub: rewarded video " + adUnitId + " shown");
        MoPubManager.OnRewardedVideoShownEvent?.Invoke(adUnitId);
        // The reward label and amount are fixed here; the real package passes what the ad unit is
        // set up to give.
        MoPubManager.OnRewardedVideoReceivedRewardEvent?.Invoke(adUnitId, "reward", 1);
        MoPubManager.OnRewardedVideoClosedEvent?.Invoke(adUnitId);
    }
}
