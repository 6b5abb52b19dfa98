namespace PurchaseManagement
{
    /// <summary>
    /// Specifies the status of the purchase product.
    /// </summary>
    public enum PurchaseStatus
    {
        /// <summary>
        /// Specifies that the product is not recognized. 
        /// </summary>
        /// <remarks>Request for the product data has to be made.</remarks>
        Unrecognized,

        /// <summary>
        /// Specifies that the product wasn't yet purchased but the product ID was used for request for data at least once.
        /// </summary>
        NotPurchased,

        /// <summary>
        /// Specifies that the product was already purchased.
        /// </summary>
        Purchased,

        /// <summary>
        /// Specifies that the a data request for this product has been made.
        /// </summary>
        ProductDataRequested,

        /// <summary>
        /// Specifies that a purchase request for this product has been made.
        /// </summary>
        PurchaseRequested,

        /// <summary>
        /// Specifies that a consumable product was bought and is waiting to be consumed.
        /// </summary>
        PurchaseConsumable,
    }
}
