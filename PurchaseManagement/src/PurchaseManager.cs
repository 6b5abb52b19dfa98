using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Microsoft.Xna.Framework.Graphics;
using PlatformSupport;

namespace PurchaseManagement
{
    /// <summary>
    /// This is the main purchase manager for starting/stopping store services and setting up product data.
    /// It currently only supports a single on-going purchase at a time.
    /// </summary>
    public class PurchaseManager : IPurchaseManager, IPurchaseManagerSubsystem
    {

        private String _baseAppID;
        private List<PurchaseProductData> _productData;
        private event EventHandler<PurchaseProductData> _clientEvent;
        private Dictionary<PurchaseServiceId, IPurchaseService> _storeList;

        private Dictionary<PurchaseServiceId, List<String>> _productDataRequestList = new Dictionary<PurchaseServiceId, List<String>>();


        /// <summary>
        /// Constructor
        /// </summary>
        public PurchaseManager()
        {
            _storeList = new Dictionary<PurchaseServiceId, IPurchaseService>();
            _productData = new List<PurchaseProductData>();

        }

        public void SetupContext(Object context)
        {
        }

        /// <summary>
        /// Setup the purchase services that this game supports
        /// </summary>
        /// <param name="stores">Flags containing supported purchase services</param>
        public void SetupSupportedStores(PurchaseServiceId stores)
        {

            // Always clear the list of services, then we just add the ones we need back in.
            _storeList.Clear();


            // Make a copy of all the possible purchase stores, this way we don't need to add any new ones here.
            var potential_stores = PlatformSupport.EnumHelper.GetValues<PurchaseServiceId>().ToList();

            // Remove none, and all from the list of stores.
            potential_stores.Remove(PurchaseServiceId.None);
            potential_stores.Remove(PurchaseServiceId.All);

            //
            // Look through our potential list of stores and add any to our store list that are set in our supported list
            // The reason we go through the potential list rather than using the supported list of stores is in case we missed
            // any possible stores.
            //
            IPurchaseService store = null;
            foreach (var store_id in PlatformSupport.EnumHelper.GetValues<PurchaseServiceId>())
            {
                if (PlatformSupport.EnumHelper.HasFlag<PurchaseServiceId>(stores, store_id))
                {
                    // This function creates a purchase service and passes in our status return function
                    switch (store_id)
                    {
                        default: break;

                        case PurchaseServiceId.GooglePlay:
                            {
                                store = new PurchaseService_GooglePlay(this.StoreStatusCallback, this);
                            }
                            break;

                      

                    }

                    // If we have a valid store, add it to our list.
                    if (store != null)
                    {
                        _storeList.Add(store_id, store);
                        store = null;
                    }
                }
            }

        }

        /// <summary>
        /// Setup the secret license key for a particular store service.
        /// </summary>
        /// <param name="serviceId">Service we are setting up.</param>
        /// <param name="licenseKey">Key to setup</param>
        public void SetupLicenseKey(PurchaseServiceId serviceId, String[] licenseKey, int[] orderTable, Dictionary<String, String> replacementTable)
        {


            IPurchaseService instance = GetServiceInstance(serviceId);
            if (instance != null)
            {
                instance.SetupLicenseKey(licenseKey, orderTable, replacementTable);
            }
        }

        /// <summary>
        /// Setup Fortumo product data.
        /// </summary>
        /// <param name="productID"></param>
        /// <param name="serviceID"></param>
        /// <param name="serviceSecret"></param>
        /// <param name="iconID"></param>
        public void Fortumo_SetupProductData(String productID, String serviceID, String serviceSecret, Int32 iconID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);
            if (productData != null)
            {
                productData.serviceID = serviceID;
                productData.serviceSecret = serviceSecret;
                productData.iconID = iconID;
            }
        }

        /// <summary>
        /// Setup the Base ID of the Application.
        /// </summary>
        /// <param name="appID"></param>
        public void SetupBaseAppID(String appID)
        {
            _baseAppID = appID;
        }

