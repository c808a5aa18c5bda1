// Stand-in for the ConsoliAds SDK (ad mediation): ads are printed, a rewarded video is always available
// and, once shown, rewards the player at once.
using System;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    public static ConsoliAds Instance;
    public static event Action onRewardedVideoAdCompletedEvent;

    public string productName;
    public string bundleVersion;
    public string bundleIdentifier;
    public string supportEmail;
    public string platform;
    public string publisherName;

    void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void ShowInterstitial(int sceneIndex) { Debug.Log("ConsoliAds interstitial " + sceneIndex); }

    public void ShowBanner(int sceneIndex) { Debug.Log("ConsoliAds banner " + sceneIndex); }

    public bool IsRewardedVideoAvailable(int sceneIndex) { return true; }

    public void ShowRewardedVideo(int sceneIndex)
    {
        Debug.Log("ConsoliAds rewarded video " + sceneIndex);
        if (onRewardedVideoAdCompletedEvent != null)
        {
            onRewardedVideoAdCompletedEvent();
        }
    }

    public string RateUsURL() { return "market://details?id=" + bundleIdentifier; }

    public string MoreFunURL() { return "market://search?q=pub:" + publisherName; }
}
