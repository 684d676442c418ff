using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps a single persistent ad manager across scene loads and owns the banner, interstitial and
/// rewarded video objects. Other scripts reach it through the static Admob field.
/// </summary>
public class NewAdmob : MonoBehaviour {

    /// <summary>
    /// This is only assigned once Awake passes the AdmobAds check and the duplicate check. If ads
    /// are off, it stays null and callers such as GameOverPopup will throw.
    /// </summary>
    public static NewAdmob Admob = null;

    //Start Get Just AdmobAll elements//
    public AdmobInfoHolder AdmobInfo;
    /// <summary>
    /// The rewarded callback sends "ReceiveReward" to this object, so the object needs a component
    /// with that method, such as GameController.
    /// </summary>
    public GameObject RewardCallBackListener;
    private bool AdmobCached = false;

    //END just Get AdmobAll Elements//
    private static NewAdmob singleton;
    private static NewAdmob Singleton
    {
        get
        {
            return singleton;
        }
    }
    
    public void Restart() {
    Application.LoadLevel(Application.loadedLevel);
    }
    

    /// <summary>
    /// The reward video instance is fetched before the AdmobAds check, so the field is set even on
    /// an instance that is about to be destroyed.
    /// </summary>
    void Awake()
    {
        rewardBasedVideo = RewardBasedVideoAd.Instance;

        if (!AdmobInfo.AdmobAds) {
            Destroy(this);
            Destroy(gameObject);
            
            return;
        }
        // A later copy of this object, for example after a scene reload, destroys itself so the
        // first instance keeps its ads and event handlers.
        if (singleton != null && singleton != this)
        {
            Destroy(gameObject);
            return;
        }

        singleton = this;
        DontDestroyOnLoad(gameObject);
        Admob = this;
        AdmobCached = true;
        MobileAds.Initialize(AdmobInfo.AppID);
		// Ads are only created and requested when Awake runs within the first 15 seconds of real
		// time since startup. An instance created later starts with no banner, interstitial or
		// video request.
		if (Time.realtimeSinceStartup < 15) {
        if (AdmobInfo.BannerAds) {
            Admob.BannerStart(AdmobInfo.BannerID);
        }
        if (AdmobInfo.InterstitialAds) {
            Admob.InterstitialStart(AdmobInfo.InterstitialID);
        }
        if (AdmobInfo.RewardBasedVideo)
        {
            Admob.RequestRewardedVideo(AdmobInfo.RewardVideoID);
            // The listener is copied into the shared info holder, because the reward handler reads
            // it from there and not from this component.
            AdmobInfo.CallBackListener = RewardCallBackListener;
            print(AdmobInfo.CallBackListener.name);
        }
       
		}
    }

    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    //Start Banner code//

    public void BannerStart(string AdUnitId)
    {
        //Call banner code//
        if (Application.platform == RuntimePlatform.Android)
        {
            // The unit id is stored so that reposition, resize and reload calls can rebuild the
            // banner without it being passed again.
            BannerUnitId = AdUnitId;
            BannerCalled = true;

            
            // The banner is built with whatever BannerSize and BannerPosition hold right now.
            // Reposition and resize change those fields first and then call this method.
            BannerAd = new BannerView(AdUnitId, BannerSize, BannerPosition);
            BannerAd.OnAdLoaded += HandleAdLoaded;
            BannerAd.OnAdFailedToLoad += HandleAdFailedToLoad;
            BannerAd.OnAdClosed += HandleAdClosed;

            // Load the banner with the request.
            BannerAd.LoadAd(createAdRequest());
        }
        else {
            print("Banner Start Called");
        }
        //EndCall banner Code//
    }

    public void HandleAdLoaded(object sender, System.EventArgs args)
    {

        BannerCached = true;
    }

    //On Failed TO load banners this method will be called//
    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Handle the ad failed to load event.