        /// <summary>
        /// Setup the product IDs that the store system supports
        /// </summary>
        /// <param name="productIDs">List of product IDs</param>
        public void SetupProductIDs(List<String> productIDs)
        {
            foreach (String productID in productIDs)
            {
                PurchaseProductData purchaseProductData = new PurchaseProductData();
                purchaseProductData.productID = productID;
                purchaseProductData.purchaseEvent = PurchaseEvent.None;
                purchaseProductData.purchaseStatus = PurchaseStatus.NotPurchased;
                purchaseProductData.productPrices = new Dictionary<PurchaseServiceId, String>();
                purchaseProductData.purchaseType = PurchaseType.Unknown;

                // Load the previous status of the product from mobile storage
                ReadSavedProductStatus(purchaseProductData);

                _productData.Add(purchaseProductData);

            }

        }

        public void SetupProductID(String productId, PurchaseType purchaseType)
        {


            PurchaseProductData productData = FindPurchaseProductData(productId);

            if (productData != null)
            {
                productData.purchaseType = purchaseType;

            }
            else
            {

                PurchaseProductData purchaseProductData = new PurchaseProductData();

                purchaseProductData.productID = productId;
                purchaseProductData.purchaseEvent = PurchaseEvent.None;
                purchaseProductData.purchaseStatus = PurchaseStatus.NotPurchased;
                purchaseProductData.productPrices = new Dictionary<PurchaseServiceId, String>();
                purchaseProductData.purchaseType = purchaseType;

                // Load the previous status of the product from mobile storage
                ReadSavedProductStatus(purchaseProductData);

                _productData.Add(purchaseProductData);


            }

        }

        public void ReadSavedProductStatus(PurchaseProductData productData)
        {

            if (productData != null)
            {
                if (productData.productID != null)
                {
                    String settingsName = "purchased_" + productData.productID;
                    Boolean ret = PlatformSupport.Settings.ReadSetting<Boolean>(settingsName, false);

                    if (ret == true)
                    {
                        productData.purchaseStatus = PurchaseStatus.Purchased;

                    }
                }
            }
        }

        public void WriteSavedProductStatus(PurchaseProductData productData)
        {
            if (productData != null)
            {
                if (productData.productID != null)
                {
                    String settingsName = "purchased_" + productData.productID;
                    Boolean val = productData.purchaseStatus == PurchaseStatus.Purchased ? true : false;
                    PlatformSupport.Settings.WriteSetting<Boolean>(settingsName, val);
                }
            }
        }

        /// <summary>
        /// Setup the client callback for purchase manager callback events
        /// </summary>
        /// <param name="callback">Callback function when an event needs to be sent out.</param>
        public void SetupClientEvent(EventHandler<PurchaseProductData> callback)
        {

            // Remove our callback if we already have on, we want to make sure we only have 1 at most
            if (_clientEvent != null)
            {
                _clientEvent -= this._clientEvent;
                _clientEvent = null;
            }

            // Subscribe the new callback if we are adding one.
            if (callback != null)
            {
                _clientEvent += callback;
            }
        }

        /// <summary>
        /// Setup product data for the given product.
        /// </summary>
        /// <param name="productID">ID of the product</param>
        /// <param name="title">Title of the product</param>
        /// <param name="description">Description of the product</param>
        /// <returns>True if successfull, false if not.</returns>
        public Boolean SetupProductUIData(String productID, String title, String description)
        {
            bool bReturn = false;

            PurchaseProductData productData = FindPurchaseProductData(productID);
            if (productData != null)
            {

                bReturn = true;

                productData.productName = title;
                productData.productDescription = description;
            }

            return (bReturn);
        }

        /// <summary>
        /// Setup the price of the given product
        /// </summary>
        /// <param name="productID">Name of the product</param>
        /// <param name="price">Price of the product</param>
        /// <returns>True if successfull, false if not.</returns>
        public Boolean SetupProductPrice(String productID, PurchaseServiceId storeID, String price)
        {
            bool bReturn = false;

            PurchaseProductData productData = FindPurchaseProductData(productID);
            if (productData != null)
            {

                bReturn = true;

                if (productData.productPrices.ContainsKey(storeID) == true)
                {
                    productData.productPrices[storeID] = price;
                }
                else
                {
                    productData.productPrices.Add(storeID, price);
                }
            }

            return (bReturn);
        }

