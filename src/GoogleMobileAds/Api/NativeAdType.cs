namespace GoogleMobileAds.Api
{
    // Specify the types of native ads to load.
    public enum NativeAdType
    {
        // Return native custom template ad.
        CustomTemplate,
    }
}
