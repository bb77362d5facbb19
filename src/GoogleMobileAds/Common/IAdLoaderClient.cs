using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
  /// <summary>
  /// User by the SDK to interact with an ad loader client.
  /// </summary>
  public interface IAdLoaderClient
  {
    /// <summary>
    /// Occurs when the ad fails to load.
    /// </summary>
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

    /// <summary>
    /// Occurs when a CustomNativeTemplateAd is received.
    /// </summary>
    event EventHandler<CustomNativeEventArgs>
      OnCustomNativeTemplateAdLoaded;

    /// <summary>
    /// Loads an ad.
    /// </summary>
    void LoadAd(AdRequest request);
  }
}
