namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad type.
    /// </summary>
    public enum NativeAdType
    {
       /// <summary>
       /// The only member, so the default value is CustomTemplate.
       /// </summary>
       CustomTemplate
    };
}
