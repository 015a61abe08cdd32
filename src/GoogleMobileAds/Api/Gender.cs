namespace GoogleMobileAds.Api {
  /// <summary>
  /// Represents the birth gender of a user for the purposes of ad targeting.
  /// </summary>
  public enum Gender {
    /// <summary>
    /// Unknown is first, so it is the default value, 0.
    /// </summary>
    Unknown,
    Male,
    Female
  }
}
