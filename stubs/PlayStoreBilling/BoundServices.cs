// Stands in for how Android finds and binds other apps' services (android.content.IServiceConnection,
// ComponentName, and what Context.BindService and PackageManager.QueryIntentServices ask the system):
// the services installed here, each under the intent action it answers.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.OS;

namespace Android.Content
{
	/// <summary>Names a service: the package it belongs to and its class.</summary>
	public sealed class ComponentName : Java.Lang.Object
	{
		public ComponentName (string packageName, string className)
		{
			PackageName = packageName;
			ClassName = className;
		}

		public string PackageName { get; private set; }

		public string ClassName { get; private set; }
	}

	/// <summary>Told when a bound service is connected, and when it goes away.</summary>
	public interface IServiceConnection
	{
		void OnServiceConnected (ComponentName name, IBinder service);

		void OnServiceDisconnected (ComponentName name);
	}

	public static class BoundServices
	{
		sealed class Service
		{
			internal ComponentName Name;
			internal IBinder Binder;
		}

		static readonly Dictionary<string, Service> services = new Dictionary<string, Service> {
			{ PlayStoreBilling.PlayStoreBillingService.BindAction, new Service {
				Name = new ComponentName ("com.android.vending", "com.google.android.finsky.billing.iab.InAppBillingService"),
				Binder = new PlayStoreBilling.PlayStoreBillingService () } },
		};
		static readonly HashSet<IServiceConnection> bound = new HashSet<IServiceConnection> ();

		static Service Find (Intent intent)
		{
			Service service = null;
			if (intent.Action != null)
				services.TryGetValue (intent.Action, out service);
			return service;
		}

		/// <summary>The services that answer the intent.</summary>
		public static IList<Android.Content.PM.ResolveInfo> Query (Intent intent)
		{
			List<Android.Content.PM.ResolveInfo> list = new List<Android.Content.PM.ResolveInfo> ();
			if (Find (intent) != null)
				list.Add (new Android.Content.PM.ResolveInfo ());
			return list;
		}

		/// <summary>
		/// Binds the service that answers the intent, false when there is none. As on Android, the connection
		/// hears of it later, from the caller's thread queue, unless it was unbound meanwhile.
		/// </summary>
		public static bool Bind (Intent service, IServiceConnection conn)
		{
			Service found = Find (service);
			if (found == null)
				return false;
			lock (bound)
				bound.Add (conn);
			(SynchronizationContext.Current ?? new SynchronizationContext ()).Post (_ => {
				bool stillBound;
				lock (bound)
					stillBound = bound.Contains (conn);
				if (stillBound)
					conn.OnServiceConnected (found.Name, found.Binder);
			}, null);
			return true;
		}

		public static void Unbind (IServiceConnection conn)
		{
			lock (bound)
				bound.Remove (conn);
		}
	}
}