        /// <summary>
        /// Start up the Purchase Services
        /// </summary>
        /// <param name="storeIds"></param>
        public void Start(PurchaseServiceId storeIds)
        {
            foreach (var store_id in PlatformSupport.EnumHelper.GetValues<PurchaseServiceId>())
            {

                if (PlatformSupport.EnumHelper.HasFlag<PurchaseServiceId>(storeIds, store_id))
                {

                    IPurchaseService serviceInstance = GetServiceInstance(store_id);
                    if (serviceInstance != null)
                    {

                        PurchaseEvent storeServiceStatus = serviceInstance.GetStatus();

                        switch (storeServiceStatus)
                        {
                            case PurchaseEvent.ServiceAvailable:
                                this.SendProductStatusEvent((PurchaseProductData)null, storeServiceStatus, null, store_id);

                                break;

                            case PurchaseEvent.ServiceCheckingAvailability:
                                this.SendProductStatusEvent((PurchaseProductData)null, storeServiceStatus, null, store_id);

                                break;

                            case PurchaseEvent.ServiceNotAvailable:
                                serviceInstance.Start();
                                break;

                            default:
                                break;
                        }

                    }
                }

            }

        }

        public void StartCallback(PurchaseServiceId storeId, IPurchaseService storeInstance)
        {
            if (storeInstance != null)
            {
                this.SendProductStatusEvent((PurchaseProductData)null, storeInstance.GetStatus(), null, storeId);
            }
        }

        public List<String> GetProductIds()
        {
            List<String> productIDs = new List<String>();

            foreach (PurchaseProductData productData in _productData)
            {
                productIDs.Add(productData.productID);
            }

            return (productIDs);
        }

        public virtual Boolean IsStoreAvailable()
        {
            Boolean bReturn = false;

            foreach (IPurchaseService store in _storeList.Values)
            {
                if (store.GetStatus() == PurchaseEvent.ServiceAvailable)
                {
                    bReturn = true;
                    break;
                }
            }

            return (bReturn);
        }

        public PurchaseServiceId GetAvailableStoreIds()
        {
            PurchaseServiceId returnValue = PurchaseServiceId.None;

            foreach (KeyValuePair<PurchaseServiceId, IPurchaseService> entry in _storeList)
            {
                if (entry.Value.GetStatus() == PurchaseEvent.ServiceAvailable)
                {
                    returnValue |= entry.Key;
                }
            }

            return (returnValue);
        }

        public List<PurchaseServiceId> GetAvailableStoreIdList()
        {
            var ret = new List<PurchaseServiceId>();

            foreach (KeyValuePair<PurchaseServiceId, IPurchaseService> entry in _storeList)
            {
                if (entry.Value.GetStatus() == PurchaseEvent.ServiceAvailable)
                {
                    ret.Add(entry.Key);
                }
            }

            return (ret);
        }

        /// <summary>
        /// Request the product data from the stores, we will only query for products that do not have store data.
        /// </summary>
        /// <param name="storeIds">Bitfield of which stores to retrieve data from.</param>
        /// <returns></returns>
        public Boolean RequestProductUIData(PurchaseServiceId storeIds)
        {
            bool bReturn = false;

            _productDataRequestList.Clear();

            // If we have a valid list of product data, we want to query
            // the stores for ones that don't have valid data.
            if (_productData != null)
            {

                foreach (PurchaseProductData productData in _productData)
                {

                    foreach (var store_id in _storeList.Keys.ToList())
                    {

                        if (PlatformSupport.EnumHelper.HasFlag<PurchaseServiceId>(storeIds, store_id))
                        {

                            String price = null;
                            productData.productPrices.TryGetValue(store_id, out price);

                            if (price != null && price != "")
                            {
                                SendProductStatusEvent(productData, PurchaseEvent.ProductDataReceived, null, store_id);
                            }
                            else
                            {

                                List<String> productIDList = null;
                                Boolean ret = false;

                                ret = _productDataRequestList.TryGetValue(store_id, out productIDList);
                                if (ret == false)
                                {
                                    productIDList = new List<String>();
                                    _productDataRequestList.Add(store_id, productIDList);
                                }

                                productIDList.Add(this.ExtendProductID(productData.productID));
                            }
                        }
                    }
                }

                // Go through the list of products we need to query from stores.
                foreach (KeyValuePair<PurchaseServiceId, List<String>> entry in _productDataRequestList)
                {

                    IPurchaseService serviceInstance = GetServiceInstance(entry.Key);

                    if (serviceInstance != null)
                    {
                        serviceInstance.RequestProductData(entry.Value);
                        bReturn = true;
                    }

                }

            }
            else
            {
                foreach (var store_id in _storeList.Keys.ToList())
                {
                    if (PlatformSupport.EnumHelper.HasFlag<PurchaseServiceId>(storeIds, store_id))
                    {
                        IPurchaseService serviceInstance = GetServiceInstance(store_id);
                        if (serviceInstance != null)
                        {
                            serviceInstance.RequestProductData(null);
                            bReturn = true;
                        }
                    }
                }
            }


            return (bReturn);

        }

