/*
 * Routes interstitial and rewarded-video requests across named ad networks. Initialize registers
 * the network objects by name, chooses an ordered list of names for each ad type, and initializes
 * each listed network that is registered. The ready and show methods walk that list in order and
 * stop at the first network that answers true. When a list came from the defaults, a network that
 * shows an ad moves to the end, so the next request tries the others first. Every public call
 * returns false or does nothing until Initialize has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EzAds
{
	public const bool debugInEditor = true;

	public static bool initialized = false;

	/// <summary>
	/// Sole list used in the editor, so only the dummy network is consulted there, whatever the
	/// caller passed.
	/// </summary>
	private static readonly string[] dummySources = new string[] { "dummy" };
	/// <summary>
	/// Fallback order used when the caller's list is null, empty or starts with an empty name.
	/// </summary>
	private static readonly string[] defaultSources = new string[] { "admob", "unity", "vungle" };
	private static Dictionary<string, AdSource> adSources;
	/// <summary>
	/// Mutable order of network names tried for each ad type; the show methods reorder it in place
	/// when polling is on.
	/// </summary>
	private static List<string> interstitialSources;
	private static List<string> rewardedVideoSources;
	private static HashSet<string> totalSources;

	/// <summary>
	/// Set only when the defaults were taken; enables moving the network that just showed to the
	/// back of its list.
	/// </summary>
	private static bool interstitialSourcesPolling = false;
	private static bool rewardedVideoSourcesPolling = false;

	public static void Initialize(string[] interstitialSources, string[] rewardedVideoSources)
	{
		Debug.Log("EzAds Initializing...");
		// Only the first entry is checked, so a list of "" and "unity" still falls back to the
		// defaults.
		if (interstitialSources == null || interstitialSources.Length == 0 || string.IsNullOrEmpty(interstitialSources[0]))
		{
			interstitialSources = EzAds.defaultSources;
			interstitialSourcesPolling = true;
		}
		if (rewardedVideoSources == null || rewardedVideoSources.Length == 0 || string.IsNullOrEmpty(rewardedVideoSources[0]))
		{
			rewardedVideoSources = EzAds.defaultSources;
			rewardedVideoSourcesPolling = true;
		}

		adSources = new Dictionary<string, AdSource>();

		// In the editor the caller's lists are ignored; the polling flags set above still apply,
		// but rotating a one-name list changes nothing.
		if (Application.isEditor) {
			AddSource(DummySource.instance);
			EzAds.interstitialSources = new List<string>(dummySources);
			EzAds.rewardedVideoSources = new List<string>(dummySources);
		} else {
			AddSource(AdMobSource.instance);
			AddSource(UnityAdsSource.instance);
			AddSource(VungleSource.instance);
			EzAds.interstitialSources = new List<string>(interstitialSources);
			EzAds.rewardedVideoSources = new List<string>(rewardedVideoSources);
		}

		// Built from the lists in use; each name appears once so its network is initialized
		// once.
		totalSources = new HashSet<string>();
		foreach (var s in EzAds.interstitialSources)
		{
			if (!totalSources.Contains(s))
			{
				totalSources.Add(s);
			}
		}
		foreach (var s in EzAds.rewardedVideoSources)
		{
			if (!totalSources.Contains(s))
			{
				totalSources.Add(s);
			}
		}

		// A name with no registered network, such as a misspelt one, is skipped here and in every
		// later lookup.
		foreach (var s in totalSources)
		{
			if (adSources.ContainsKey(s) && adSources[s] != null)
			{
				adSources[s].Initialize();
			}
		}

		// Set last, so the flag stays false if anything above throws.
		initialized = true;
	}

	private static void AddSource(AdSource source)
	{
		// The first registration of a name wins; a later source with the same name is ignored.
		if (!adSources.ContainsKey(source.name))
		{
			Debug.Log("add global ad source: " + source.name);
			adSources.Add(source.name, source);
		}
	}

	public static bool IsInterstitialReady()
	{
		if (!initialized)
		{
			return false;
		}

		foreach (var source in EzAds.interstitialSources)
		{
			if (adSources.ContainsKey(source) && adSources[source] != null)
			{
				if (adSources[source].IsInterstitialReady())
				{
					return true;
				}
			}
		}

		return false;
	}

	public static bool ShowInterstitial(Action onClose = null)
	{
		if (!initialized)
		{
			return false;
		}

		// Logged on every call past the initialized check, before it is known whether any network
		// can show.
		EzAnalytics.LogEvent("Ads", "Interstitial", "Check");

		var sources = string.Empty;
		foreach (var source in EzAds.interstitialSources)
		{
			sources += source + ",";
		}
		Debug.Log("ShowInterstitial: " + sources.TrimEnd(','));

		// The first network in list order whose ShowInterstitial returns true wins; onClose is
		// passed to each network tried.
		foreach (var source in EzAds.interstitialSources)
		{
			if (adSources.ContainsKey(source) && adSources[source] != null)
			{
				if (adSources[source].ShowInterstitial(onClose))
				{
					EzAnalytics.LogEvent("Ads", "Interstitial", "Show");
					// Rotation example: with admob, unity, vungle and unity showing, the order
					// becomes admob, vungle, unity. The return right after ends the foreach, so
					// changing the list here does not disturb enumeration.
					if (EzAds.interstitialSourcesPolling)
					{
						EzAds.interstitialSources.Remove(source);
						EzAds.interstitialSources.Add(source);
					}
					return true;
				}
			}
		}

		return false;
	}

	public static bool IsRewardedVideoReady()
	{
		if (!initialized)
		{
			return false;
		}

		foreach (var source in EzAds.rewardedVideoSources)
		{
			if (adSources.ContainsKey(source) && adSources[source] != null)
			{
				if (adSources[source].IsRewardedVideoReady())
				{
					return true;
				}
			}
		}

		return false;
	}

	public static bool ShowRewardedVideo(Action onRewarded, Action onCanceled = null)
	{
		if (!initialized)
		{
			return false;
		}

		EzAnalytics.LogEvent("Ads", "RewardedVideo", "Check");
		
		var sources = string.Empty;
		foreach (var source in EzAds.rewardedVideoSources)
		{
			sources += source + ",";
		}
		Debug.Log("ShowRewardedVideo: " + sources.TrimEnd(','));

		// Same first-wins walk and rotation as ShowInterstitial, applied to the rewarded-video
		// list.
		foreach (var source in EzAds.rewardedVideoSources)
		{
			if (adSources.ContainsKey(source) && adSources[source] != null)
			{
				if (adSources[source].ShowRewardedVideo(onRewarded, onCanceled))
				{
					EzAnalytics.LogEvent("Ads", "RewardedVideo", "Show");
					if (EzAds.rewardedVideoSourcesPolling)
					{
						EzAds.rewardedVideoSources.Remove(source);
						EzAds.rewardedVideoSources.Add(source);
					}
					return true;
				}
			}
		}

		return false;
	}

	public static void OnPause()
	{
		if (!initialized)
		{
			return;
		}
		// Uses the deduplicated set, so a network listed for both ad types is paused only once.
		foreach (var source in totalSources)
		{
			if (adSources.ContainsKey(source) && adSources[source] != null)
			{
				adSources[source].OnPause();
			}
		}
	}

	public static void OnResume()
	{
		if (!initialized)
		{
			return;
		}
		foreach (var source in totalSources)
		{
			if (adSources.ContainsKey(source) && adSources[source] != null)
			{
				adSources[source].OnResume();
			}
		}
	}
}
