namespace GoogleMobileAds.Api {
    /// <summary>
    /// Position for GoogleMobileAd.
    /// </summary>
    public enum AdPosition {
        /// <summary>
        /// Implicit values 0 to 5 follow declaration order. Append new members at the end.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight
    }
}
