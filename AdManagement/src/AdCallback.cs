using System;

namespace AdManagement
{
    /// <summary>
    /// News from an ad service for the manager's client.
    /// </summary>
    public class AdCallback : EventArgs
    {
        public enum EventType
        {
            /// <summary>
            /// The status of an ad changed.
            /// </summary>
            AdEvent,

            /// <summary>
            /// The embedded promo finished loading, or failed to; its data can then be fetched.
            /// </summary>
            OnPromoCached,
        }

        public AdServiceID adService;
        public AdType adType;
        public EventType eventType;
        public AdStatus adStatus;
        /// <summary>
        /// The reward item the ad was shown for, if any.
        /// </summary>
        public string adKey;

        public AdCallback(AdServiceID adService, AdType adType, EventType eventType, AdStatus adStatus, string adKey)
        {
            this.adService = adService;
            this.adType = adType;
            this.eventType = eventType;
            this.adStatus = adStatus;
            this.adKey = adKey;
        }
    }
}
