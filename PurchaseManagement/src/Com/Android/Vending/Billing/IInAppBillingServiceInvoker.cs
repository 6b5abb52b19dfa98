/*
 * Sends the five billing calls to a remote binder. Each public method gives Call its transaction
 * code, a lambda that writes its own arguments and a lambda that reads the result. All five calls
 * therefore share one framing: interface token, API version, package name, then the arguments.
 * Transact with no flags waits for the reply before the result is read.
 */
using System;

namespace Com.Android.Vending.Billing
{
	/// <summary>
	/// The client side of IInAppBillingService, as AIDL generates it: each call is written into a Parcel and
	/// sent to the bound service's binder, whose answer is read back from the reply.
	/// </summary>
	internal class IInAppBillingServiceInvoker : global::Java.Lang.Object, IInAppBillingService
	{
		/// <summary>
		/// Written as the interface token; the receiving side checks it against its own descriptor
		/// before reading the call.
		/// </summary>
		const string Descriptor = "com.android.vending.billing.IInAppBillingService";

		// Transaction codes follow the order of the calls in the service interface.
		const int TransactionIsBillingSupported = global::Android.OS.IBinder.FirstCallTransaction + 0;
		/// <summary>
		/// Changing an offset would route the call to a different service method.
		/// </summary>
		const int TransactionGetSkuDetails = global::Android.OS.IBinder.FirstCallTransaction + 1;
		const int TransactionGetBuyIntent = global::Android.OS.IBinder.FirstCallTransaction + 2;
		const int TransactionGetPurchases = global::Android.OS.IBinder.FirstCallTransaction + 3;
		const int TransactionConsumePurchase = global::Android.OS.IBinder.FirstCallTransaction + 4;

		/// <summary>
		/// The bound service's binder; every call goes through it.
		/// </summary>
		global::Android.OS.IBinder _remote;

		public IInAppBillingServiceInvoker (global::Android.OS.IBinder remote)
		{
			_remote = remote;
		}

		public global::Android.OS.IBinder AsBinder ()
		{
			return _remote;
		}

		/// <summary>Writes the interface token, the API version and the package name, then the call's own arguments.</summary>
		T Call<T> (int code, int apiVersion, string packageName, Action<global::Android.OS.Parcel> writeArguments, Func<global::Android.OS.Parcel, T> readReply)
		{
			// Obtain takes parcels from a pool; the finally block returns both, even when Transact
			// or reading the reply throws.
			global::Android.OS.Parcel data = global::Android.OS.Parcel.Obtain ();
			global::Android.OS.Parcel reply = global::Android.OS.Parcel.Obtain ();
			try {
				data.WriteInterfaceToken (Descriptor);
				data.WriteInt (apiVersion);
				data.WriteString (packageName);
				// Arguments must be written in the order the service reads them; GetBuyIntent, for
				// example, writes sku, then type, then developerPayload.
				writeArguments (data);
				_remote.Transact (code, data, reply, global::Android.OS.TransactionFlags.None);
				// The reply is read before finally recycles it, since a recycled parcel may be
				// reused.
				return readReply (reply);
			} finally {
				reply.Recycle ();
				data.Recycle ();
			}
		}

		public int IsBillingSupported (int apiVersion, string packageName, string type)
		{
			return Call (TransactionIsBillingSupported, apiVersion, packageName, data => data.WriteString (type), reply => reply.ReadInt ());
		}

		public global::Android.OS.Bundle GetSkuDetails (int apiVersion, string packageName, string type, global::Android.OS.Bundle skusBundle)
		{
			return Call (TransactionGetSkuDetails, apiVersion, packageName, data => {
				data.WriteString (type);
				data.WriteBundle (skusBundle);
			}, reply => reply.ReadBundle ());
		}

		public global::Android.OS.Bundle GetBuyIntent (int apiVersion, string packageName, string sku, string type, string developerPayload)
		{
			return Call (TransactionGetBuyIntent, apiVersion, packageName, data => {
				data.WriteString (sku);
				data.WriteString (type);
				data.WriteString (developerPayload);
			}, reply => reply.ReadBundle ());
		}

		public global::Android.OS.Bundle GetPurchases (int apiVersion, string packageName, string type, string continuationToken)
		{
			return Call (TransactionGetPurchases, apiVersion, packageName, data => {
				data.WriteString (type);
				// A null continuation token is written as a null string.
				data.WriteString (continuationToken);
			}, reply => reply.ReadBundle ());
		}

		public int ConsumePurchase (int apiVersion, string packageName, string purchaseToken)
		{
			return Call (TransactionConsumePurchase, apiVersion, packageName, data => data.WriteString (purchaseToken), reply => reply.ReadInt ());
		}
	}
}
