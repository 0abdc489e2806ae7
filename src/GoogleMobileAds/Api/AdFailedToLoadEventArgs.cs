using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the event arguments used in AdFailedToLoad event.
    /// This class provides the description of the error.
    /// </summary>
    public class AdFailedToLoadEventArgs : EventArgs
    {
        /// <summary>
        /// This holds only plain text. The arguments carry no separate error code.
        /// </summary>
        public string Message { get; set; }
    }
}
