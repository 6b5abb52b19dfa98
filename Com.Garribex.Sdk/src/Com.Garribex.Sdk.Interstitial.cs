/*
 * Wraps a Java interstitial class and its nested listener interface so managed code can call into
 * Java through JNI, and Java can call back into managed listeners. Calls on the wrapper resolve
 * the Java class once and look up each method ID on first use, caching it in a field. They then
 * pack the arguments into a stack-allocated JValue array in signature order and invoke the method
 * through JNIEnv. String arguments become Java local references that are released after the call.
 * Listener events run the other way: Java invokes the n_* callbacks, which find the managed
 * listener and forward each event to it.
 */
using System;
using System.Text;
using Android.Runtime;

namespace Com.Garribex.Sdk {
	/// <summary>
	/// Binds this sealed wrapper to the Java class at the given path. DoNotGenerateAcw means no
	/// Java callable wrapper is produced for it, because the Java class already exists.
	/// </summary>
	[global::Android.Runtime.RegisterAttribute ("com/garribex/sdk/Interstitial", DoNotGenerateAcw=true)]
	public sealed class Interstitial : global::Java.Lang.Object {
		/// <summary>
		/// Cached Java class handle. It starts at zero and is filled by the first read of
		/// class_ref.
		/// </summary>
		internal static IntPtr java_class_handle;
		/// <summary>
		/// Each read passes java_class_handle by reference, so FindClass looks the class up only
		/// while the handle is still zero and returns the stored handle afterwards. Every instance
		/// and static method ID below is resolved against this class.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/garribex/sdk/Interstitial", ref java_class_handle);
			}
		}

		/// <summary>
		/// Together with ThresholdType, tells the Java.Lang.Object base which Java class and which
		/// managed type this wrapper binds.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (Interstitial); }
		}

		/// <summary>
		/// Wraps an existing Java reference, with transfer saying whether this wrapper takes over
		/// the caller's reference. There is no public constructor; the static Load* methods obtain
		/// instances by wrapping the returned Java object through GetObject.
		/// </summary>
		internal Interstitial (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {
		}

		/// <summary>
		/// Method IDs start at zero, are looked up on first use and are reused by every later call.
		/// The same lazy pattern repeats for each id_ field in this class.
		/// </summary>
		static IntPtr id_isReadyToShow;
		public bool IsReadyToShow {
			[Register ("isReadyToShow", "()Z", "GetIsReadyToShowHandler")]
			get {
				// '()Z' is the JNI signature for no arguments returning boolean, which is why
				// CallBooleanMethod is used on this instance's Handle.
				if (id_isReadyToShow == IntPtr.Zero)
					id_isReadyToShow = JNIEnv.GetMethodID (class_ref, "isReadyToShow", "()Z");
				return JNIEnv.CallBooleanMethod  (Handle, id_isReadyToShow);
			}
		}

		static IntPtr id_load;
		[Register ("load", "()V", "")]
		public unsafe void Load ()
		{
			// '()V' takes no arguments and returns nothing, so CallVoidMethod needs no argument
			// array here.
			if (id_load == IntPtr.Zero)
				id_load = JNIEnv.GetMethodID (class_ref, "load", "()V");
			JNIEnv.CallVoidMethod (Handle, id_load);
		}

		/// <summary>
		/// Static method IDs are looked up with GetStaticMethodID and are called on class_ref
		/// rather than on an instance Handle, since these factories run without an existing
		/// wrapper.
		/// </summary>
		static IntPtr id_loadAchievementInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Lcom_garribex_sdk_Interstitial_InterstitialListener_;
		[Register ("loadAchievementInterstitial", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/net/URL;Lcom/garribex/sdk/Interstitial$InterstitialListener;)Lcom/garribex/sdk/Interstitial;", "")]
		public static unsafe global::Com.Garribex.Sdk.Interstitial LoadAchievementInterstitial (global::Android.Content.Context p0, string p1, string p2, global::Java.Net.URL p3, global::Com.Garribex.Sdk.Interstitial.IInterstitialListener p4)
		{
			if (id_loadAchievementInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Lcom_garribex_sdk_Interstitial_InterstitialListener_ == IntPtr.Zero)
				id_loadAchievementInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Lcom_garribex_sdk_Interstitial_InterstitialListener_ = JNIEnv.GetStaticMethodID (class_ref, "loadAchievementInterstitial", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/net/URL;Lcom/garribex/sdk/Interstitial$InterstitialListener;)Lcom/garribex/sdk/Interstitial;");
			// Managed strings cannot be passed through JNI directly, so each one becomes a new
			// Java string local reference. These references are released in the finally block
			// whatever the call does.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			try {
				// Five slots, one per parameter of the JNI signature, in exactly its order. For
				// example, slot 3 carries the URL p3 as-is because it is already a Java object.
				JValue* __args = stackalloc JValue [5];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (p3);
				__args [4] = new JValue (p4);
				// TransferLocalRef hands the returned local reference to the new wrapper, which
				// then owns it. For that reason the result is not passed to DeleteLocalRef.
				global::Com.Garribex.Sdk.Interstitial __ret = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (JNIEnv.CallStaticObjectMethod  (class_ref, id_loadAchievementInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Lcom_garribex_sdk_Interstitial_InterstitialListener_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Runs after the return value has been wrapped, or after an exception from the
				// call, so the two string references never outlive this method.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
			}
		}

		static IntPtr id_loadBreakInterstitial_Landroid_content_Context_Lcom_garribex_sdk_Interstitial_InterstitialListener_;
		[Register ("loadBreakInterstitial", "(Landroid/content/Context;Lcom/garribex/sdk/Interstitial$InterstitialListener;)Lcom/garribex/sdk/Interstitial;", "")]
		public static unsafe global::Com.Garribex.Sdk.Interstitial LoadBreakInterstitial (global::Android.Content.Context p0, global::Com.Garribex.Sdk.Interstitial.IInterstitialListener p1)
		{
			// Same lazy static lookup as above, keyed to the two-argument signature taking a
			// context and a listener.
			if (id_loadBreakInterstitial_Landroid_content_Context_Lcom_garribex_sdk_Interstitial_InterstitialListener_ == IntPtr.Zero)
				id_loadBreakInterstitial_Landroid_content_Context_Lcom_garribex_sdk_Interstitial_InterstitialListener_ = JNIEnv.GetStaticMethodID (class_ref, "loadBreakInterstitial", "(Landroid/content/Context;Lcom/garribex/sdk/Interstitial$InterstitialListener;)Lcom/garribex/sdk/Interstitial;");
			// There are no string arguments here, so there are no local references to free and no
			// try/finally is needed.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			global::Com.Garribex.Sdk.Interstitial __ret = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (JNIEnv.CallStaticObjectMethod  (class_ref, id_loadBreakInterstitial_Landroid_content_Context_Lcom_garribex_sdk_Interstitial_InterstitialListener_, __args), JniHandleOwnership.TransferLocalRef);
			return __ret;
		}

		static IntPtr id_loadRescueInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Ljava_lang_String_Lcom_garribex_sdk_Interstitial_InterstitialListener_;
		[Register ("loadRescueInterstitial", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/net/URL;Ljava/lang/String;Lcom/garribex/sdk/Interstitial$InterstitialListener;)Lcom/garribex/sdk/Interstitial;", "")]
		public static unsafe global::Com.Garribex.Sdk.Interstitial LoadRescueInterstitial (global::Android.Content.Context p0, string p1, string p2, string p3, string p4, global::Java.Net.URL p5, string p6, global::Com.Garribex.Sdk.Interstitial.IInterstitialListener p7)
		{
			if (id_loadRescueInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Ljava_lang_String_Lcom_garribex_sdk_Interstitial_InterstitialListener_ == IntPtr.Zero)
				id_loadRescueInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Ljava_lang_String_Lcom_garribex_sdk_Interstitial_InterstitialListener_ = JNIEnv.GetStaticMethodID (class_ref, "loadRescueInterstitial", "(Landroid/content/Context;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/lang/String;Ljava/net/URL;Ljava/lang/String;Lcom/garribex/sdk/Interstitial$InterstitialListener;)Lcom/garribex/sdk/Interstitial;");
			// Only the string parameters p1 to p4 and p6 need conversion. The URL p5 sits between
			// them and is passed directly in slot 5.
			IntPtr native_p1 = JNIEnv.NewString (p1);
			IntPtr native_p2 = JNIEnv.NewString (p2);
			IntPtr native_p3 = JNIEnv.NewString (p3);
			IntPtr native_p4 = JNIEnv.NewString (p4);
			IntPtr native_p6 = JNIEnv.NewString (p6);
			try {
				// Eight slots mirror the signature: context, four strings, URL, string, listener.
				// Slot 6 therefore holds native_p6 and slot 7 the listener p7.
				JValue* __args = stackalloc JValue [8];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (native_p2);
				__args [3] = new JValue (native_p3);
				__args [4] = new JValue (native_p4);
				__args [5] = new JValue (p5);
				__args [6] = new JValue (native_p6);
				__args [7] = new JValue (p7);
				global::Com.Garribex.Sdk.Interstitial __ret = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (JNIEnv.CallStaticObjectMethod  (class_ref, id_loadRescueInterstitial_Landroid_content_Context_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_lang_String_Ljava_net_URL_Ljava_lang_String_Lcom_garribex_sdk_Interstitial_InterstitialListener_, __args), JniHandleOwnership.TransferLocalRef);
				return __ret;
			} finally {
				// Frees exactly the five converted strings. p0, p5 and p7 belong to the caller and
				// are not released here.
				JNIEnv.DeleteLocalRef (native_p1);
				JNIEnv.DeleteLocalRef (native_p2);
				JNIEnv.DeleteLocalRef (native_p3);
				JNIEnv.DeleteLocalRef (native_p4);
				JNIEnv.DeleteLocalRef (native_p6);
			}
		}

		static IntPtr id_setUnitTesting_Z;
		[Register ("setUnitTesting", "(Z)V", "")]
		public unsafe void SetUnitTesting (bool p0)
		{
			// '(Z)V' takes one boolean and returns nothing. The bool is packed into the single
			// JValue slot below.
			if (id_setUnitTesting_Z == IntPtr.Zero)
				id_setUnitTesting_Z = JNIEnv.GetMethodID (class_ref, "setUnitTesting", "(Z)V");
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			JNIEnv.CallVoidMethod (Handle, id_setUnitTesting_Z, __args);
		}

		static IntPtr id_show;
		[Register ("show", "()V", "")]
		public unsafe void Show ()
		{
			// Instance call with no arguments; like Load, it goes through this wrapper's Handle
			// and cached ID.
			if (id_show == IntPtr.Zero)
				id_show = JNIEnv.GetMethodID (class_ref, "show", "()V");
			JNIEnv.CallVoidMethod (Handle, id_show);
		}

		static IntPtr id_showAndLoadNext;
		[Register ("showAndLoadNext", "()V", "")]
		public unsafe void ShowAndLoadNext ()
		{
			// Same no-argument instance pattern as Show, with its own cached method ID.
			if (id_showAndLoadNext == IntPtr.Zero)
				id_showAndLoadNext = JNIEnv.GetMethodID (class_ref, "showAndLoadNext", "()V");
			JNIEnv.CallVoidMethod (Handle, id_showAndLoadNext);
		}

		/// <summary>
		/// Managed proxy for a Java object that implements the listener interface. Its interface
		/// methods forward calls to that Java object, while its static n_* methods carry Java calls
		/// into managed implementations.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("com/garribex/sdk/Interstitial$InterstitialListener", DoNotGenerateAcw=true)]
		internal class IInterstitialListenerInvoker : global::Java.Lang.Object, global::Com.Garribex.Sdk.Interstitial.IInterstitialListener {

			/// <summary>
			/// Global reference to the runtime class of the wrapped object; it hides the outer
			/// static class_ref. Method IDs in this invoker are resolved against it, and Dispose
			/// owns and frees it.
			/// </summary>
			IntPtr class_ref;

			/// <summary>
			/// Returns the managed peer for a handle typed as the listener interface. transfer
			/// carries the same ownership meaning as in the constructor.
			/// </summary>
			public static global::Com.Garribex.Sdk.Interstitial.IInterstitialListener GetObject (IntPtr handle, JniHandleOwnership transfer)
			{
				return global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial.IInterstitialListener> (handle, transfer);
			}

			static IntPtr Validate (IntPtr handle)
			{
				// Runs inside the base-constructor argument, so a handle that is not an instance
				// of the listener interface throws InvalidCastException before any wrapping
				// happens. The message names the object's actual Java class and the expected
				// interface.
				if (!JNIEnv.IsInstanceOf (handle, java_class_ref))
					throw new InvalidCastException (string.Format ("Unable to convert instance of type '{0}' to type '{1}'.",
							JNIEnv.GetClassNameFromInstance (handle), "com.garribex.sdk.Interstitial.InterstitialListener"));
				return handle;
			}

			protected override void Dispose (bool disposing)
			{
				// Deletes the global class reference at most once; zeroing it afterwards makes a
				// repeated Dispose skip the delete.
				if (this.class_ref != IntPtr.Zero)
					JNIEnv.DeleteGlobalRef (this.class_ref);
				this.class_ref = IntPtr.Zero;
				base.Dispose (disposing);
			}

			public IInterstitialListenerInvoker (IntPtr handle, JniHandleOwnership transfer) : base (Validate (handle), transfer)
			{
				// GetObjectClass returns a local reference that is valid only in the current JNI
				// frame. It is therefore promoted to a global reference for the invoker's
				// lifetime, and the local one is freed right away.
				IntPtr local_ref = JNIEnv.GetObjectClass (((global::Java.Lang.Object) this).Handle);
				this.class_ref = JNIEnv.NewGlobalRef (local_ref);
				JNIEnv.DeleteLocalRef (local_ref);
			}

			/// <summary>
			/// Class of the listener interface itself, looked up when the type is first initialised
			/// and read only by Validate.
			/// </summary>
			static IntPtr java_class_ref = JNIEnv.FindClass ("com/garribex/sdk/Interstitial$InterstitialListener");

			/// <summary>
			/// Reports the wrapped object's own class rather than the interface class, matching the
			/// class the method IDs are resolved against.
			/// </summary>
			protected override IntPtr ThresholdClass {
				get { return this.class_ref; }
			}

			protected override global::System.Type ThresholdType {
				get { return typeof (IInterstitialListenerInvoker); }
			}

			/// <summary>
			/// Caches the native callback delegate, so it is created once and stays referenced for
			/// as long as Java may still call it.
			/// </summary>
			static Delegate cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_;
#pragma warning disable 0169
			/// <summary>
			/// Named in the Register attribute of InterstitialAdWasRewarded; it returns the
			/// delegate bound to the native method. The Action's three IntPtr values are the JNI
			/// environment, the Java this and the Interstitial argument.
			/// </summary>
			static Delegate GetInterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_Handler ()
			{
				if (cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ == null)
					cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_);
				return cb_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_;
			}

			/// <summary>
			/// Entry point from Java. It turns the raw this handle and argument into managed
			/// objects with DoNotTransfer, because Java keeps ownership of the references it passes
			/// in, then dispatches to the managed implementation.
			/// </summary>
			static void n_InterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Garribex.Sdk.Interstitial.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Garribex.Sdk.Interstitial p0 = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.InterstitialAdWasRewarded (p0);
			}
#pragma warning restore 0169

			/// <summary>
			/// Unlike the outer class, method IDs here are per instance, because they are looked up
			/// against each object's own class_ref.
			/// </summary>
			IntPtr id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_;
			/// <summary>
			/// Managed-to-Java direction: calls the wrapped Java listener, passing the Interstitial
			/// as its single argument.
			/// </summary>
			public unsafe void InterstitialAdWasRewarded (global::Com.Garribex.Sdk.Interstitial p0)
			{
				if (id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
					id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialAdWasRewarded", "(Lcom/garribex/sdk/Interstitial;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_interstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_, __args);
			}

			static Delegate cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_;
#pragma warning disable 0169
			/// <summary>
			/// Five IntPtr values this time: environment, this, the Interstitial, the message
			/// string and the Throwable.
			/// </summary>
			static Delegate GetInterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_Handler ()
			{
				if (cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ == null)
					cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr, IntPtr, IntPtr>) n_InterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_);
				return cb_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_;
			}

			/// <summary>
			/// Same pattern with three arguments. The message is copied into a managed string and
			/// the Throwable is wrapped, all without taking ownership.
			/// </summary>
			static void n_InterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
			{
				global::Com.Garribex.Sdk.Interstitial.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Garribex.Sdk.Interstitial p0 = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
				string p1 = JNIEnv.GetString (native_p1, JniHandleOwnership.DoNotTransfer);
				global::Java.Lang.Throwable p2 = global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (native_p2, JniHandleOwnership.DoNotTransfer);
				__this.InterstitialDidFail (p0, p1, p2);
			}
#pragma warning restore 0169

			IntPtr id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_;
			public unsafe void InterstitialDidFail (global::Com.Garribex.Sdk.Interstitial p0, string p1, global::Java.Lang.Throwable p2)
			{
				if (id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ == IntPtr.Zero)
					id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_ = JNIEnv.GetMethodID (class_ref, "interstitialDidFail", "(Lcom/garribex/sdk/Interstitial;Ljava/lang/String;Ljava/lang/Throwable;)V");
				// The message becomes a Java local reference, released once the call returns.
				IntPtr native_p1 = JNIEnv.NewString (p1);
				JValue* __args = stackalloc JValue [3];
				__args [0] = new JValue (p0);
				__args [1] = new JValue (native_p1);
				__args [2] = new JValue (p2);
				JNIEnv.CallVoidMethod (Handle, id_interstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_, __args);
				JNIEnv.DeleteLocalRef (native_p1);
			}

			static Delegate cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_;
#pragma warning disable 0169
			/// <summary>
			/// Same shape as the other single-argument handlers: environment, this and the
			/// Interstitial.
			/// </summary>
			static Delegate GetInterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_Handler ()
			{
				if (cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ == null)
					cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_);
				return cb_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_;
			}

			/// <summary>
			/// Wraps the handles with DoNotTransfer and forwards the receive event to the managed
			/// listener.
			/// </summary>
			static void n_InterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Garribex.Sdk.Interstitial.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Garribex.Sdk.Interstitial p0 = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.InterstitialDidReceiveAd (p0);
			}
