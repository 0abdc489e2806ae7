using System.Collections.Generic;

namespace GoogleMobileAds.Api.Mediation
{
    /// <summary>
    /// Contains additional values that can be sent to mediation adapters.
    /// </summary>
    public abstract class MediationExtras
    {
        /// <summary>
        /// Gets the Android class name of the MediationExtrasBuilder used by this MediationExtras.
        /// Subclasses must define this.
        /// </summary>
        public abstract string AndroidMediationExtraBuilderClassName { get; }

        /// <summary>
        /// Gets the iOS class name of the MediationExtrasBuilder used by this MediationExtras.
        /// Subclasses must define this.
        /// </summary>
        public abstract string IOSMediationExtraBuilderClassName { get; }

        public MediationExtras()
        {
            // The dictionary is created here so entries can be added at once. The setter is
            // protected, so outside code can change the contents but can never replace the
            // dictionary.
            Extras = new Dictionary<string, string>();
        }

        /// <summary>
        /// Gets or sets a map that holds the extra values to be passed to the adapter.
        /// </summary>
        public Dictionary<string, string> Extras { get; protected set; }
    }
}
