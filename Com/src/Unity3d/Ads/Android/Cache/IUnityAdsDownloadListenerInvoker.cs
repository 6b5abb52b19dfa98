/*
 * Bridges the Java download-listener interface and .NET in both directions. The invoker wraps a
 * Java object that implements the interface. Its .NET methods look up the Java method once, turn
 * the string into a JNI string and call through JNI. Its static n_ methods take calls coming from
 * Java, find the .NET object for the handle and call its method. The implementor is a Java-side
 * peer whose two callbacks raise .NET handlers with an event-args object holding the string
 * argument.
 */
using System;
using Android.Runtime;

namespace Com.Unity3d.Ads.Android.Cache
{
	[Register ("com/unity3d/ads/android/cache/IUnityAdsDownloadListener", DoNotGenerateAcw=true)]
	internal class IUnityAdsDownloadListenerInvoker : Java.Lang.Object, IUnityAdsDownloadListener {
		/// <summary>
		/// Global reference to the wrapped object's own Java class, used as the threshold class and
		/// for method lookups; Dispose releases it.
		/// </summary>
		IntPtr class_ref;

		public static IUnityAdsDownloadListener GetObject (IntPtr handle, JniHandleOwnership transfer)
		{
			return Java.Lang.Object.GetObject<IUnityAdsDownloadListener> (handle, transfer);
		}

		/// <summary>
		/// Validate runs before the base constructor takes the handle, so a handle whose object
		/// does not implement the interface throws InvalidCastException instead of being wrapped.
		/// </summary>
		static IntPtr Validate (IntPtr handle)
		{
			if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
				throw new InvalidCastException (String.Format ("Unable to convert instance of type '{0}' to type '{1}'.", 
				              JNIEnv.GetClassNameFromInstance (handle), "com.unity3d.ads.android.cache.IUnityAdsDownloadListener"));
			return handle;
		}

		protected override void Dispose (bool disposing)
		{
			// Global references live until deleted explicitly; zeroing the field afterwards keeps
			// a second Dispose from deleting the same reference twice.
			if (this.class_ref != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (this.class_ref);
			this.class_ref = IntPtr.Zero;
			base.Dispose (disposing);
		}

		public IUnityAdsDownloadListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
		{
			// GetObjectClass returns a local reference, which is valid only in the current JNI
			// frame, so it is promoted to a global one and the local is freed at once.
			IntPtr local_ref = JNIEnv.GetObjectClass (((Java.Lang.Object) this).Handle);
			this.class_ref = JNIEnv.NewGlobalRef (local_ref);
			JNIEnv.DeleteLocalRef (local_ref);
		}

		protected override IntPtr ThresholdClass {
			get { return this.class_ref; }
		}

		protected override Type ThresholdType {
			get { return typeof (IUnityAdsDownloadListenerInvoker); }
		}

		/// <summary>
		/// The delegate is created on first request and kept in a static, so every instance shares
		/// it and it stays referenced while Java may call it.
		/// </summary>
		static Delegate cb_onFileDownloadCancelled_Ljava_lang_String_;
		/// <summary>
		/// Per-instance method id, looked up on the first call against this object's class and
		/// reused afterwards.
		/// </summary>
		IntPtr id_onFileDownloadCancelled_Ljava_lang_String_;
		static Delegate GetOnFileDownloadCancelled_Ljava_lang_String_Handler ()
		{
			if (cb_onFileDownloadCancelled_Ljava_lang_String_ == null)
				cb_onFileDownloadCancelled_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnFileDownloadCancelled_Ljava_lang_String_);
			return cb_onFileDownloadCancelled_Ljava_lang_String_;
		}

		/// <summary>
		/// Entry point for calls from Java; DoNotTransfer leaves ownership of the object and string
		/// references with the caller.
		/// </summary>
		static void n_OnFileDownloadCancelled_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IUnityAdsDownloadListener __this = Java.Lang.Object.GetObject<IUnityAdsDownloadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFileDownloadCancelled (p0);
		}

