namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions that Google Mobile Ads can place a banner Ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Places the Ad at the top of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Places the Ad at the bottom of the screen.
        /// </summary>
        Bottom
    }
}