        public String ValidateFontString(String stringToValidate, SpriteFont font)
        {
            Boolean wasSpace = false;

            String returnString = "";
            String inputString = stringToValidate;
            var charList = font.Characters;

            wasSpace = false;

            // Loop through each character in our string and only add the characters we can render to our return string,
            // dropping a period that follows a character we can't render.
            for (int i = 0; i < inputString.Length; i++)
            {
                char c = inputString[i];

                switch ((int)c)
                {
                    // non-renderable character
                    case 1643: c = ','; break;
                }

                // For some reason 1643 isn't shown as rendable, but it is. Convert it to a comma.

                if (charList.Contains(c))
                {
                    if (c == '.' && wasSpace == true)
                    {
                        wasSpace = true;
                    }
                    else
                    {
                        returnString += c;
                        wasSpace = false;
                    }
                }
                else
                {
                    wasSpace = true;
                }
            }

            returnString = returnString.Trim(' ');

            return (returnString);
        }

        public Boolean PurchaseProduct(String productId, PurchaseServiceId storeId)
        {
            Boolean bReturn = false;

            IPurchaseService serviceInstance = GetServiceInstance(storeId);

            if (serviceInstance != null)
            {
                bReturn = serviceInstance.LaunchPurchaseFlow(ExtendProductID(productId));
            }

            if (bReturn == true)
            {
                SetProductPurchaseStatus(productId, PurchaseStatus.PurchaseRequested);
            }

            return (bReturn);
        }

        public Boolean ConsumePurchase(String productId, PurchaseServiceId storeId)
        {
            Boolean bReturn = false;

            IPurchaseService serviceInstance = GetServiceInstance(storeId);
            if (serviceInstance != null)
            {
                bReturn = serviceInstance.ConsumePurchase(ExtendProductID(productId));

                if (bReturn == true)
                {
                    SetProductPurchaseStatus(productId, PurchaseStatus.NotPurchased);
                }

            }


            return (bReturn);
        }

        public Boolean RestorePurchases(PurchaseServiceId storeIds)
        {
            Boolean bReturn = false;

            foreach (var store_id in _storeList.Keys.ToList())
            {
                if (PlatformSupport.EnumHelper.HasFlag<PurchaseServiceId>(storeIds, store_id))
                {
                    IPurchaseService serviceInstance = GetServiceInstance(store_id);
                    if (serviceInstance != null)
                    {
                        serviceInstance.RestorePurchases();
                        bReturn = true;
                    }
                }
            }

            return (bReturn);
        }

        public virtual void ProductDataReceived(String productID, String title, String description, String price, PurchaseType type, PurchaseServiceId storeID)
        {

            PurchaseProductData productData = FindPurchaseProductData(productID);
            if (productData != null)
            {
                if (productData.purchaseStatus == PurchaseStatus.ProductDataRequested)
                {
                    productData.purchaseStatus = PurchaseStatus.NotPurchased;
                }

                // Set the title if it's available
                if (title != null)
                {
                    productData.productName = title;
                }

                // Set the description if it's available
                if (description != null)
                {
                    productData.productDescription = description;
                }

                //Set the price if it's available
                if (price != null)
                {
                    if (productData.productPrices.ContainsKey(storeID) == true)
                    {
                        productData.productPrices[storeID] = price;
                    }
                    else
                    {
                        productData.productPrices.Add(storeID, price);
                    }
                }

                //Set the type if it's available
                if (productData.purchaseType == PurchaseType.Unknown)
                {
                    productData.purchaseType = type;
                }


                this.SendProductStatusEvent(productData, PurchaseEvent.ProductDataReceived, null, storeID);

            }

        }


        public virtual void ProductDataFailed(String productID, PurchaseServiceId storeID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);

