using System;

namespace PurchaseManagement
{
    /// <summary>
    /// Id enum for the different purchase services. Bit operations can be performed on this enum.
    /// </summary>
    [Flags]
    public enum PurchaseServiceId
    {
        /// <summary>
        /// No purchase service specified. Can be used for comparison purposes.
        /// </summary>
        None = 0,

        /// <summary>
        /// Fortumo purchase service. Specified Fortumo as the purchase store.
        /// </summary>
        Fortumo = 1 << 0,

        /// <summary>
        /// Google Play purchase service. Specifies Google Play as the purchase store.
        /// </summary>
        GooglePlay = 1 << 1,

        /// <summary>
        /// Apple iOS store purchase service. Specified iOS store as the purchase store. 
        /// </summary>
        IOSAppStore = 1 << 2,

        /// <summary>
        /// Purchase service for Windows Phone. Specified Windows Phone store as the purchase store.
        /// </summary>
        WPStore = 1 << 3,

        /// <summary>
        /// All purchase services as one flag.
        /// </summary>
        All = 0xFF,
    }
}
