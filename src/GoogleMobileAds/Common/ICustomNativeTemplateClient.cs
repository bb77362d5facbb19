using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
  /// <summary>
  /// Used by the SDK to interact with a custom native template ad client.
  /// </summary>
  public interface ICustomNativeTemplateClient
  {
    string GetTemplateId();

    #region Image asset methods

    /// <summary>
    /// Image and text assets are both looked up by a string key.
    /// </summary>
    byte[] GetImageByteArray(string key);

    #endregion

    #region String asset methods

    List<string> GetAvailableAssetNames();

    string GetText(string key);

    #endregion

    #region Generic methods

    void PerformClick(string assetName);

    void RecordImpression();

    #endregion
  }
}
