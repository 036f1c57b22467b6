// Plain stand-in for AdColony, the video ad service: every zone given to Configure has a video;
// showing one reports started, then finished, and a rewarded one then its reward. No video plays.
using System.Collections.Generic;

public static class AdColony {
	public delegate void VideoStartedDelegate ();
	public delegate void VideoFinishedDelegate (bool ad_was_shown);
	public delegate void V4VCResultDelegate (bool success, string name, int amount);
	public delegate void AdAvailabilityChangeDelegate (bool available, string zone_id);

	public static VideoStartedDelegate OnVideoStarted;
	public static VideoFinishedDelegate OnVideoFinished;
	public static V4VCResultDelegate OnV4VCResult;
	public static AdAvailabilityChangeDelegate OnAdAvailabilityChange;

	static readonly List<string> zones = new List<string>();

	/// <summary>
	/// What a rewarded video in any zone pays.
	/// </summary>
	const int rewardAmount = 1;

	public static void Configure (string version, string appId, params string[] zoneIds) {
		zones.Clear();
		zones.AddRange(zoneIds);
	}

	public static bool IsVideoAvailable () {
		return zones.Count > 0;
	}

	public static bool IsVideoAvailable (string zone) {
		return zones.Contains(zone);
	}

	public static bool IsV4VCAvailable () {
		return zones.Count > 0;
	}

	public static bool IsV4VCAvailable (string zone) {
		return zones.Contains(zone);
	}

	public static int GetV4VCAmount (string zone) {
		return zones.Contains(zone) ? rewardAmount : 0;
	}

	public static bool ShowVideoAd (string zone) {
		if (!zones.Contains(zone)) {
			return false;
		}
		if (OnVideoStarted != null) {
			OnVideoStarted();
		}
		if (OnVideoFinished != null) {
			OnVideoFinished(true);
		}
		return true;
	}

	public static bool ShowV4VC (bool popup, string zone) {
		if (!ShowVideoAd(zone)) {
			return false;
		}
		if (OnV4VCResult != null) {
			OnV4VCResult(true, zone, GetV4VCAmount(zone));
		}
		return true;
	}

	internal static void Reset () {
		zones.Clear();
		OnVideoStarted = null;
		OnVideoFinished = null;
		OnV4VCResult = null;
		OnAdAvailabilityChange = null;
	}
}
