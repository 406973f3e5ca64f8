using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class UnityAdsRewardedButton : MonoBehaviour {
    public string zoneId;
    public int rewardQty = 250;

    // Use this for initialization
    void Start()
    {
        
    }

    /// <summary>
    /// OnGUI can run several times per frame, so the zoneId check and readiness query repeat on
    /// every pass.
    /// </summary>
    void OnGUI() {
        if (String.IsNullOrEmpty(zoneId))
        {
            zoneId = null; // If not set or empty, use default
        }

        // Show the button 10 pixels from the left, 10 pixels from the top, and 250 pixels wide and 200 pixels tall
        Rect rect = new Rect(10, 10, 250, 200);
        // Label updates live, switching to Show Ad once the zone reports ready.
        string buttonText = Advertisement.IsReady(zoneId) ? "Show Ad" : "Waiting...";

        if (GUI.Button(rect, buttonText))
            AdInitializer.ShowUnityAdIncentivized(result => {
                if (result)
                {
                    Debug.Log("Incentivize User"); // <-- HERE's where you can grant reward
                }
                else
                { // Do Nothing
                }
            });
    }
}