#pragma warning restore 0169

			IntPtr id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_;
			/// <summary>
			/// Forwards to the Java listener's interstitialDidReceiveAd with the Interstitial as
			/// its only argument.
			/// </summary>
			public unsafe void InterstitialDidReceiveAd (global::Com.Garribex.Sdk.Interstitial p0)
			{
				if (id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
					id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialDidReceiveAd", "(Lcom/garribex/sdk/Interstitial;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_interstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_, __args);
			}

			static Delegate cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in the Register attribute of InterstitialDidShow, cached after the
			/// first request.
			/// </summary>
			static Delegate GetInterstitialDidShow_Lcom_garribex_sdk_Interstitial_Handler ()
			{
				if (cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ == null)
					cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialDidShow_Lcom_garribex_sdk_Interstitial_);
				return cb_interstitialDidShow_Lcom_garribex_sdk_Interstitial_;
			}

			/// <summary>
			/// Maps this and the Interstitial to managed objects and calls InterstitialDidShow on
			/// the managed implementation.
			/// </summary>
			static void n_InterstitialDidShow_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Garribex.Sdk.Interstitial.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Garribex.Sdk.Interstitial p0 = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.InterstitialDidShow (p0);
			}
#pragma warning restore 0169

			IntPtr id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_;
			/// <summary>
			/// Calls the Java listener's interstitialDidShow through this object's cached method
			/// ID.
			/// </summary>
			public unsafe void InterstitialDidShow (global::Com.Garribex.Sdk.Interstitial p0)
			{
				if (id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
					id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialDidShow", "(Lcom/garribex/sdk/Interstitial;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_interstitialDidShow_Lcom_garribex_sdk_Interstitial_, __args);
			}

			static Delegate cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in the Register attribute of InterstitialWasDismissed, cached after
			/// the first request.
			/// </summary>
			static Delegate GetInterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_Handler ()
			{
				if (cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ == null)
					cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_);
				return cb_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_;
			}

			/// <summary>
			/// Maps the borrowed handles to managed objects and forwards the dismissal to the
			/// managed listener.
			/// </summary>
			static void n_InterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Garribex.Sdk.Interstitial.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Garribex.Sdk.Interstitial p0 = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.InterstitialWasDismissed (p0);
			}
