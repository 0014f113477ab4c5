namespace GoogleMobileAds.Common {
    /// <summary>
    /// Listener for ad events.
    /// </summary>
    internal interface IAdListener {
        /// <summary>
        /// Called when an ad is loaded.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad fails to load.
        /// </summary>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when an ad opens an overlay that covers the screen.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when an ad is removing the overlay that covers the screen.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when an ad removed the overlay that covers the screen.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when an ad is about to return to the application.
        /// </summary>
        void FireAdLeftApplication();
    }
}
