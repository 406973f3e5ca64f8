using System;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Starts the ad service, shows an interstitial on the complete, fail and back-to-menu screens, and
/// shows the rewarded ad, handing back whether it was watched to the end.
/// </summary>
public class AdInitializer : MonoBehaviour {
	public string gameId;
	const string rewardedZoneId = "rewardedVideo";

	void Start () {
		Advertisement.Initialize(gameId);
	}

	public static void ShowUnityAdIncentivized (Action<bool> onFinished) {
		if(!Advertisement.IsReady(rewardedZoneId))
		{
			onFinished(false);
			return;
		}
		Advertisement.Show(rewardedZoneId, new ShowOptions { resultCallback = result => onFinished(result == ShowResult.Finished) });
	}

	void ShowInterstitial () {
		// A null zone is the default interstitial zone.
		if(Advertisement.IsReady(null))
			Advertisement.Show(null);
	}

	void ShowGameCompleteScreenAddNonStatic () {
		ShowInterstitial();
	}

	void ShowGameFaillScreenAddNonStatic () {
		ShowInterstitial();
	}

	void ShowBackToMainMenuScreenAddNonStatic () {
		ShowInterstitial();
	}
}
