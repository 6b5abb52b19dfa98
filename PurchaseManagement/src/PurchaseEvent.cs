namespace PurchaseManagement
{
    /// <summary>
    /// Different types of purchase events that can happen.
    /// </summary>
    /// <remarks>
    /// If purchase data is not in valid state, unrecognized event is returned.
    /// </remarks>
    public enum PurchaseEvent
    {
        /// <summary>
        /// No event.
        /// </summary>
        None = 0,

        /// <summary>
        /// Valid state of the purchase data not found.
        /// </summary>
        Unrecognized,

        /// <summary>
        /// Product data was received.
        /// </summary>
        ProductDataReceived,

        /// <summary>
        /// Product data request has failed.
        /// </summary>
        ProductDataFailed,

        /// <summary>
        /// Purchase of the product was a success.
        /// </summary>
        PurchaseSucceeded,

        /// <summary>
        /// Purchase of the product was cancelled.
        /// </summary>
        PurchaseCancelled,

        /// <summary>
        /// Purchase of the product failed.
        /// </summary>
        PurchaseFailed,

        /// <summary>
        /// Purchase of the product was refunded.
        /// </summary>
        PurchaseRefunded,

        /// <summary>
        /// Purchase of the product was consumed.
        /// </summary>
        PurchaseConsumed,

        /// <summary>
        /// Receipt of the purchase product was sent.
        /// </summary>
        PurchaseReceipt,

        /// <summary>
        /// Restore of the purchased item was a success.
        /// </summary>
        RestoreSucceeded,

        /// <summary>
        /// Restoring the purchases was cancelled.
        /// </summary>
        RestoreCancelled,

        /// <summary>
        /// Restore of the purchase failed.
        /// </summary>
        RestoreFailed,

        /// <summary>
        /// Purchase services not yet available.
        /// </summary>
        ServiceNotAvailable,

        /// <summary>
        /// Purchase services are available.
        /// </summary>
        ServiceAvailable,

        /// <summary>
        /// Checking if purchase services are available.
        /// </summary>
        ServiceCheckingAvailability,

        /// <summary>
        /// A store request got no answer in time.
        /// </summary>
        Timeout,

        /// <summary>
        /// Restoring the purchases has started.
        /// </summary>
        RestoreStarted,

        /// <summary>
        /// Restoring the purchases has ended.
        /// </summary>
        RestoreEnded,
    }
}
