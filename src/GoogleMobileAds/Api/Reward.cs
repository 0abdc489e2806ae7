using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Provides rewards to the user.
    /// </summary>
    public class Reward : EventArgs
    {
        /// <summary>
        /// Gets the item type.
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Gets the reward amount.
        /// </summary>
        public double Amount { get; set; }
    }
}
