/*
 * Platform SDK setup: initialize with an app ID, and set app audio volume or mute.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    public interface IMobileAdsClient
    {
        void Initialize(string appId);
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
    }
}