        BannerCached = false;

    }

    //On banner close this method will be called//
    public void HandleAdClosed(object sender, System.EventArgs args)
    {
    }

    //Start Reposition NEW BANNER FUNCTIONS START//
    public void RepositionBanner(AdPosition Position)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The old view is destroyed whether it loaded, is still loading or failed to load.
            if (BannerAd != null) {
                BannerAd.Destroy();
            }
            BannerPosition = Position;

            // Load the banner with the request.
            Admob.BannerStart(BannerUnitId);
        }
        else {
            print("RepositionBanner Called");
        }
    }

    //Just Modify Vriable Dont Reposition Banner//
    public void ChangeBannerPosition(AdPosition Position) {
        // This only stores the position. It takes effect the next time BannerStart builds a
        // banner.
        BannerPosition = Position;
    }
    //END Reposition NEW BANNER FUNCTIONS  END//

    //Start RESIZE BANNER//
    public void ResizeBanner(AdSize Size)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (BannerAd != null)
            {
                BannerAd.Destroy();
                
            }
            BannerSize = Size;

            // Load the banner with the request.
            Admob.BannerStart(BannerUnitId);
        }
        else {
            print("ResizeBanner Called");
        }
    }
    //END RESIZE BANNERS//

    //Start HIDE Banners
    public void HideBanner()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // BannerAd is only created on Android by BannerStart, so this call relies on that
            // having run.
            BannerAd.Hide();
        }
        else {
            print("HideBanner Called");
        }
    }

    public void ShowBanner()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            BannerAd.Show();
        }
        else {
            print("ShowBanner Called");
        }
    }

    public void ChangeBannerId(string NewUnitId)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Unlike reposition and resize, this does not overwrite the stored BannerUnitId before
            // rebuilding. BannerStart stores the new id itself.
            if (BannerAd != null) {
                BannerAd.Destroy();
               
            }
            Admob.BannerStart(NewUnitId);
        }
        else {
            print("ChangeBannerId Called");
        }
        
    }

    //endHIDE Banners
    //END Banner Code//

    //Start Interstitial//
    public void InterstitialStart(string AdUnitId)
    {

        //Call Interstitial//
        if (Application.platform == RuntimePlatform.Android)
        {
            // The id is kept so that the failure, close and show paths can request a fresh
            // interstitial.
            InterstitialUnitId = AdUnitId;
            // Create an interstitial.
            Interstitial = new InterstitialAd(AdUnitId);
            Interstitial.OnAdLoaded += HandleInterstitialLoaded;
            Interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
            Interstitial.OnAdOpening += HandleInterstitialOpened;
            Interstitial.OnAdClosed += HandleInterstitialClosed;
                // Load an interstitial ad.
              Interstitial.LoadAd(createAdRequest());
        }
        else {
            print("Interstitial Start Called");
        }
        //END Call Interstitial
    }

    //Another Interstitial Code//
    //Call Back Method//

    // Called when an ad request has successfully loaded.
    public void HandleInterstitialLoaded(object sender, System.EventArgs args)
    {
        InterstitialCached = true;
        // InterstitialAuto is set when a show was asked for before an ad was ready. The ad is then
        // shown as soon as it loads, and the flag is cleared so that only one auto-show happens.
        if (InterstitialAuto)
        {
            InterstitialAuto = false;
            Interstitial.Show();
        }

    }

    //On Failed TO load interstitials this method will be called//
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // Handle the ad failed to load event.

        tries++;
        
        // A failed load immediately requests again with the same id, with no delay or cap. The
        // tries counter is incremented but not read anywhere.
        InterstitialCached = false;
        Interstitial.Destroy();
        InterstitialStart(InterstitialUnitId);

    }

    //show interstitial now this method will be called//
    public void HandleInterstitialOpened(object sender, System.EventArgs args)
    {
        // Once opened, the ad is used up, so it no longer counts as cached.
        InterstitialCached = false;
    }

    //On Interstitial close this method will be called//
    public void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        
        // The exit flag set by ShowExitInterstitial makes closing the ad quit the app instead of
        // loading the next interstitial.
        if (InterstitialExitAd)
        {
            Application.Quit();


        }
        else {
            Interstitial.Destroy();
            Admob.InterstitialStart(InterstitialUnitId);
        }
    }

    //Change Interstitial Ad Unit id or Load Again
    public void ChangeInterstitialId(string NewUnitId)
    {
        if (Interstitial != null)
        {
            Interstitial.Destroy();
            
        }
        Admob.InterstitialStart(NewUnitId);
    }
    //END Change Interstitial Ad Unit id or Load Again//

    //Show ALL INTERSTITIALS HERE//
    public void ShowInterstitial()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Clearing the flag here means that a normal ad shown after an exit ad request does
            // not quit the app on close.
            InterstitialExitAd = false;
            if (Interstitial.IsLoaded())
            {
                Interstitial.Show();
                InterstitialAuto = false;
            }
            else
            {
                // Nothing is ready, so a new request is made and the load handler will show it.
                InterstitialAuto = true;
                Interstitial.Destroy();
                Admob.InterstitialStart(InterstitialUnitId);

            }
        }
        else {
            print("Show Interstitial Called");
        }
    }

    public void ShowExitInterstitial()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The app quits when this ad is closed; see HandleInterstitialClosed.
            InterstitialExitAd = true;
            if (Interstitial.IsLoaded())
            {
                Interstitial.Show();
                InterstitialAuto = false;
            }
            else
            {
                InterstitialAuto = true;
                Interstitial.Destroy();
                Admob.InterstitialStart(InterstitialUnitId);

            }
        }
        else
        {
            print("Exit Ads Called");
        }
    }
    //End Interstitial//

    

    //Start Reward Video Code//
    private void RequestRewardedVideo(string AdUnitId)
    {
        //Request Reward Video//
        if (Application.platform == RuntimePlatform.Android)
        {

            //Request Ad//
            RewardVideoId = AdUnitId;
            AdRequest request = new AdRequest.Builder().Build();
            rewardBasedVideo.LoadAd(request, RewardVideoId);
        }
        else {
            print("Reward Video Start Called");
        }
        //End Request Ad//
    }

    public void ShowRewardVideo()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // If no video is loaded, this call only starts a request and shows nothing. The caller
            // has to call it again later.
            if (rewardBasedVideo.IsLoaded())
            {
                rewardBasedVideo.Show();
            }
            else {
                RequestRewardedVideo(RewardVideoId);
            }
        }
        else {
            print("Show Reward Video Callen");
        }
        
    }

    public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
    {
        RewardVideoCached = true;
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        RewardVideoCached = false;
        // A failed video load requests again at once with the same id, with no delay.
        RequestRewardedVideo(RewardVideoId);
    }

    public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
    {
        RewardVideoCached = false;
        // A watched or dismissed video cannot be reused, so the next one is requested straight
        // away.
        RequestRewardedVideo(RewardVideoId);
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The Reward argument is forwarded to ReceiveReward on the listener. SendMessage logs an
        // error if no component there has that method.
        AdmobInfo.CallBackListener.SendMessage("ReceiveReward", args);
    }

    //End Reward video Code//



    public RewardBasedVideoAd rewardBasedVideo;





    private bool BannerCalled = false;
    private bool BannerCached = false;
    public BannerView BannerAd;

    /// <summary>
    /// Smart banner is the default size until ResizeBanner replaces it.
    /// </summary>
    private AdSize BannerSize = AdSize.SmartBanner;
    private AdPosition BannerPosition;
    private string BannerUnitId = string.Empty;


    //Insterstitial//
    public InterstitialAd Interstitial;
    private bool InterstitialCalled = false;
    private bool InterstitialCached = false;
    private string InterstitialUnitId = string.Empty;
    private bool InterstitialExitAd = false;
    private int tries = 1;
    private bool InterstitialAuto = false;
    //END INTERSTITIAL//

    //REWARD VIDEO//
    private string RewardVideoId;
    private bool RewardVideoCached = false;

    //END REWARD VIDEO//

    //Start Event Code//

    void OnEnable()
    {
        // The interstitial and banner handlers are subscribed where each of those objects is made,
        // in InterstitialStart and BannerStart. The subscriptions are Android-only because the ad
        // objects are only created on Android.
        if (Application.platform == RuntimePlatform.Android) {
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        }
        print("Events Registered");
    }

    void OnDisable()
    {
        // The reward handlers mirror OnEnable so that they are not subscribed twice when the
        // component is re-enabled. The interstitial and banner exist only if their Start methods
        // ran, which a duplicate instance, disabled ads or a late Awake skip.
        if (Application.platform == RuntimePlatform.Android) {
            rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;

            if (Interstitial != null) {
                Interstitial.OnAdLoaded -= HandleInterstitialLoaded;
                Interstitial.OnAdFailedToLoad -= HandleInterstitialFailedToLoad;
                Interstitial.OnAdOpening -= HandleInterstitialOpened;
                Interstitial.OnAdClosed -= HandleInterstitialClosed;
            }

            if (BannerAd != null) {
                BannerAd.OnAdLoaded -= HandleAdLoaded;
                BannerAd.OnAdFailedToLoad -= HandleAdFailedToLoad;
                BannerAd.OnAdClosed -= HandleAdClosed;
            }
        }

        print("Events Unregistered");
    }
    

    //End Event code//
}