		public void OnFileDownloadCancelled (string p0)
		{
			// The signature "(Ljava/lang/String;)V" selects the overload taking one String and
			// returning void.
			if (id_onFileDownloadCancelled_Ljava_lang_String_ == IntPtr.Zero)
				id_onFileDownloadCancelled_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onFileDownloadCancelled", "(Ljava/lang/String;)V");
			// NewString creates a local reference that must be freed after the call, or repeated
			// calls would fill the local reference table.
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onFileDownloadCancelled_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		static Delegate cb_onFileDownloadCompleted_Ljava_lang_String_;
		IntPtr id_onFileDownloadCompleted_Ljava_lang_String_;
		/// <summary>
		/// Same pattern as the cancelled callback, for the completed callback.
		/// </summary>
		static Delegate GetOnFileDownloadCompleted_Ljava_lang_String_Handler ()
		{
			if (cb_onFileDownloadCompleted_Ljava_lang_String_ == null)
				cb_onFileDownloadCompleted_Ljava_lang_String_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_OnFileDownloadCompleted_Ljava_lang_String_);
			return cb_onFileDownloadCompleted_Ljava_lang_String_;
		}

		static void n_OnFileDownloadCompleted_Ljava_lang_String_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			IUnityAdsDownloadListener __this = Java.Lang.Object.GetObject<IUnityAdsDownloadListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
			string p0 = JNIEnv.GetString (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.OnFileDownloadCompleted (p0);
		}

		public void OnFileDownloadCompleted (string p0)
		{
			if (id_onFileDownloadCompleted_Ljava_lang_String_ == IntPtr.Zero)
				id_onFileDownloadCompleted_Ljava_lang_String_ = JNIEnv.GetMethodID (class_ref, "onFileDownloadCompleted", "(Ljava/lang/String;)V");
			IntPtr native_p0 = JNIEnv.NewString (p0);
			JNIEnv.CallVoidMethod (((Java.Lang.Object) this).Handle, id_onFileDownloadCompleted_Ljava_lang_String_, new JValue (native_p0));
			JNIEnv.DeleteLocalRef (native_p0);
		}

		/// <summary>
		/// Resolved once when the type is initialized; Validate checks each handle against it.
		/// </summary>
		static IntPtr java_class_ref = JNIEnv.FindClass ("com/unity3d/ads/android/cache/IUnityAdsDownloadListener");
	}

	/// <summary>
	/// Immutable carrier for the string argument of a cancelled download.
	/// </summary>
	public class FileDownloadCancelledEventArgs : global::System.EventArgs {
		public FileDownloadCancelledEventArgs (string p0)
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	}

	public class FileDownloadCompletedEventArgs : global::System.EventArgs {
		public FileDownloadCompletedEventArgs (string p0)
		{
			this.p0 = p0;
		}

		string p0;
		public string P0 {
			get { return p0; }
		}
	}

	/// <summary>
	/// Java-side object that forwards the two download callbacks to .NET handlers, each raised with
	/// the stored sender.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("mono/com/unity3d/ads/android/cache/IUnityAdsDownloadListenerImplementor")]
	internal sealed class IUnityAdsDownloadListenerImplementor : global::Java.Lang.Object, global::Com.Unity3d.Ads.Android.Cache.IUnityAdsDownloadListener {

		/// <summary>
		/// Passed as the sender of every event this peer raises.
		/// </summary>
		object sender;

		/// <summary>
		/// StartCreateInstance runs the Java no-argument constructor and returns a local reference,
		/// which TransferLocalRef hands to the base; FinishCreateInstance completes setup once
		/// Handle is set.
		/// </summary>
		public IUnityAdsDownloadListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/unity3d/ads/android/cache/IUnityAdsDownloadListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (Handle, "()V");
			this.sender = sender;
		}


		public global::System.EventHandler<FileDownloadCancelledEventArgs> OnFileDownloadCancelledHandler;
		public void OnFileDownloadCancelled (string p0)
		{
			// Copying the handler before the null check keeps a handler removed on another thread
			// between the check and the call from causing a null dereference.
			var __h = OnFileDownloadCancelledHandler;
			if (__h != null)
				__h (sender, new FileDownloadCancelledEventArgs (p0));
		}


		public global::System.EventHandler<FileDownloadCompletedEventArgs> OnFileDownloadCompletedHandler;
		public void OnFileDownloadCompleted (string p0)
		{
			var __h = OnFileDownloadCompletedHandler;
			if (__h != null)
				__h (sender, new FileDownloadCompletedEventArgs (p0));
		}
	}
}
