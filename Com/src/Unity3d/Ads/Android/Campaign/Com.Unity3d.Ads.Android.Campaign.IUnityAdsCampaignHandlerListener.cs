/*
 * Declares a Java callback interface with one method and two bridges for it. The invoker wraps a
 * Java object that implements the interface, so a call from C# goes through JNI to Java. The
 * implementor is a Java peer whose callback raises a .NET EventHandler with
 * UnityAdsCampaignHandlerEventArgs. A call from Java lands in n_OnCampaignHandled, which looks up
 * the managed wrappers for both handles and calls OnCampaignHandled on the receiver. Each invoker
 * holds a global reference to its object's runtime class, and Dispose releases it.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Campaign
{
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.unity3d.ads.android.campaign']/interface[@name='IUnityAdsCampaignHandlerListener']"
	[Register ("com/unity3d/ads/android/campaign/IUnityAdsCampaignHandlerListener", "", "Com.Unity3d.Ads.Android.Campaign.IUnityAdsCampaignHandlerListenerInvoker", DoNotGenerateAcw=true)]
	public interface IUnityAdsCampaignHandlerListener : IJavaObject
	{

		/// <summary>
		/// The third Register argument names the static method in the invoker that supplies the
		/// native callback delegate for this Java method.
		/// </summary>
		[Register ("onCampaignHandled", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaignHandler;)V", "GetOnCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_Handler:Com.Unity3d.Ads.Android.Campaign.IUnityAdsCampaignHandlerListenerInvoker, UnityAdsBinding")]
		void OnCampaignHandled (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0);

	}

	[global::Android.Runtime.Register ("com/unity3d/ads/android/campaign/IUnityAdsCampaignHandlerListener", DoNotGenerateAcw=true)]
	internal class IUnityAdsCampaignHandlerListenerInvoker : global::Java.Lang.Object, IUnityAdsCampaignHandlerListener {
		/// <summary>
		/// A global reference to the wrapped object's runtime class, not to the interface; it is
		/// used for method ID lookup and as ThresholdClass.
		/// </summary>
		IntPtr class_ref;

		public static IUnityAdsCampaignHandlerListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return global::Java.Lang.Object.GetObject<IUnityAdsCampaignHandlerListener> (handle, transfer);
		}

		static IntPtr Validate (IntPtr handle)
		{
			// Validate runs inside the base-constructor argument, so a handle that doesn't
			// implement the interface throws InvalidCastException, naming its real Java class,
			// before any wrapper takes it over.
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref)) {
				throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.", JNIEnv.GetClassNameFromInstance (handle), "com.unity3d.ads.android.campaign.IUnityAdsCampaignHandlerListener"));
			}

			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Zeroing the field after deleting it means a second Dispose won't delete the same
			// global reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUnityAdsCampaignHandlerListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference; it is promoted to a global one so it
			// outlives the current JNI frame, and then the local copy is freed.
			IntPtr local_ref = JNIEnv.GetObjectClass (Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (IUnityAdsCampaignHandlerListenerInvoker); }
		}

		static Delegate cb_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_;
		static Delegate GetOnCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_Handler ()
		{
			// The delegate is built once and cached in the static field, so every registration
			// gets the same instance.
			if (cb_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ == null)
				cb_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_);
			return cb_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_;
		}

		static void n_OnCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			// DoNotTransfer is used because both handles stay owned by the Java caller, so the
			// wrappers must not take them over.
			global::Com.Unity3d.Ads.Android.Campaign.IUnityAdsCampaignHandlerListener __this = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Campaign.IUnityAdsCampaignHandlerListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0 = global::Java.Lang.Object.GetObject<global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler> (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnCampaignHandled (p0);
		}

		/// <summary>
		/// This is an instance field, not a static one, because class_ref is this object's own
		/// runtime class, so each invoker caches its own method ID.
		/// </summary>
		IntPtr id_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_;
		public unsafe void OnCampaignHandled (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0)
		{
			if (id_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ == IntPtr.Zero)
				id_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_ = JNIEnv.GetMethodID (class_ref, "onCampaignHandled", "(Lcom/unity3d/ads/android/campaign/UnityAdsCampaignHandler;)V");
			IntPtr native_p0 = JNIEnv.ToLocalJniHandle (p0);
			try {
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (native_p0);
				JNIEnv.CallVoidMethod  (Handle, id_onCampaignHandled_Lcom_unity3d_ads_android_campaign_UnityAdsCampaignHandler_, __args);
			} finally {
				JNIEnv.DeleteLocalRef (native_p0);
			}
		}

		/// <summary>
		/// The interface class handle is looked up when the type is initialised; Validate uses it
		/// to check incoming handles.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/unity3d/ads/android/campaign/IUnityAdsCampaignHandlerListener");
	}

	public class UnityAdsCampaignHandlerEventArgs : global::System.EventArgs
	{
		private UnityAdsCampaignHandler p0;

		public UnityAdsCampaignHandlerEventArgs (UnityAdsCampaignHandler p0)
		{
			this.p0 = p0;
		}

		public UnityAdsCampaignHandler P0 {
			get { return p0; }
		}
	}

	[global::Android.Runtime.Register ("mono/com/unity3d/ads/android/campaign/IUnityAdsCampaignHandlerListenerImplementor")]
	internal sealed class IUnityAdsCampaignHandlerListenerImplementor : global::Java.Lang.Object, IUnityAdsCampaignHandlerListener {

		object sender;

		/// <summary>
		/// Creates the Java peer by class name with its no-argument constructor, then keeps sender
		/// so events report it.
		/// </summary>
		public IUnityAdsCampaignHandlerListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/unity3d/ads/android/campaign/IUnityAdsCampaignHandlerListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}

		/// <summary>
		/// A public delegate field rather than an event, so handlers are combined with += and any
		/// code can clear or replace it.
		/// </summary>
		public global::System.EventHandler<UnityAdsCampaignHandlerEventArgs> Handler;

		public void OnCampaignHandled (global::Com.Unity3d.Ads.Android.Campaign.UnityAdsCampaignHandler p0)
		{
			// Copying the field into a local first means a handler removed between the null check
			// and the call can't cause a null invocation.
			global::System.EventHandler<UnityAdsCampaignHandlerEventArgs> handler = Handler;
			if (handler != null)
				handler (sender, new UnityAdsCampaignHandlerEventArgs (p0));
		}

		internal static bool __IsEmpty (IUnityAdsCampaignHandlerListenerImplementor value)
		{
			// Returns true when no handler is attached; value is dereferenced, so it must not be
			// null.
			return value.Handler == null;
		}
	}
}
