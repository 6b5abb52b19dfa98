/*
 * Connects to the Google Play in-app billing service and forwards purchase calls to an
 * InAppBillingHelper. Start binds the service, and the connection's callback builds the helper and
 * reports availability, so SetupLicenseKey must run before Start. Product, purchase and restore
 * calls use the helper, which exists only once the status becomes ServiceAvailable. Activity
 * results reach the helper through ContextCallback, and ContextDestroy unbinds the service.
 */
using System;
using System.Collections.Generic;
using Android.App;
using PlatformSupport;
using Android.Content.PM;
using Android.Content;
using System.Threading.Tasks;

namespace PurchaseManagement
{
    public class PurchaseService_GooglePlay : PurchaseService_Base, IPurchaseService
    {

        private Activity _activity;
        private InAppBillingServiceConnection _googleServiceConnection;
        private InAppBillingHelper _googleHelper;

        public PurchaseService_GooglePlay(System.Action<PurchaseServiceId, IPurchaseService> statusCallback, IPurchaseManagerSubsystem purchaseManager)
            : base(statusCallback, purchaseManager)
        {
            // The activity comes from GlobalData.Context until SetupContext replaces it.
            _activity = (Activity)GlobalData.Context;

        }

        public override void Start()
        {

            // Without a license key nothing is bound, the status stays ServiceNotAvailable, and no
            // event is sent.
            if (_licenseKey != null)
            {
                Intent serviceIntent = new Intent("com.android.vending.billing.InAppBillingService.BIND");

                PackageManager packageManager = _activity.PackageManager;
                ICollection<ResolveInfo> matching = packageManager.QueryIntentServices(serviceIntent, 0);
                int numServices = matching.Count;

                // When no installed service answers the bind intent, Start returns without an
                // event, and a later PurchaseManager.Start will try again.
                if (numServices > 0)
                {
                    _googleServiceConnection = new InAppBillingServiceConnection(_activity, this.InAppBillingServiceCallback);
                    _activity.BindService(serviceIntent, _googleServiceConnection, Bind.AutoCreate);

                    // Reports CheckingAvailability right after binding; the final status arrives
                    // later in InAppBillingServiceCallback.
                    SetStatusSendEvent(PurchaseServiceId.GooglePlay, PurchaseEvent.ServiceCheckingAvailability);

                }
            }
        }

        private void InAppBillingServiceCallback(bool isServiceCreated)
        {

            if (isServiceCreated && _googleServiceConnection != null)
            {

                _googleHelper = new InAppBillingHelper(_activity, _googleServiceConnection.Service, _purchaseManager,
                    _licenseKey, _licenseOrderTable, _licenseReplacementTable);

                SetStatusSendEvent(PurchaseServiceId.GooglePlay, PurchaseEvent.ServiceAvailable);
            }
            else
            {
                // When the callback reports no service, both references are dropped, and the
                // ServiceNotAvailable status lets a later PurchaseManager.Start bind again.
                _googleHelper = null;
                _googleServiceConnection = null;

                SetStatusSendEvent(PurchaseServiceId.GooglePlay, PurchaseEvent.ServiceNotAvailable);
            }

        }

        public static String PREFS_NAME = "PrefsFile";

        public override void RequestProductData(List<String> productIds)
        {
            base.RequestProductData(productIds);

            // The continuation runs on the synchronization context captured at this call, so the
            // helper's callback returns to the caller's context instead of a pool thread.
            _googleHelper.RequestProductData(productIds, ItemType.InApp).
                ContinueWith((task)=> { _googleHelper.RequestProductDataCallback(task); }, TaskScheduler.FromCurrentSynchronizationContext());
           
        }

        public override bool LaunchPurchaseFlow(String productId)
        {

            Boolean ret = false;

            ret = _googleHelper.LaunchPurchaseFlow(productId);

            return (ret);
        }


        /// <summary>
        /// This is declared virtual rather than override, but because the class lists
        /// IPurchaseService again, calls through the interface, as PurchaseManager makes them,
        /// reach this method.
        /// </summary>
        public virtual bool ConsumePurchase(String productId)
        {
            return (_googleHelper.ConsumePurchase(productId));
        }

        public override void RestorePurchases()
        {

            // Only in-app items are restored, matching the in-app type used when requesting
            // product data.
            _googleHelper.RestorePurchases(ItemType.InApp);
        }

        public override void SetupContext(Object context)
        {

            _activity = (Activity)context;

        }

        public override void ContextDestroy()
        {
            base.ContextDestroy();

            if (_googleServiceConnection != null)
            {
                // Unbinds only when a connection exists, so a second call does nothing.
                _activity.UnbindService(_googleServiceConnection);
                _googleServiceConnection = null;
            }
        }

        public override void ContextCallback(ContextCallBackData callbackData)
        {
            base.ContextCallback(callbackData);

            // Results that arrive before the helper exists are ignored.
            if (callbackData != null && _googleHelper != null)
            {
                _googleHelper.HandleActivityResult(callbackData.RequestCode, callbackData.ResultCode, callbackData.Data);
            }
        }
    }
}
