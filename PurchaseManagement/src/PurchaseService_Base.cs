/*
 * Default IPurchaseService whose operations do nothing or return false, so a store subclass
 * overrides only what it supports. Status starts as ServiceNotAvailable, which is the state in
 * which PurchaseManager.Start calls Start. Subclasses then move the status through
 * SetStatusSendEvent, which notifies the manager. The license key data is only stored here, for
 * subclasses to use.
 */
using System;
using System.Collections.Generic;

namespace PurchaseManagement
{
    public class PurchaseService_Base : IPurchaseService
    {

        protected IPurchaseManagerSubsystem _purchaseManager;
        protected PurchaseEvent _status;
        protected System.Action<PurchaseServiceId, IPurchaseService> _statusCallback;

        protected String[] _licenseKey;
        protected int[] _licenseOrderTable;
        protected Dictionary<String, String> _licenseReplacementTable;

        public PurchaseService_Base(System.Action<PurchaseServiceId, IPurchaseService> statusCallback, IPurchaseManagerSubsystem purchaseManager)
        {
            _purchaseManager = purchaseManager;
            _statusCallback = statusCallback;

            _status = PurchaseEvent.ServiceNotAvailable;
        }

        public virtual void Start()
        {
        }

        public virtual void SetupLicenseKey(String[] licenseKey, int[] orderTable, Dictionary<String, String> replacementTable)
        {
            _licenseKey = licenseKey;
            _licenseOrderTable = orderTable;
            _licenseReplacementTable = replacementTable;
        }

        public virtual void RequestProductData(List<String> productIds)
        {
        }

        /// <summary>
        /// Returning false keeps PurchaseManager.PurchaseProduct from marking the product
        /// PurchaseRequested.
        /// </summary>
        public virtual bool LaunchPurchaseFlow(String productId)
        {
            return (false);
        }

        /// <summary>
        /// A false result leaves the product's status unchanged in PurchaseManager.ConsumePurchase.
        /// </summary>
        public virtual bool ConsumePurchase(String productId)
        {
            return (false);
        }

        public virtual void RestorePurchases()
        {
        }

        public virtual PurchaseEvent GetStatus()
        {
            return (_status);
        }

        public virtual void SetupContext(Object context)
        {
            
        }

        public virtual void ContextStart()
        {
        }

        public virtual void ContextStop()
        {

        }

        public virtual void ContextDestroy()
        {

        }

        public virtual void ContextCallback(ContextCallBackData callbackData)
        {

        }

        /// <summary>
        /// The status is stored before the callback runs because
        /// PurchaseManager.StoreStatusCallback reads it back through GetStatus to build its event.
        /// </summary>
        protected void SetStatusSendEvent(PurchaseServiceId serviceId, PurchaseEvent status)
        {
            _status = status;

            if (_statusCallback != null)
            {
                _statusCallback(serviceId, this);
            }
        }


    }
}
