/*
 * Connects a Java cache listener interface with three callbacks to managed code through JNI.
 * IUnityAdsCacheListenerInvoker wraps an existing Java object: managed calls go to Java through
 * method IDs looked up lazily on the object's class, and calls from Java arrive at static n_
 * methods that forward to the managed object. IUnityAdsCacheListenerImplementor is a managed
 * listener with a Java peer that raises an EventHandler per callback. CampaignReadyEventArgs
 * passes the campaign handler from the campaign-ready callback to subscribers.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Cache
{
	[Register ("com/unity3d/ads/android/cache/IUnityAdsCacheListener", DoNotGenerateAcw=true)]
	internal class IUnityAdsCacheListenerInvoker : Java.Lang.Object, IUnityAdsCacheListener {
		/// <summary>
		/// Global reference to the wrapped object's concrete class; the id_ lookups below depend on
		/// it and Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		public static IUnityAdsCacheListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IUnityAdsCacheListener> (handle, transfer);
		}

		/// <summary>
		/// Rejects handles whose object does not implement the Java cache listener interface,
		/// throwing InvalidCastException before the base constructor stores the handle.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (String.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
				              JNIEnv.GetClassNameFromInstance (handle), "com.unity3d.ads.android.cache.IUnityAdsCacheListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing class_ref after deletion lets Dispose run again without releasing the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUnityAdsCacheListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// The class from GetObjectClass is a local reference; it becomes a global one that
			// outlives this call, then the local one is deleted.
			IntPtr local_ref = JNIEnv.GetObjectClass (((Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IUnityAdsCacheListenerInvoker); }
		}

		/// <summary>
		/// Static, so the delegate wrapping n_OnAllCampaignsReady is created once for the type, on
		/// the first request through the getter below.
		/// </summary>
		static Delegate cb_onAllCampaignsReady;
		IntPtr id_onAllCampaignsReady;
		static Delegate GetOnAllCampaignsReadyHandler ()
		{
			if (cb_onAllCampaignsReady == null)
				cb_onAllCampaignsReady = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnAllCampaignsReady);
			return cb_onAllCampaignsReady;
		}

		static void n_OnAllCampaignsReady (IntPtr jnienv, IntPtr native__this)
		{
			// Resolves the managed listener for the Java this without taking ownership of the
			// reference and calls its OnAllCampaignsReady.
			IUnityAdsCacheListener __this = Java.Lang.Object.GetObject<IUnityAdsCacheListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnAllCampaignsReady ();
		}

		public void OnAllCampaignsReady ()
		{
			if (id_onAllCampaignsReady == IntPtr.Zero)
				id_onAllCampaignsReady = JNIEnv.GetMethodID (class_ref, "onAllCampaignsReady", "()V");
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onAllCampaignsReady);
		}

		static Delegate cb_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_;
		IntPtr id_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_;
		static Delegate GetOnCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_Handler ()
		{
			if (cb_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ == null)
				cb_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_);
			return cb_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_;
		}

		static void n_OnCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IUnityAdsCacheListener __this = Java.Lang.Object.GetObject<IUnityAdsCacheListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			// The Java argument is wrapped as its managed counterpart with DoNotTransfer, since
			// the reference belongs to the Java caller.
			Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0 = Java.Lang.Object.GetObject<Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCampaignReady (p0);
		}

		public void OnCampaignReady (Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0)
		{
			if (id_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ == IntPtr.Zero)
				id_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ = JNIEnv.GetMethodID (class_ref, "onCampaignReady", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaignHandler;)V");
			// p0 goes straight into a JValue from the managed wrapper, so unlike the string case
			// no local reference is created here and none needs deleting.
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onCampaignReady_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_, new JValue (p0));
		}

		static Delegate cb_onCampaignUpdateStarted;
		IntPtr id_onCampaignUpdateStarted;
		static Delegate GetOnCampaignUpdateStartedHandler ()
		{
			if (cb_onCampaignUpdateStarted == null)
				cb_onCampaignUpdateStarted = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr>) n_OnCampaignUpdateStarted);
			return cb_onCampaignUpdateStarted;
		}

		static void n_OnCampaignUpdateStarted (IntPtr jnienv, IntPtr native__this)
		{
			IUnityAdsCacheListener __this = Java.Lang.Object.GetObject<IUnityAdsCacheListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			__this.OnCampaignUpdateStarted ();
		}

		public void OnCampaignUpdateStarted ()
		{
			if (id_onCampaignUpdateStarted == IntPtr.Zero)
				id_onCampaignUpdateStarted = JNIEnv.GetMethodID (class_ref, "onCampaignUpdateStarted", "()V");
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onCampaignUpdateStarted);
		}

		/// <summary>
		/// Interface class used by Validate, resolved once during type initialization.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/unity3d/ads/android/cache/IUnityAdsCacheListener");
	}

	/// <summary>
	/// Hands the campaign handler from onCampaignReady to EventHandler subscribers as the read-only
	/// P0.
	/// </summary>
	public class CampaignReadyEventArgs : global::System.EventArgs {
		public CampaignReadyEventArgs (Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0)
		{
			this.p0 = p0;
		}

		Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0;
		public Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Managed listener whose Java peer has this registered name; it turns each of the three
	/// callbacks into an event on the stored sender.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/com/unity3d/ads/android/cache/IUnityAdsCacheListenerImplementor")]
	internal sealed class IUnityAdsCacheListenerImplementor : global::Java.Lang.Object, global::Com.Unity3d.Ads.Android.Cache.IUnityAdsCacheListener {

		object sender;

		public IUnityAdsCacheListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/unity3d/ads/android/cache/IUnityAdsCacheListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			// Runs the Java no-argument constructor on the peer allocated by StartCreateInstance,
			// whose local reference the base took over.
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}


		public global::System.EventHandler OnAllCampaignsReadyHandler;
		public void OnAllCampaignsReady ()
		{
			// Reading the field once into a local keeps the null check and the call on the same
			// delegate; with no handler the callback does nothing.
			var __h = OnAllCampaignsReadyHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}


		/// <summary>
		/// Typed handler: p0 reaches subscribers inside CampaignReadyEventArgs.
		/// </summary>
		public global::System.EventHandler<CampaignReadyEventArgs> OnCampaignReadyHandler;
		public void OnCampaignReady (Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0)
		{
			var __h = OnCampaignReadyHandler;
			if (__h != null)
				__h (sender, new CampaignReadyEventArgs (p0));
		}


		public global::System.EventHandler OnCampaignUpdateStartedHandler;
		public void OnCampaignUpdateStarted ()
		{
			var __h = OnCampaignUpdateStartedHandler;
			if (__h != null)
				__h (sender, new global::System.EventArgs ());
		}

		/// <summary>
		/// True only when all three handler fields are null; value is dereferenced and must not be
		/// null.
		/// </summary>
		internal static bool __IsEmpty (IUnityAdsCacheListenerImplementor value)
		{
			return value.OnAllCampaignsReadyHandler == null && value.OnCampaignReadyHandler == null && value.OnCampaignUpdateStartedHandler == null;
		}
	}
}
