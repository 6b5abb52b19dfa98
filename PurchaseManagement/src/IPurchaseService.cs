using System.Collections.Generic;

namespace PurchaseManagement
{
    /// <summary>
    /// Purchase service interface for different purchasing services.
    /// </summary>
    public interface IPurchaseService
    {
        /// <summary>
        /// Starts the purchase service.
        /// </summary>
        void Start();

        /// <summary>
        /// Sets up the Base64-encoded RSA public key from the store.
        /// </summary>
        /// <remarks>The key should be specified according to the specifications of the specific storage.</remarks>
        /// <param name="licenseKey">The license key.</param>
        /// <param name="orderTable">Order table in which the license keys should be sorted.</param>
        /// <param name="replacementTable">Replacement table for the license keys.</param>
        void SetupLicenseKey(string[] licenseKey, int[] orderTable, Dictionary<string, string> replacementTable);

        /// <summary>
        /// Setups data request for the purchase data.
        /// </summary>
        /// <param name="productIDList">List of product ids for which the data should be acquired.</param>
        void RequestProductData(List<string> productIDList);

        /// <summary>
        /// Launches the purchase flow for the specified service.
        /// </summary>
        /// <param name="productId">The product ID.</param>
        /// <returns>True if the flow can be started.</returns>
        bool LaunchPurchaseFlow(string productId);

        /// <summary>
        /// Consumes the purchase of the specified product.
        /// </summary>
        /// <param name="productId">The product ID.</param>
        /// <returns>True if the product can be consumed.</returns>
        bool ConsumePurchase(string productId);

        /// <summary>
        /// Restores the purchases.
        /// </summary>
        void RestorePurchases();

        /// <summary>
        /// Gets the status of the service.
        /// </summary>
        /// <returns>Return the event of the purchase service.</returns>
        PurchaseEvent GetStatus();

        /// <summary>
        /// Sets the context of the current object.
        /// </summary>
        /// <param name="context">The context object.</param>
        void SetupContext(object context);

        /// <summary>
        /// Starts the context of the service. 
        /// </summary>
        /// <remarks>Call is not needed</remarks>
        void ContextStart();

        /// <summary>
        /// Stops the context of the service. 
        /// </summary>
        /// <remarks>Call is not needed</remarks>
        void ContextStop();

        /// <summary>
        /// Destroys the context of the service. 
        /// </summary>
        /// <remarks>Call is not needed</remarks>
        void ContextDestroy();

        /// <summary>
        /// Callback of the context.
        /// </summary>
        /// <param name="callbackData">The callback data.</param>
        void ContextCallback(ContextCallBackData callbackData);
    }
}
