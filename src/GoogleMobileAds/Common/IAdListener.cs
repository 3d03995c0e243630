namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for receiving ad event notifications.
    /// </summary>
    internal interface IAdListener
    {
        /// <summary>
        /// Called when an ad is successfully received and loaded into the App.
        /// </summary>
        void FireAdLoaded();

        /// <summary>
        /// Called when an ad request failed.
        /// </summary>
        /// <param name="message">Message.</param>
        void FireAdFailedToLoad(string message);

        /// <summary>
        /// Called when the ad is displayed and in focus in the App.
        /// </summary>
        void FireAdOpened();

        /// <summary>
        /// Called when the ad is about to close.
        /// </summary>
        void FireAdClosing();

        /// <summary>
        /// Called when the ad has been closed.
        /// </summary>
        void FireAdClosed();

        /// <summary>
        /// Called when the user is about to leave the app.
        /// </summary>
        void FireAdLeftApplication();
    }
}
