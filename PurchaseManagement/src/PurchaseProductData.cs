/*
 * Holds one product's state inside PurchaseManager and also serves as the event argument. Each
 * event sends a fresh copy of these fields, but productPrices is passed as the same dictionary
 * rather than a copy.
 */
using System;
using System.Collections.Generic;
using PlatformSupport;

namespace PurchaseManagement
{
    public class PurchaseProductData : EventArgs
    {
        public PurchaseEvent purchaseEvent;
        public PurchaseStatus purchaseStatus;
        public PurchaseType purchaseType;
        public String purchaseReceipt;
        public Object consumeData;

        public String productID;
        public String productName;
        public String productDescription;

        /// <summary>
        /// In the shown code these three are set only by Fortumo_SetupProductData.
        /// </summary>
        public String serviceID;
        public String serviceSecret;
        public Int32 iconID;

        public Dictionary<PurchaseServiceId,String> productPrices;
        public PurchaseServiceId eventStoreID;

		public String errorText;


    }
}
