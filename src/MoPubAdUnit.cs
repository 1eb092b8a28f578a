/*
 * Ad unit id lists for each format; GameAD falls back to index 0 of each, so every array needs at
 * least one entry.
 */
using UnityEngine;

public class MoPubAdUnit
{
	public static readonly string[] BannerAdUnits = new[]
		{"YOUR_BANNER_AD_UNIT_ID"};

	public static readonly string[] InterstitialAdUnits = new[]
		{"YOUR_INTERSTITIAL_AD_UNIT_ID"};

	public static readonly string[] RewardedVideoAdUnits = new[]
		{"YOUR_REWARDED_VIDEO_AD_UNIT_ID"};

	public static readonly string[] RewardedRichMediaAdUnits = new[]
		{"YOUR_REWARDED_RICH_MEDIA_AD_UNIT_ID"};
}
