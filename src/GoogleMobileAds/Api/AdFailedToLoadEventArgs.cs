namespace GoogleMobileAds.Api
{
    using System;

    /// <summary>
    /// An object passed to ad failed to load delegates when ads are returned or not returned
    /// from AdMob.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// Gets or sets the string description of the failure.
        /// </summary>
        public string Message
        {
            // No checks here; Message stays null unless a client sets it.
            get;
            set;
        }
    }
}
