using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;

namespace PurchaseManagement
{
    /// <summary>
    /// Interface used for purchases describing interaction functionalities of the purchase manager component.
    /// </summary>
    public interface IPurchaseManager
    {
        /// <summary>
        /// Checks if there are any purchase services available.
        /// </summary>
        /// <returns>True if there are any available purchase services.</returns>
        bool IsStoreAvailable();

        /// <summary>
        /// Sets up the specified context for the purchase service. Should be called at the start of the application
        /// and before Start method is called.
        /// </summary>
        /// <param name="context">Specified context. Current context for android.</param>
        void SetupContext(object context);

        /// <summary>
        /// Sets the supported stores that are used for the purchase services.
        /// </summary>
        /// <param name="storeIds">Specifies the store IDs of the stores that are to be used for the purchase service.</param>
        void SetupSupportedStores(PurchaseServiceId storeIds);

        /// <summary>
        /// Setups the base application ID for the fortumo store. The Application ID is specified in http://developers.fortumo.com/paymentwall-mobile/admin-guide/.
        /// </summary>
        /// <param name="appId">FortumoStore Application ID.</param>
        void SetupBaseAppID(string appId);

        /// <summary>
        /// Setups the product ids used for the purchase service.
        /// </summary>
        /// <param name="productIds">List of product ids.</param>
        void SetupProductIDs(List<string> productIds);

        /// <summary>
        /// Setups the specified product data.
        /// </summary>
        /// <remarks>Has to be set before ProductDataReceived event is invoked.</remarks>
        /// <param name="productId">Specifies the product ID.</param>
        /// <param name="type">Specified the type of the product.</param>
        void SetupProductID(string productId, PurchaseType type);

        /// <summary>
        /// Setups the custom event handle for the purchase service.
        /// </summary>
        /// <remarks>Must be set before Start is invoked.</remarks>
        /// <param name="callback">Callback that is to be called.</param>
        void SetupClientEvent(EventHandler<PurchaseProductData> callback);

        /// <summary>
        /// Setups the UI data for the product.
        /// </summary>
        /// <param name="productId">Product Id of the product.</param>
        /// <param name="title">Title of the product.</param>
        /// <param name="description">Description of the product..</param>
        /// <returns>Returns false if product ID is not found.</returns>
        bool SetupProductUIData(string productId, string title, string description);

        /// <summary>
        /// Setups the product price for the specified store. Should be specified in different currencies
        /// used in different countries. If the setup store is not found, this function will with automatically
        /// add the store and setup the price.
        /// </summary>
        /// <param name="productId">Product Id of the product.</param>
        /// <param name="storeID">Store ID of the store.</param>
        /// <param name="price">Price of the product.</param>
        /// <returns>Returns false if product ID is not found.</returns>
        bool SetupProductPrice(string productId, PurchaseServiceId storeID, string price);

        /// <summary>
        /// Setups the license key for the purchase store.
        /// </summary>
        /// <param name="serviceId">Service ID of the purchase store.</param>
        /// <param name="googleLicenceKey">Google license key used for the google license handling.</param>
        /// <param name="orderTable">Order table in which the license key parts should be sorted.</param>
        /// <param name="replacementTable">Replacement string for the Google license key. Can be null.</param>
        void SetupLicenseKey(PurchaseServiceId serviceId, string[] googleLicenceKey, int[] orderTable, Dictionary<string, string> replacementTable );
        /// <summary>
        /// Starts the purchase manager.
        /// </summary>
        /// <remarks>Should be called at the very end.</remarks>
        /// <param name="storeIds">Specifies the store IDs of the stores that are to be used for the purchase service.</param>
        void Start(PurchaseServiceId storeIds);

        /// <summary>
        /// Requests the product data for the specified store IDs.
        /// </summary>
        /// <param name="storeIds">Sotre IDs of the stores for which the request should be placed.</param>
        /// <returns>Returns true if the request can be placed.</returns>
        bool RequestProductUIData(PurchaseServiceId storeIds);

        /// <summary>
        /// Purchases the specified product for the specified store.
        /// </summary>
        /// <param name="productId">Product ID of the product that is to be purchased.</param>
        /// <param name="storeId">Store ID of the store.</param>
        /// <returns>Returns false if the data request can not be placed.</returns>
        bool PurchaseProduct(string productId, PurchaseServiceId storeId);

        /// <summary>
        /// Consumes the purchase from the specified store.
        /// </summary>
        /// <param name="productId">Product ID of the product that is to be consumed.</param>
        /// <param name="storeId">Store ID of the store.</param>
        /// <returns>Returns false if the data request can not be placed.</returns>
        bool ConsumePurchase(string productId, PurchaseServiceId storeId);

        /// <summary>
        /// Restores the purchases from the specified store.
        /// </summary>
        /// <param name="storeIds">Specifies the store IDs of the stores.</param>
        /// <returns>Returns false if the data request can not be placed.</returns>
        bool RestorePurchases(PurchaseServiceId storeIds);

        /// <summary>
        /// Gets the status for the specified product.
        /// </summary>
        /// <param name="productId">Product ID for which the task should be done.</param>
        /// <returns>Returns the status of the product..</returns>
        PurchaseStatus GetProductPurchaseStatus(string productId);

        /// <summary>
        /// Gets a list of product IDs for the specified purchase service.
        /// </summary>
        /// <returns>Returns a list of product IDs.</returns>
        List<string> GetProductIds();

        /// <summary>
        /// Gets the store id of the available stores.
        /// </summary>
        /// <returns>Returns the avaiable stores as a flag.</returns>
        PurchaseServiceId GetAvailableStoreIds();

        /// <summary>
        /// Gets the store id of the available stores.
        /// </summary>
        /// <returns>Returns a list of available stores.</returns>
        List<PurchaseServiceId> GetAvailableStoreIdList();

        /// <summary>
        /// Call this method in the Activity.onStart method to if you are using the billing service.
        /// </summary>
        /// <remarks>This is just informative. You do not need to call this.</remarks>
        void ContextStart();

        /// <summary>
        /// Call this method in the Activity.onStop method to if you are using the billing service.
        /// </summary>
        /// <remarks>This is just informative. You do not need to call this.</remarks>
        void ContextStop();

        /// <summary>
        /// Call this method in the Activity.onDestroy method to if you are using the billing service.
        /// </summary>
        /// <remarks>This is just informative. You do not need to call this.</remarks>
        void ContextDestroy();

        /// <summary>
        /// Callback of the context. Call this method in the Activity.onActivityResult method if you are using the billing service.
        /// </summary>
        /// <remarks>This is just informative. You do not need to call this.</remarks>
        /// <param name="callbackData">The callback data.</param>
        void ContextCallback(ContextCallBackData callbackData);

        /// <summary>
        /// Setups the product data for the Fortumo store.
        /// </summary>
        /// <param name="productID">Product ID of the product.</param>
        /// <param name="serviceID">Fortumo service ID of the product.</param>
        /// <param name="serviceSecret">Fortumo service secret of the product.</param>
        /// <param name="iconID">Resource ID of the product icon.</param>
        void Fortumo_SetupProductData(string productID, string serviceID, string serviceSecret, int iconID);

        /// <summary>
        /// Verifies if the font is capable of displaying the specified string.
        /// </summary>
        /// <remarks>Useful to check if all the text in the UI is displayable.</remarks>
        /// <param name="validateString">String to be tested.</param>
        /// <param name="font">Font that is used to test the string.</param>
        string ValidateFontString(string validateString, SpriteFont font);
        
    }
}