            this.SendProductStatusEvent(productData, PurchaseEvent.ProductDataFailed, null, storeID);
        }

        public virtual void ProductPurchaseSucceeded(String productID, PurchaseServiceId storeID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);
            if (productData != null)
            {

                // Mark the product as purchase

                PurchaseStatus newStatus;

                if (productData.purchaseType == PurchaseType.Consumable)
                    newStatus = PurchaseStatus.PurchaseConsumable;
                else
                    newStatus = PurchaseStatus.Purchased;

                SetProductPurchaseStatus(productData, newStatus);

                this.WriteSavedProductStatus(productData);

            }

            this.SendProductStatusEvent(productData, PurchaseEvent.PurchaseSucceeded, null, storeID); ;


        }

        public virtual void ProductPurchaseFailed(String productID, String errorText, PurchaseServiceId storeID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);

            SetProductPurchaseStatus(productData, PurchaseStatus.NotPurchased);

            SendProductStatusEvent(productData, PurchaseEvent.PurchaseFailed, errorText, storeID);

        }


        public virtual void ProductPurchaseCancelled(String productID, PurchaseServiceId storeID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);

            SetProductPurchaseStatus(productData, PurchaseStatus.NotPurchased);

            this.WriteSavedProductStatus(productData);


            this.SendProductStatusEvent(productData, PurchaseEvent.PurchaseCancelled, null, storeID); ;
        }


        public virtual void ProductPurchaseConsumed(String productID, PurchaseServiceId storeID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);

            if (productData != null)
            {
                productData.consumeData = null;
            }
            SetProductPurchaseStatus(productData, PurchaseStatus.NotPurchased);

            this.WriteSavedProductStatus(productData);


            this.SendProductStatusEvent(productData, PurchaseEvent.PurchaseConsumed, null, storeID);

        }

        public virtual void ProductPurchaseRestored(String productID, PurchaseServiceId storeID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);
            if (productData != null)
            {

                // Mark the product as purchase

                PurchaseStatus newStatus;

                if (productData.purchaseType == PurchaseType.Consumable)
                    newStatus = PurchaseStatus.PurchaseConsumable;
                else
                    newStatus = PurchaseStatus.Purchased;

                SetProductPurchaseStatus(productData, newStatus);

                this.WriteSavedProductStatus(productData);

            }

            this.SendProductStatusEvent(productData, PurchaseEvent.RestoreSucceeded, null, storeID); ;
        }

        public virtual void ProductPurchaseRefunded(String productID, PurchaseServiceId storeID)
        {
            PurchaseProductData productData = FindPurchaseProductData(productID);
            SetProductPurchaseStatus(productData, PurchaseStatus.NotPurchased);
            this.WriteSavedProductStatus(productData);

            this.SendProductStatusEvent(productData, PurchaseEvent.PurchaseRefunded, null, storeID);

        }

        public virtual void StoreStatusCallback(PurchaseServiceId storeID, IPurchaseService storeInstance)
        {

            this.SendProductStatusEvent((PurchaseProductData)null, storeInstance.GetStatus(), null, storeID);
        }

        public virtual PurchaseProductData GetProductData(String productID)
        {
            PurchaseProductData ret = null;



            if (productID == null || productID == "*")
            {
                ret = _productData[0];
            }
            else
            {
                ret = FindPurchaseProductData(productID);
            }


            return (ret);
        }

        public PurchaseStatus GetProductPurchaseStatus(String productID)
        {

            PurchaseStatus ret = PurchaseStatus.Unrecognized;


            foreach (PurchaseProductData productData in _productData)
            {
                if (productData.productID == productID)
                {
                    ret = productData.purchaseStatus;
                    break;
                }
            }

            return (ret);
        }


        public virtual void ContextStart()
        {
            foreach (IPurchaseService service in _storeList.Values.ToList())
            {
                service.ContextStart();
            }
        }

        public virtual void ContextStop()
        {

            foreach (IPurchaseService service in _storeList.Values.ToList())
            {
                service.ContextStop();
            }

        }

        public virtual void ContextDestroy()
        {
            foreach (IPurchaseService service in _storeList.Values.ToList())
            {
                service.ContextDestroy();
            }
        }

        public virtual void ContextCallback(ContextCallBackData callbackData)
        {

            foreach (IPurchaseService service in _storeList.Values.ToList())
            {
                service.ContextCallback(callbackData);
            }

        }

        /// <summary>
        /// The stores don't store the full product ID, we can only send the short form.
        /// This function converts from product ids we use inside the engine to product ids we send to the stores.
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        private String ExtendProductID(String productID)
        {
            String finalID = null;

            if (productID != null)
            {

                if (_baseAppID == null)
                {
                    finalID = productID;
                }
                else if (productID.StartsWith(_baseAppID))
                {
                    finalID = productID;
                }
                else
                {
                    finalID = _baseAppID + "." + productID;
                }
            }

            return (finalID);
        }

        /// <summary>
        /// The stores don't store the full product ID, we can only send the short form.
        /// This function converts from product ids we send to the stores to product ids we use in the engine.
        /// </summary>
        /// <param name="productID"></param>
        /// <returns></returns>
        private String ShortenProductID(String productID)
        {
            String finalID = null;

            if (productID != null)
            {

                if ((_baseAppID == null) || (_baseAppID == ""))
                {
                    finalID = productID;
                }
                else if (productID.StartsWith(_baseAppID))
                {
                    String[] stringHunks = productID.Split('.');
                    finalID = stringHunks[stringHunks.Length - 1];
                }
                else
                {
                    finalID = productID;

                }
            }

            return (finalID);
        }

        private PurchaseProductData FindPurchaseProductData(String productID)
        {
            PurchaseProductData productData = null;

            String shortenedProductID = ShortenProductID(productID);


            if (_productData != null)
            {

                foreach (PurchaseProductData product in _productData)
                {
                    if (product.productID == shortenedProductID)
                    {
                        productData = product;
                        break;
                    }
                }
            }

            return (productData);
        }

        private PurchaseStatus SetProductPurchaseStatus(String productID, PurchaseStatus status)
        {
            PurchaseStatus ret = PurchaseStatus.Unrecognized;

            PurchaseProductData productData = FindPurchaseProductData(productID);

            if (productData != null)
            {
                ret = SetProductPurchaseStatus(productData, status);
            }
            return (ret);
        }

        private PurchaseStatus SetProductPurchaseStatus(PurchaseProductData productData, PurchaseStatus status)
        {
            PurchaseStatus ret = PurchaseStatus.Unrecognized;

            if (productData != null)
            {

                ret = productData.purchaseStatus;

                if (ret == PurchaseStatus.Purchased)
                {

                    // If we already purchased the item we only want to update
                    // the status if it's Not Purchased value, otherwise
                    // since we don't download the price every time, the purchase
                    // status will be only to get data always overwrite the purchased status.
                    if (status == PurchaseStatus.NotPurchased) productData.purchaseStatus = status;

                }
                else
                {
                    productData.purchaseStatus = status;
                }
            }

            return (ret);
        }

        private void SendProductStatusEvent(String productID, PurchaseEvent purchaseEvent, String errorText, PurchaseServiceId storeID)
        {

            PurchaseProductData productData = FindPurchaseProductData(productID);

            if (productData == null)
            {

                productData = new PurchaseProductData();
                productData.productID = productID;
                productData.purchaseStatus = PurchaseStatus.Unrecognized;
            }

            SendProductStatusEvent(productData, purchaseEvent, errorText, storeID);
        }

        private void SendProductStatusEvent(PurchaseProductData purchaseProductData, PurchaseEvent purchaseEvent, String errorText, PurchaseServiceId storeID)
        {

            PurchaseProductData productData = purchaseProductData;

            if (productData == null)
            {
                productData = new PurchaseProductData();
                productData.productID = "*";
                productData.eventStoreID = storeID;
                productData.purchaseStatus = PurchaseStatus.Unrecognized;
            }

            if (_clientEvent != null)
            {
                PurchaseProductData dataToSend = new PurchaseProductData();

                dataToSend.purchaseEvent = purchaseEvent;
                dataToSend.purchaseStatus = productData.purchaseStatus;
                dataToSend.purchaseType = productData.purchaseType;
                dataToSend.purchaseReceipt = productData.purchaseReceipt;
                dataToSend.consumeData = productData.consumeData;
                dataToSend.productID = productData.productID;
                dataToSend.productName = productData.productName;
                dataToSend.productDescription = productData.productDescription;
                dataToSend.productPrices = productData.productPrices;
                dataToSend.errorText = errorText;
                dataToSend.eventStoreID = storeID;

                this._clientEvent(this, dataToSend);

            }

        }

        private IPurchaseService GetServiceInstance(PurchaseServiceId serviceId)
        {
            IPurchaseService ret = null;

            _storeList.TryGetValue(serviceId, out ret);



            return (ret);
        }



    }
}
