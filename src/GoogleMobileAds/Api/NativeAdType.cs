namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The only native ad kind this API names.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>Represents a Custom Template.</summary>
        CustomTemplate,
    }


}
