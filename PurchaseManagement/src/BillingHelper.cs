using System;
using System.Collections.Generic;

namespace PurchaseManagement
{
    public sealed class BillingResult
    {
        //
        // Summary:
        //     Success
        public const int OK = 0;
        //
        // Summary:
        //     User pressed back or canceled a dialog
        public const int UserCancelled = 1;
        //
        // Summary:
        //     Network connection is down
        public const int NetworkUnavailable = 2;
        //
        // Summary:
        //     This billing API version is not supported for the type requested
        public const int BillingUnavailable = 3;
        //
        // Summary:
        //     Requested product is not available for purchase
        public const int ItemUnavailable = 4;
        //
        // Summary:
        //     Invalid arguments provided to the API
        public const int DeveloperError = 5;
        //
        // Summary:
        //     Fatal error during the API action
        public const int Error = 6;
        //
        // Summary:
        //     Failure to purchase since item is already owned
        public const int ItemAlreadyOwned = 7;
        //
        // Summary:
        //     Failure to consume since item is not owned
        public const int ItemNotOwned = 8;

        /// <summary>
        /// BillingResult constructor, declared private because this class is never to be instantiated.
        /// </summary>
        private BillingResult()
        {

        }
    }

    public sealed class ItemType
    {
        //
        // Summary:
        //     Play BillingResult type for in-app items (managed items)
        public static String InApp { get { return "inapp"; } }
        //
        // Summary:
        //     Play BillingResult type for subscriptions
        public static String Subscription { get { return "subs"; } }
         
    }

    public sealed class Constants
    {
        private Constants()
        {
        }

        //
        // Summary:
        //     This Play billing API version (3) is the version we support in this library.
        public static int APIVersion { get { return 3; } }
        //
        // Summary:
        //     Getting Product Details:
        //
        //     Type = String List
        //     Key for the getSkuDetails method that specifies a sku (product identifier) to
        //     fetch data for. May be specified multiple times. Applies to getSkuDetails method
        //     in version 3.
        //
        //     Billing Response Codes
        //
        //     Code Description BillingResponseCode::SERVICE_UNAVAILABLE =1 Network connection
        //     is down. BillingResponseCode::BILLING_UNAVAILABLE =3 Billing API version is not
        //     supported for the type requested. BillingResponseCode::ITEM_UNAVAILABLE =4 Requested
        //     product is not available for purchase. BillingResponseCode::DEVELOPER_ERROR =5
        //     Invalid arguments provided to the API. This error can also indicate that the
        //     application was not correctly signed or properly set up for In-app Billi ng in
        //     Google Play, or does not have the necessary permissions in its manifest.
        //
        //     BillingResponseCode::ERROR =6 Fatal error during the API action.
        //
        //     Response: SKU_DETAILS_RESPONSE_CODE (int) Billing response code, or BillingResponseCode.[OK]
        //     if success. RESPONSE_DETAILS_LIST (String list) only if success. Details come
        //     in JSON form. In version 3, type will be either "inapp" or "subs" (not present
        //     prior to version 3).
        public static String SkuDetailsList { get { return "DETAILS_LIST"; } }
        //
        // Summary:
        //     Purchases:
        //
        //     Type = Int
        //     Key for the buyIntentToReplaceSkus(java.util.List<java.lang.String>,java.util.List<java.lang.String>,java.lang.String,java.lang.String)
        //     method that specifies a sku (product identifier) to be bought. May be specified
        //     multiple times. Applies to buyItem method in version 3.
        //
        //     Activity Result Codes - Purchasing
        //
        //     RESULT_USER_CANCELED Defined as 1. Transaction was canceled by the user.
        //
        //     RESULT_OK Defined as 0. Success
        //
        //     Error codes reported in the server response
        //
        //     Code Description BillingResponse.SERVICE_UNAVAILABLE =1 Network connection is
        //     down.
        //
        //     BillingResponse.BILLING_UNAVAILABLE =3 Billing API version is not supported for
        //     the type requested.
        //
        //     BillingResponse.ITEM_UNAVAILABLE =4 Requested product is not available for purchase.
        //
        //     BillingResponse.DEVELOPER_ERROR =5 Invalid arguments provided to the API.
        //
        //     BillingResponse.ERROR =6 Fatal error during the API action.
        //
        //     BillingResponse.ITEM_ALREADY_OWNED =7 Failure to purchase since item is already
        //     owned.
        //
        //     BillingResponse.ITEM_NOT_OWNED =8 Failure to consume since item is not owned.
        //
        //
        //     Response: BillingResponse (int) Either RESULT_OK(0) for success, or response
        //     code for failure. PURCHASE_INTENT(PendingIntent) The PendingIntent the app uses
        //     to launch the checkout flow Receive a PendingIntent in the response bundle with
        //     the BUY_INTENT key after you call the buyItem() method.If the PendingIntent is
        //     null, check for a BillingResponse code to see why the buy call failed.Use the
        //     startIntentSenderForResult() method to send the PendingIntent and open the checkout
        //     UI in Google Play.
        public static String ItemIdList { get { return "ITEM_ID_LIST"; } }
    }

    public sealed class Response
    {
        private Response()
        {
        }

        //
        // Summary:
        //     Billing response code (int) in every response bundle and in the purchase result intent.
        public static String Code { get { return "RESPONSE_CODE"; } }
        //
        // Summary:
        //     PendingIntent that opens the checkout, in the getBuyIntent response.
        public static String BuyIntent { get { return "BUY_INTENT"; } }
        //
        // Summary:
        //     Purchase data (JSON) in the purchase result intent.
        public static String InAppPurchaseData { get { return "INAPP_PURCHASE_DATA"; } }
        //
        // Summary:
        //     Signature of the purchase data in the purchase result intent.
        public static String InAppDataSignature { get { return "INAPP_DATA_SIGNATURE"; } }
        //
        // Summary:
        //     Owned product ids (String list) in the getPurchases response.
        public static String InAppPurchaseItemList { get { return "INAPP_PURCHASE_ITEM_LIST"; } }
        //
        // Summary:
        //     Purchase data of the owned products (String list) in the getPurchases response.
        public static String InAppPurchaseDataList { get { return "INAPP_PURCHASE_DATA_LIST"; } }
    }
}