#pragma warning restore 0169

			IntPtr id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_;
			/// <summary>
			/// Calls the Java listener's interstitialWasDismissed with one Interstitial argument.
			/// </summary>
			public unsafe void InterstitialWasDismissed (global::Com.Garribex.Sdk.Interstitial p0)
			{
				if (id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
					id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialWasDismissed", "(Lcom/garribex/sdk/Interstitial;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_interstitialWasDismissed_Lcom_garribex_sdk_Interstitial_, __args);
			}

			static Delegate cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_;
#pragma warning disable 0169
			/// <summary>
			/// Handler named in the Register attribute of InterstitialWasTapped, cached after the
			/// first request.
			/// </summary>
			static Delegate GetInterstitialWasTapped_Lcom_garribex_sdk_Interstitial_Handler ()
			{
				if (cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ == null)
					cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ = JNINativeWrapper.CreateDelegate ((Action<IntPtr, IntPtr, IntPtr>) n_InterstitialWasTapped_Lcom_garribex_sdk_Interstitial_);
				return cb_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_;
			}

			/// <summary>
			/// Maps the borrowed handles to managed objects and forwards the tap to the managed
			/// listener.
			/// </summary>
			static void n_InterstitialWasTapped_Lcom_garribex_sdk_Interstitial_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
			{
				global::Com.Garribex.Sdk.Interstitial.IInterstitialListener __this = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial.IInterstitialListener> (jnienv, native__this, JniHandleOwnership.DoNotTransfer);
				global::Com.Garribex.Sdk.Interstitial p0 = global::Java.Lang.Object.GetObject<global::Com.Garribex.Sdk.Interstitial> (native_p0, JniHandleOwnership.DoNotTransfer);
				__this.InterstitialWasTapped (p0);
			}
#pragma warning restore 0169

			IntPtr id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_;
			/// <summary>
			/// Calls the Java listener's interstitialWasTapped with one Interstitial argument.
			/// </summary>
			public unsafe void InterstitialWasTapped (global::Com.Garribex.Sdk.Interstitial p0)
			{
				if (id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ == IntPtr.Zero)
					id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_ = JNIEnv.GetMethodID (class_ref, "interstitialWasTapped", "(Lcom/garribex/sdk/Interstitial;)V");
				JValue* __args = stackalloc JValue [1];
				__args [0] = new JValue (p0);
				JNIEnv.CallVoidMethod (Handle, id_interstitialWasTapped_Lcom_garribex_sdk_Interstitial_, __args);
			}
		}

		/// <summary>
		/// The third argument names the invoker type, which wraps a Java listener object that has
		/// no managed peer.
		/// </summary>
		[global::Android.Runtime.Register ("com/garribex/sdk/Interstitial$InterstitialListener", "", "Com.Garribex.Sdk.Interstitial/IInterstitialListenerInvoker")]
		public interface IInterstitialListener : IJavaObject, IDisposable {

			/// <summary>
			/// Each Register gives the Java method name, its JNI signature and the handler getter,
			/// with its declaring type and assembly, that connects Java calls to the matching n_*
			/// callback.
			/// </summary>
			[global::Android.Runtime.Register ("interstitialAdWasRewarded", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialAdWasRewarded_Lcom_garribex_sdk_Interstitial_Handler:Com.Garribex.Sdk.Interstitial/IInterstitialListenerInvoker, NorneTec")]
			void InterstitialAdWasRewarded (global::Com.Garribex.Sdk.Interstitial p0);

			/// <summary>
			/// The only listener method with more than one argument: an Interstitial, a string and
			/// a Throwable.
			/// </summary>
			[global::Android.Runtime.Register ("interstitialDidFail", "(Lcom/garribex/sdk/Interstitial;Ljava/lang/String;Ljava/lang/Throwable;)V", "GetInterstitialDidFail_Lcom_garribex_sdk_Interstitial_Ljava_lang_String_Ljava_lang_Throwable_Handler:Com.Garribex.Sdk.Interstitial/IInterstitialListenerInvoker, NorneTec")]
			void InterstitialDidFail (global::Com.Garribex.Sdk.Interstitial p0, string p1, global::Java.Lang.Throwable p2);

			[global::Android.Runtime.Register ("interstitialDidReceiveAd", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialDidReceiveAd_Lcom_garribex_sdk_Interstitial_Handler:Com.Garribex.Sdk.Interstitial/IInterstitialListenerInvoker, NorneTec")]
			void InterstitialDidReceiveAd (global::Com.Garribex.Sdk.Interstitial p0);

			[global::Android.Runtime.Register ("interstitialDidShow", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialDidShow_Lcom_garribex_sdk_Interstitial_Handler:Com.Garribex.Sdk.Interstitial/IInterstitialListenerInvoker, NorneTec")]
			void InterstitialDidShow (global::Com.Garribex.Sdk.Interstitial p0);

			[global::Android.Runtime.Register ("interstitialWasDismissed", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialWasDismissed_Lcom_garribex_sdk_Interstitial_Handler:Com.Garribex.Sdk.Interstitial/IInterstitialListenerInvoker, NorneTec")]
			void InterstitialWasDismissed (global::Com.Garribex.Sdk.Interstitial p0);

			[global::Android.Runtime.Register ("interstitialWasTapped", "(Lcom/garribex/sdk/Interstitial;)V", "GetInterstitialWasTapped_Lcom_garribex_sdk_Interstitial_Handler:Com.Garribex.Sdk.Interstitial/IInterstitialListenerInvoker, NorneTec")]
			void InterstitialWasTapped (global::Com.Garribex.Sdk.Interstitial p0);

		}
	}
}
