// Stands in for the Google Play Store app's in-app billing service (package com.android.vending, billing API
// version 3, the service behind com.android.vending.billing.IInAppBillingService). No one can pay here:
// product details come back for the ids asked, every purchase answers that billing is unavailable, nothing
// is owned and nothing can be consumed. Only a test's own call (SigningKey) makes it answer a purchase as paid.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using Android.App;
using Android.Content;
using Android.OS;

namespace PlayStoreBilling
{
	public sealed class PlayStoreBillingService : Binder
	{
		public const string BindAction = "com.android.vending.billing.InAppBillingService.BIND";
		const string Descriptor = "com.android.vending.billing.IInAppBillingService";

		// Transaction codes, in the order the service interface declares its calls.
		const int IsBillingSupported = IBinder.FirstCallTransaction + 0;
		const int GetSkuDetails = IBinder.FirstCallTransaction + 1;
		const int GetBuyIntent = IBinder.FirstCallTransaction + 2;
		const int GetPurchases = IBinder.FirstCallTransaction + 3;
		const int ConsumePurchase = IBinder.FirstCallTransaction + 4;

		// Billing response codes.
		const int Ok = 0;
		const int BillingUnavailable = 3;
		const int ItemNotOwned = 8;

		/// <summary>
		/// Null: no purchase is paid. Set by a test only: purchases are then answered as paid and signed with this
		/// key (not the app's licence key), and the checkout's answer is left in CheckoutResult.
		/// </summary>
		internal static RSA SigningKey;

		/// <summary>What the checkout screen of the last paid purchase hands back to the app's OnActivityResult.</summary>
		public static Intent CheckoutResult { get; private set; }

		protected override bool OnTransact (int code, Parcel data, Parcel reply, TransactionFlags flags)
		{
			if (code < IsBillingSupported || code > ConsumePurchase)
				return base.OnTransact (code, data, reply, flags);
			data.EnforceInterface (Descriptor);
			int apiVersion = data.ReadInt ();
			string packageName = data.ReadString ();
			string type;
			switch (code) {
			case IsBillingSupported:
				type = data.ReadString ();
				reply.WriteInt (Ok);
				break;
			case GetSkuDetails:
				type = data.ReadString ();
				reply.WriteBundle (SkuDetails (type, data.ReadBundle ()));
				break;
			case GetBuyIntent:
				string sku = data.ReadString ();
				type = data.ReadString ();
				reply.WriteBundle (BuyIntent (packageName, sku, data.ReadString ()));
				break;
			case GetPurchases:
				// Nothing was ever paid, so no item of any type is owned.
				Bundle owned = new Bundle ();
				owned.PutInt ("RESPONSE_CODE", Ok);
				owned.PutStringArrayList ("INAPP_PURCHASE_ITEM_LIST", new List<string> ());
				owned.PutStringArrayList ("INAPP_PURCHASE_DATA_LIST", new List<string> ());
				owned.PutStringArrayList ("INAPP_DATA_SIGNATURE_LIST", new List<string> ());
				reply.WriteBundle (owned);
				break;
			case ConsumePurchase:
				reply.WriteInt (ItemNotOwned);
				break;
			}
			return true;
		}

		/// <summary>One JSON per id asked. No price list is kept here, so every price is zero in the user's currency.</summary>
		static Bundle SkuDetails (string type, Bundle skus)
		{
			List<string> details = new List<string> ();
			foreach (string sku in skus.GetStringArrayList ("ITEM_ID_LIST") ?? new List<string> ()) {
				details.Add (JsonSerializer.Serialize (new Dictionary<string, object> {
					{ "productId", sku },
					{ "type", type },
					{ "price", 0m.ToString ("C", CultureInfo.CurrentCulture) },
					{ "price_amount_micros", 0 },
					{ "title", sku.Substring (sku.LastIndexOf ('.') + 1) },
					{ "description", "" },
				}));
			}
			Bundle response = new Bundle ();
			response.PutInt ("RESPONSE_CODE", Ok);
			response.PutStringArrayList ("DETAILS_LIST", details);
			return response;
		}

		static Bundle BuyIntent (string packageName, string sku, string developerPayload)
		{
			Bundle response = new Bundle ();
			RSA key = SigningKey;
			if (key == null) {
				response.PutInt ("RESPONSE_CODE", BillingUnavailable);
				return response;
			}
			string purchase = JsonSerializer.Serialize (new Dictionary<string, object> {
				{ "orderId", Guid.NewGuid ().ToString () },
				{ "packageName", packageName },
				{ "productId", sku },
				{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds () },
				{ "purchaseState", 0 },
				{ "developerPayload", developerPayload },
				{ "purchaseToken", Guid.NewGuid ().ToString ("N") },
			});
			Intent checkout = new Intent ();
			checkout.PutExtra ("INAPP_PURCHASE_DATA", purchase);
			checkout.PutExtra ("INAPP_DATA_SIGNATURE", Convert.ToBase64String (key.SignData (Encoding.UTF8.GetBytes (purchase), HashAlgorithmName.SHA1, RSASignaturePadding.Pkcs1)));
			checkout.Extras.PutInt ("RESPONSE_CODE", Ok);
			CheckoutResult = checkout;
			response.PutInt ("RESPONSE_CODE", Ok);
			response.PutParcelable ("BUY_INTENT", new PendingIntent (new IntentSender ()));
			return response;
		}
	}
}
