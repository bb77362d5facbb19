namespace GoogleMobileAds.Api
{
  /// <summary>
  /// A 'Gender' contains "male" and "female" types to be used when building an AdRequest.
  /// </summary>
  public enum Gender
  {
    /// <summary>
    /// Unknown is 0, so a default Gender value means unspecified.
    /// </summary>
    Unknown = 0,
    Male = 1,
    Female = 2,
  }
}
