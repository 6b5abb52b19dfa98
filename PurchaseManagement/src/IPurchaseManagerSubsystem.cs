namespace PurchaseManagement
{
    /// <summary>
    /// Purchase Manger call back interface to the purchase components.
    /// </summary>
    public interface IPurchaseManagerSubsystem
    {
        /// <summary>
        /// Product data was received.
        /// </summary>
        /// <param name="productID">Product Id of the product.</param>
        /// <param name="title">Title of the product.</param>
        /// <param name="description">Description of the product.</param>
        /// <param name="price">Price of the product.</param>
        /// <param name="type">Type of the product.</param>
        /// <param name="storeID">Store Id of the purchase store.</param>
        void ProductDataReceived(string productID, string title, string description, string price,
                                 PurchaseType type, PurchaseServiceId storeID);

        /// <summary>
        /// Request for the product data failed.
        /// </summary>
        /// <param name="productID">Product ID of the requested product.</param>
        /// <param name="storeID">Store Id of the store for which the request is made.</param>
        void ProductDataFailed(string productID, PurchaseServiceId storeID);

        /// <summary>
        /// Purchase of the product succeeded.
        /// </summary>
        /// <param name="productID">Product ID of the purchased product.</param>
        /// <param name="storeID">Store Id of the store for which the request was made.</param>
        void ProductPurchaseSucceeded(string productID, PurchaseServiceId storeID);

        /// <summary>
        /// Purchase of the product has failed.
        /// </summary>
        /// <param name="productID">Product ID of the requested product.</param>
        /// <param name="errorText">Error text returned by the store.</param>
        /// <param name="storeID">Store Id of the store for which the request was made.</param>
        void ProductPurchaseFailed(string productID, string errorText, PurchaseServiceId storeID);

        /// <summary>
        /// Purchase of the product was cancelled.
        /// </summary>
        /// <param name="productID">Product ID of the product the purchase of which was cancelled.</param>
        /// <param name="storeID">Store Id of the store for which the request was made.</param>
        void ProductPurchaseCancelled(string productID, PurchaseServiceId storeID);

        /// <summary>
        /// Purchase of the product was consumed.
        /// </summary>
        /// <param name="productID">Product ID of the consumed product.</param>
        /// <param name="storeID">Store Id of the store for which the request was made.</param>
        void ProductPurchaseConsumed(string productID, PurchaseServiceId storeID);

        /// <summary>
        /// Purchase of the product was restored.
        /// </summary>
        /// <param name="productID">Product Id of the restored product.</param>
        /// <param name="storeID">Store Id of the store for which the request was made.</param>
        void ProductPurchaseRestored(string productID, PurchaseServiceId storeID);

        /// <summary>
        /// The purchase of the product was refunded.
        /// </summary>
        /// <param name="productID">Product ID of the refunded product.</param>
        /// <param name="storeID">Store Id of the store for which the request was made.</param>
        void ProductPurchaseRefunded(string productID, PurchaseServiceId storeID);

        /// <summary>
        /// Gets the product data for the specified product ID.
        /// </summary>
        /// <param name="productID">Product Id of the product.</param>
        PurchaseProductData GetProductData(string productID);
    }
}
