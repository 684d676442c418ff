/*
 * Native ad formats, of which only custom template is defined.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    };
}
