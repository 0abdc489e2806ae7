using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the event arguments used in the custom native ad clicked event.
    /// </summary>
    public class CustomNativeEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the native ad that this event correlates to.
        /// </summary>
        public CustomNativeTemplateAd nativeAd { get; set; }
    }
}
