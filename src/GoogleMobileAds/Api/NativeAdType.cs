namespace GoogleMobileAds.Api
{
  /// <summary>
  /// An enum provided to define the native ad type.
  /// </summary>
  public enum NativeAdType
  {
    /// <summary>
    /// This is the only type, so a default NativeAdType is CustomTemplate.
    /// </summary>
    CustomTemplate = 0,
  }
}
