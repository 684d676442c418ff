using UnityEngine;

/// <summary>
/// The ad settings that NewAdmob reads: which ads are on, the app and ad unit ids, and the object
/// that hears the rewarded callback.
/// </summary>
[System.Serializable]
public class AdmobInfoHolder
{
    public bool AdmobAds;
    public bool BannerAds;
    public bool InterstitialAds;
    public bool RewardBasedVideo;
    public string AppID;
    public string BannerID;
    public string InterstitialID;
    public string RewardVideoID;
    public GameObject CallBackListener;
}
